/*
 * Holds the settings behind chatting_server_config tag 19: one address with separate HTTP and UDP
 * ports, a username and password, and an optional database name and interval. Every member before
 * database is required and always written. The last two fall back to their initializers when
 * absent.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"influxdb_config")]
    public class influxdb_config : IExtensible {
        public influxdb_config() { }
        private string _address;

        [ProtoMember(1, IsRequired = true, Name = @"address", DataFormat = DataFormat.Default)]
        public string address {
            get { return _address; }
            set { _address = value;  }
        }

        /// <summary>
        /// Both ports are required and independent of each other. Tags 2 and 3 are written even
        /// when 0.
        /// </summary>
        private int _port_http;

        [ProtoMember(2, IsRequired = true, Name = @"port_http", DataFormat = DataFormat.TwosComplement)]
        public int port_http {
            get { return _port_http; }
            set { _port_http = value;  }
        }

        private int _port_udp;

        [ProtoMember(3, IsRequired = true, Name = @"port_udp", DataFormat = DataFormat.TwosComplement)]
        public int port_udp {
            get { return _port_udp; }
            set { _port_udp = value;  }
        }

        /// <summary>
        /// The username and password are required strings with no initializer, so they stay null
        /// until set or read. The class stores them exactly as given.
        /// </summary>
        private string _username;

        [ProtoMember(4, IsRequired = true, Name = @"username", DataFormat = DataFormat.Default)]
        public string username {
            get { return _username; }
            set { _username = value;  }
        }

        private string _password;

        [ProtoMember(5, IsRequired = true, Name = @"password", DataFormat = DataFormat.Default)]
        public string password {
            get { return _password; }
            set { _password = value;  }
        }

        /// <summary>
        /// The initializer and DefaultValue are both "", so an unchanged database name never
        /// reaches the wire and reads back the same.
        /// </summary>
        private string _database = "";

        [ProtoMember(6, IsRequired = false, Name = @"database", DataFormat = DataFormat.Default), DefaultValue("")]
        public string database {
            get { return _database; }
            set { _database = value;  }
        }

        /// <summary>
        /// The interval defaults to 60 seconds and is omitted on write at 60. A reader missing tag
        /// 7 gets 60 from the initializer.
        /// </summary>
        private int _interval_sec = (int)60;

        [ProtoMember(7, IsRequired = false, Name = @"interval_sec", DataFormat = DataFormat.TwosComplement), DefaultValue((int)60)]
        public int interval_sec {
            get { return _interval_sec; }
            set { _interval_sec = value;  }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
