/*
 * A protobuf contract that declares only msgid, initialised to WHISPER_NTF. Fields it does not
 * declare are retained as extension data.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"whisper_ntf")]
    public class whisper_ntf : IExtensible {
        public whisper_ntf() { }
        /// <summary>
        /// Field 1 is sent only when this differs from WHISPER_NTF.
        /// </summary>
        private MsgId _msgid = MsgId.WHISPER_NTF;

        [DefaultValue(MsgId.WHISPER_NTF), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
