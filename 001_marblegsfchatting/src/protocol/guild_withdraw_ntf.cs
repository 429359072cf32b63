/*
 * Notification message whose only declared field is its MsgId tag. While the tag equals its
 * default it is not written, and the receiver restores it from the initializer.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"guild_withdraw_ntf")]
    public class guild_withdraw_ntf : IExtensible {
        public guild_withdraw_ntf() { }
        private MsgId _msgid = MsgId.GUILD_WITHDRAW_NTF;

        [DefaultValue(MsgId.GUILD_WITHDRAW_NTF), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
