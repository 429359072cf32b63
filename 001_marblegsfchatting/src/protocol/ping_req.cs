/*
 * A protobuf contract carrying only msgid, preset to PING_REQ. A default instance writes nothing,
 * and reading empty input rebuilds it with the same id.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"ping_req")]
    public class ping_req : IExtensible {
        public ping_req() { }
        private MsgId _msgid = MsgId.PING_REQ;

        /// <summary>
        /// Matching the initializer lets field 1 be left off the wire whenever it is unchanged.
        /// </summary>
        [DefaultValue(MsgId.PING_REQ), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
