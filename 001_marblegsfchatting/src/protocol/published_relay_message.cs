/*
 * Declares no members of its own. All of its wire content lives in extensionObject and is replayed
 * on write.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"published_relay_message")]
    public class published_relay_message : IExtensible {
        public published_relay_message() { }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
