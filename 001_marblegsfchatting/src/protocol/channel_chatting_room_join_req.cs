/*
 * Request message with a MsgId tag and an int channel_no, both written by protobuf-net as plain
 * varints, plus an extension store for fields it does not declare.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"channel_chatting_room_join_req")]
    public class channel_chatting_room_join_req : IExtensible {
        public channel_chatting_room_join_req() { }
        private MsgId _msgid = MsgId.CHANNEL_CHATTING_ROOM_JOIN_REQ;

        [DefaultValue(MsgId.CHANNEL_CHATTING_ROOM_JOIN_REQ), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private int _channel_no = default(int);

        /// <summary>
        /// TwosComplement is a plain varint: channel_no 5 takes one payload byte and -1 takes ten.
        /// A value of 0 equals the default, so it is not written at all.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired = false, Name = @"channel_no", DataFormat = DataFormat.TwosComplement)]
        public int channel_no {
            get { return _channel_no; }
            set { _channel_no = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
