/*
 * Response message with a MsgId tag and an optional nested error_code, serialized by protobuf-net,
 * with unknown fields kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"guild_chatting_room_leave_res")]
    public class guild_chatting_room_leave_res : IExtensible {
        public guild_chatting_room_leave_res() { }
        private MsgId _msgid = MsgId.GUILD_CHATTING_ROOM_LEAVE_RES;

        [DefaultValue(MsgId.GUILD_CHATTING_ROOM_LEAVE_RES), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private error_code _error_code = null;

        /// <summary>
        /// A null error_code omits field 2. An instance holding 0 is still sent as an empty nested
        /// message and reads back non-null.
        /// </summary>
        [DefaultValue(null), ProtoMember(2, IsRequired = false, Name = @"error_code", DataFormat = DataFormat.Default)]
        public error_code error_code {
            get { return _error_code; }
            set { _error_code = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
