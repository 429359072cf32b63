/*
 * A protobuf contract for ZONE_CHATTING_ROOM_LEAVE_REQ with msgid as its sole declared field.
 * Undeclared fields go to the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"zone_chatting_room_leave_req")]
    public class zone_chatting_room_leave_req : IExtensible {
        public zone_chatting_room_leave_req() { }
        private MsgId _msgid = MsgId.ZONE_CHATTING_ROOM_LEAVE_REQ;

        [DefaultValue(MsgId.ZONE_CHATTING_ROOM_LEAVE_REQ), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        /// <summary>
        /// Holds fields with numbers other than 1, so they survive being read and written again.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
