/*
 * Protobuf-net contract with no members. Its extensionObject keeps any fields read for it, so they
 * reappear when the instance is serialized again.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.constant {
    [Serializable, ProtoContract(Name = @"HttpAdmin")]
    public class HttpAdmin : IExtensible {
        public HttpAdmin() { }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
