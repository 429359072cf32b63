/*
 * A protobuf contract whose single declared field is msgid, preset to ZONE_CHATTING_ROOM_CHAT_NTF.
 * Other incoming fields are kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"zone_chatting_room_chatting_ntf")]
    public class zone_chatting_room_chatting_ntf : IExtensible {
        public zone_chatting_room_chatting_ntf() { }
        private MsgId _msgid = MsgId.ZONE_CHATTING_ROOM_CHAT_NTF;

        /// <summary>
        /// The default equals the initializer, so an untouched notice writes nothing for field 1
        /// and still reads back with this id.
        /// </summary>
        [DefaultValue(MsgId.ZONE_CHATTING_ROOM_CHAT_NTF), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
