/*
 * Request message declaring only its MsgId tag. Protobuf-net omits the tag while it equals
 * DefaultValue, and the receiver still reads the same value from the field initializer.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"channel_chatting_room_move_req")]
    public class channel_chatting_room_move_req : IExtensible {
        public channel_chatting_room_move_req() { }
        private MsgId _msgid = MsgId.CHANNEL_CHATTING_ROOM_MOVE_REQ;

        [DefaultValue(MsgId.CHANNEL_CHATTING_ROOM_MOVE_REQ), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        /// <summary>
        /// Holds any fields whose numbers this class does not declare.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
