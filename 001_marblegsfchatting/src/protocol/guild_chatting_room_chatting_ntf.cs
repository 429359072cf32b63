/*
 * Notification message carrying a MsgId tag, a from_user_id string and an optional
 * chatting_message body, serialized by protobuf-net with unknown fields kept in the extension
 * object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"guild_chatting_room_chatting_ntf")]
    public class guild_chatting_room_chatting_ntf : IExtensible {
        public guild_chatting_room_chatting_ntf() { }
        private MsgId _msgid = MsgId.GUILD_CHATTING_ROOM_CHAT_NTF;

        [DefaultValue(MsgId.GUILD_CHATTING_ROOM_CHAT_NTF), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private string _from_user_id = "";

        /// <summary>
        /// An empty from_user_id equals the default and is not sent. The receiver then reads ""
        /// from the initializer rather than null.
        /// </summary>
        [DefaultValue(""), ProtoMember(2, IsRequired = false, Name = @"from_user_id", DataFormat = DataFormat.Default)]
        public string from_user_id {
            get { return _from_user_id; }
            set { _from_user_id = value;  }
        }

        private chatting_message _chatting_msg = null;

        /// <summary>
        /// Null leaves field 3 absent. When set, the nested chatting_message is written
        /// length-delimited, with its own default-valued fields omitted.
        /// </summary>
        [DefaultValue(null), ProtoMember(3, IsRequired = false, Name = @"chatting_msg", DataFormat = DataFormat.Default)]
        public chatting_message chatting_msg {
            get { return _chatting_msg; }
            set { _chatting_msg = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
