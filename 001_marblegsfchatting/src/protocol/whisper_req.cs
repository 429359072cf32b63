/*
 * A protobuf contract for WHISPER_REQ that declares msgid alone. Any other field received is held
 * through IExtensible and written back out.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"whisper_req")]
    public class whisper_req : IExtensible {
        public whisper_req() { }
        private MsgId _msgid = MsgId.WHISPER_REQ;

        [DefaultValue(MsgId.WHISPER_REQ), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        /// <summary>
        /// Populated by the serializer's Read for unknown field numbers, and replayed by its Write.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
