/*
 * Request message with only a MsgId tag. A tag equal to DefaultValue is not written, so a default
 * instance serializes empty unless extension fields were read in.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"multi_chatting_room_accept_req")]
    public class multi_chatting_room_accept_req : IExtensible {
        public multi_chatting_room_accept_req() { }
        private MsgId _msgid = MsgId.MULTI_CHATTING_ROOM_ACCEPT_REQ;

        [DefaultValue(MsgId.MULTI_CHATTING_ROOM_ACCEPT_REQ), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
