/*
 * A notice contract with msgid at field 1, preset to NOTIFICATION_NTF, and a nested
 * chatting_message at field 2. Undeclared fields are retained through the IExtensible extension
 * object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"notification_ntf")]
    public class notification_ntf : IExtensible {
        public notification_ntf() { }
        private MsgId _msgid = MsgId.NOTIFICATION_NTF;

        [DefaultValue(MsgId.NOTIFICATION_NTF), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        /// <summary>
        /// Left null, field 2 is omitted. When reading, a second field 2 merges into the
        /// chatting_message already held here instead of replacing it.
        /// </summary>
        private chatting_message _chatting_msg = null;

        [DefaultValue(null), ProtoMember(2, IsRequired = false, Name = @"chatting_msg", DataFormat = DataFormat.Default)]
        public chatting_message chatting_msg {
            get { return _chatting_msg; }
            set { _chatting_msg = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
