/*
 * Request message declaring just a MsgId tag. A default instance writes no bytes for it, so an
 * empty payload decodes to the same default tag.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"guild_withdraw_req")]
    public class guild_withdraw_req : IExtensible {
        public guild_withdraw_req() { }
        private MsgId _msgid = MsgId.GUILD_WITHDRAW_REQ;

        [DefaultValue(MsgId.GUILD_WITHDRAW_REQ), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
