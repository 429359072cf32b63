/*
 * Request message with a MsgId tag as field 1 and an optional chatting_message body as field 2,
 * serialized by protobuf-net. Fields it does not recognize stay in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"guild_chatting_room_chatting_req")]
    public class guild_chatting_room_chatting_req : IExtensible {
        public guild_chatting_room_chatting_req() { }
        private MsgId _msgid = MsgId.GUILD_CHATTING_ROOM_CHAT_REQ;

        [DefaultValue(MsgId.GUILD_CHATTING_ROOM_CHAT_REQ), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private chatting_message _chatting_msg = null;

        /// <summary>
        /// Null means no body is sent. An empty chatting_message instance is still written as a
        /// zero-length nested field, so the receiver gets a non-null body.
        /// </summary>
        [DefaultValue(null), ProtoMember(2, IsRequired = false, Name = @"chatting_msg", DataFormat = DataFormat.Default)]
        public chatting_message chatting_msg {
            get { return _chatting_msg; }
            set { _chatting_msg = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
