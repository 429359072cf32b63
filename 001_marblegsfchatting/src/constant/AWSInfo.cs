/*
 * Protobuf-net contract that declares no members. Fields arriving on the wire are held in
 * extensionObject and written out again when the object is serialized.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.constant {
    [Serializable, ProtoContract(Name = @"AWSInfo")]
    public class AWSInfo : IExtensible {
        public AWSInfo() { }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
