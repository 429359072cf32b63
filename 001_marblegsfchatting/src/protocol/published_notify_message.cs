/*
 * A protobuf contract with no declared members. Every field it receives is kept in extensionObject
 * and written back, so it passes through unchanged.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"published_notify_message")]
    public class published_notify_message : IExtensible {
        public published_notify_message() { }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
