/*
 * Notification message with a MsgId tag, a from_user_id string and an optional
 * guild_chatting_room_info, serialized by protobuf-net. Fields it does not declare are held in the
 * extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"guild_chatting_room_join_ntf")]
    public class guild_chatting_room_join_ntf : IExtensible {
        public guild_chatting_room_join_ntf() { }
        private MsgId _msgid = MsgId.GUILD_CHATTING_ROOM_JOIN_NTF;

        [DefaultValue(MsgId.GUILD_CHATTING_ROOM_JOIN_NTF), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private string _from_user_id = "";

        /// <summary>
        /// The empty string is the default and is omitted, so an unset id arrives as "", not null.
        /// </summary>
        [DefaultValue(""), ProtoMember(2, IsRequired = false, Name = @"from_user_id", DataFormat = DataFormat.Default)]
        public string from_user_id {
            get { return _from_user_id; }
            set { _from_user_id = value;  }
        }

        private guild_chatting_room_info _guild_chatting_room_info = null;

        /// <summary>
        /// Null omits field 3. A room info whose count is 0 still goes out as an empty nested
        /// message, so the receiver gets an object with count 0.
        /// </summary>
        [DefaultValue(null), ProtoMember(3, IsRequired = false, Name = @"guild_chatting_room_info", DataFormat = DataFormat.Default)]
        public guild_chatting_room_info guild_chatting_room_info {
            get { return _guild_chatting_room_info; }
            set { _guild_chatting_room_info = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
