/*
 * Describes one chat notice for a channel room on the wire: a message id, the sender's user id and
 * the required chatting_message body. Only the body is required. The id and sender fall back to
 * their initializers when their tags are absent.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"channel_chatting_room_chatting_ntf")]
    public class channel_chatting_room_chatting_ntf : IExtensible {
        public channel_chatting_room_chatting_ntf() { }
        /// <summary>
        /// The id starts as CHANNEL_CHATTING_ROOM_CHAT_NTF, which is also its DefaultValue, so that
        /// value is not written. A reader without tag 1 still gets the same id from the
        /// initializer, so the message keeps its type even when the tag is absent.
        /// </summary>
        private MsgId _msgid = MsgId.CHANNEL_CHATTING_ROOM_CHAT_NTF;

        [DefaultValue(MsgId.CHANNEL_CHATTING_ROOM_CHAT_NTF), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        /// <summary>
        /// The sender id is empty by default and omitted on write while empty.
        /// </summary>
        private string _from_user_id = "";

        [DefaultValue(""), ProtoMember(2, IsRequired = false, Name = @"from_user_id", DataFormat = DataFormat.Default)]
        public string from_user_id {
            get { return _from_user_id; }
            set { _from_user_id = value;  }
        }

        /// <summary>
        /// Tag 3 is required and has no initializer, so the body is null until it is assigned or
        /// read.
        /// </summary>
        private chatting_message _chatting_msg;

        [ProtoMember(3, IsRequired = true, Name = @"chatting_msg", DataFormat = DataFormat.Default)]
        public chatting_message chatting_msg {
            get { return _chatting_msg; }
            set { _chatting_msg = value;  }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
