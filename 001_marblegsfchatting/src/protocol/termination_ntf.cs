/*
 * A protobuf contract whose only declared field is msgid, preset to TERMINATION_NTF. A default
 * instance with no extension data encodes to zero bytes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"termination_ntf")]
    public class termination_ntf : IExtensible {
        public termination_ntf() { }
        private MsgId _msgid = MsgId.TERMINATION_NTF;

        /// <summary>
        /// The value is skipped on write while it equals this default, and the initializer restores
        /// it on read.
        /// </summary>
        [DefaultValue(MsgId.TERMINATION_NTF), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
