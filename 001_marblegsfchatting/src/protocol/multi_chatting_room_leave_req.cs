/*
 * A protobuf contract whose one declared member is msgid, preset to MULTI_CHATTING_ROOM_LEAVE_REQ.
 * Unknown fields pass through the IExtensible extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"multi_chatting_room_leave_req")]
    public class multi_chatting_room_leave_req : IExtensible {
        public multi_chatting_room_leave_req() { }
        private MsgId _msgid = MsgId.MULTI_CHATTING_ROOM_LEAVE_REQ;

        [DefaultValue(MsgId.MULTI_CHATTING_ROOM_LEAVE_REQ), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        /// <summary>
        /// Created only when an unknown field is stored or requested. An instance that never sees
        /// one has nothing extra to write.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
