/*
 * Pairs a period in milliseconds with a maximum count. chatting_server_config holds one of these
 * for each scope: user, channel, guild, zone and multi.
 */
using System;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"qos_info")]
    public class qos_info : IExtensible {
        public qos_info() { }
        /// <summary>
        /// Both members are required varint ints that start at 0 on a new instance, so a zero is
        /// still written.
        /// </summary>
        private int _period_msec;

        [ProtoMember(1, IsRequired = true, Name = @"period_msec", DataFormat = DataFormat.TwosComplement)]
        public int period_msec {
            get { return _period_msec; }
            set { _period_msec = value;  }
        }

        private int _max_count;

        [ProtoMember(2, IsRequired = true, Name = @"max_count", DataFormat = DataFormat.TwosComplement)]
        public int max_count {
            get { return _max_count; }
            set { _max_count = value;  }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
