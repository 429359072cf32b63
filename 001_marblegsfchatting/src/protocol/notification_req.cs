/*
 * A protobuf contract for NOTIFICATION_REQ whose only declared field is msgid. A default instance
 * with no extension data serializes to no bytes at all.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"notification_req")]
    public class notification_req : IExtensible {
        public notification_req() { }
        private MsgId _msgid = MsgId.NOTIFICATION_REQ;

        /// <summary>
        /// Not sent while equal to NOTIFICATION_REQ, and the initializer supplies the same value
        /// when the reader finds no field 1.
        /// </summary>
        [DefaultValue(MsgId.NOTIFICATION_REQ), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
