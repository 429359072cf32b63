/*
 * Describes one network endpoint: a required address and port, plus an optional connect timeout,
 * reconnect delay and ping interval. chatting_server_config.redis_stat,
 * multicast_config.redis_cluster, redis_sign_in and mobileauth_sign_in all reuse this shape.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"connection_info")]
    public class connection_info : IExtensible {
        public connection_info() { }
        private string _address;

        [ProtoMember(1, IsRequired = true, Name = @"address", DataFormat = DataFormat.Default)]
        public string address {
            get { return _address; }
            set { _address = value;  }
        }

        /// <summary>
        /// The port is a required varint int and is written even when 0. The class accepts any int,
        /// including values outside the valid port range.
        /// </summary>
        private int _port;

        [ProtoMember(2, IsRequired = true, Name = @"port", DataFormat = DataFormat.TwosComplement)]
        public int port {
            get { return _port; }
            set { _port = value;  }
        }

        /// <summary>
        /// The timeout is 5000 ms in both the initializer and DefaultValue, so a 5000 is not
        /// written and reads back as 5000. reconnect_delay_msec below follows the same rule.
        /// </summary>
        private int _connect_timeout_msec = (int)5000;

        [ProtoMember(3, IsRequired = false, Name = @"connect_timeout_msec", DataFormat = DataFormat.TwosComplement), DefaultValue((int)5000)]
        public int connect_timeout_msec {
            get { return _connect_timeout_msec; }
            set { _connect_timeout_msec = value;  }
        }

        private int _reconnect_delay_msec = (int)5000;

        [DefaultValue((int)5000), ProtoMember(4, IsRequired = false, Name = @"reconnect_delay_msec", DataFormat = DataFormat.TwosComplement)]
        public int reconnect_delay_msec {
            get { return _reconnect_delay_msec; }
            set { _reconnect_delay_msec = value;  }
        }

        /// <summary>
        /// This defaults to 0, which is skipped on write. Its unit is seconds, while the two delays
        /// above are in milliseconds.
        /// </summary>
        private int _ping_interval_sec = default(int);

        [ProtoMember(5, IsRequired = false, Name = @"ping_interval_sec", DataFormat = DataFormat.TwosComplement), DefaultValue(0)]
        public int ping_interval_sec {
            get { return _ping_interval_sec; }
            set { _ping_interval_sec = value;  }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
