/*
 * Declares no fields of its own. Protobuf-net places every field it reads into the lazily created
 * extension store and writes them back out.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.constant {
    [Serializable, ProtoContract(Name = @"GSFServerConfig")]
    public class GSFServerConfig : IExtensible {
        public GSFServerConfig() { }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
