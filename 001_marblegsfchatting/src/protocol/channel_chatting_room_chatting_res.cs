/*
 * Response message holding a MsgId tag and an optional nested error_code, serialized by
 * protobuf-net. Unknown fields are kept through the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"channel_chatting_room_chatting_res")]
    public class channel_chatting_room_chatting_res : IExtensible {
        public channel_chatting_room_chatting_res() { }
        private MsgId _msgid = MsgId.CHANNEL_CHATTING_ROOM_CHAT_RES;

        [DefaultValue(MsgId.CHANNEL_CHATTING_ROOM_CHAT_RES), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        /// <summary>
        /// Null means field 2 is absent. A non-null error_code whose value is 0 still goes out as
        /// an empty nested message, so the reader gets an object, not null.
        /// </summary>
        private error_code _error_code = null;

        [DefaultValue(null), ProtoMember(2, IsRequired = false, Name = @"error_code", DataFormat = DataFormat.Default)]
        public error_code error_code {
            get { return _error_code; }
            set { _error_code = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
