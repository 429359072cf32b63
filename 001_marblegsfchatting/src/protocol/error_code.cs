/*
 * Wraps one int result value for the response messages. A value of 0 equals DefaultValue and is
 * not written, so an error_code holding 0 serializes as an empty message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"error_code")]
    public class error_code : IExtensible {
        public error_code() { }
        private int _value = default(int);

        [DefaultValue(0), ProtoMember(1, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public int value {
            get { return _value; }
            set { _value = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
