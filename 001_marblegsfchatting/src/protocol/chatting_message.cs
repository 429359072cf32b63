/*
 * Chat body nested in the chatting request and notification messages: a message_type enum and a
 * string payload, each left off the wire while it equals its default.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"chatting_message")]
    public class chatting_message : IExtensible {
        public chatting_message() { }
        private message_type _message_type = message_type.message_type_chatting;

        [DefaultValue(message_type.message_type_chatting), ProtoMember(1, IsRequired = false, Name = @"message_type", DataFormat = DataFormat.TwosComplement)]
        public message_type message_type {
            get { return _message_type; }
            set { _message_type = value;  }
        }

        /// <summary>
        /// Initialized to "" to match DefaultValue. An empty payload is not sent, so the receiver
        /// reads "" back rather than null.
        /// </summary>
        private string _payload = "";

        [DefaultValue(""), ProtoMember(2, IsRequired = false, Name = @"payload", DataFormat = DataFormat.Default)]
        public string payload {
            get { return _payload; }
            set { _payload = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
