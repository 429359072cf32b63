/*
 * Declares no members. Whatever fields arrive are held in extensionObject, so a default instance
 * has an empty body.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"zone_chatting_room_info")]
    public class zone_chatting_room_info : IExtensible {
        public zone_chatting_room_info() { }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
