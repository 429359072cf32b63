/*
 * A protobuf-net contract with no declared fields. Any field read for it is kept in the extension
 * store and written back unchanged when the object is serialized.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.constant {
    [Serializable, ProtoContract(Name = @"AWSAutoScalingInfo")]
    public class AWSAutoScalingInfo : IExtensible {
        public AWSAutoScalingInfo() { }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
