/*
 * Holds the chatting server's full settings tree as a protobuf-net contract. A serializer reads
 * and writes it by the tag numbers in the ProtoMember attributes, and nested messages such as
 * connection_info, qos_info, multicast_config and the sign-in types hang off it as members. Each
 * property is a plain get/set over a backing field, with no checks. Members marked IsRequired are
 * written every time. Optional ones carry a DefaultValue that matches their field initializer, so
 * an omitted tag and a default value read back the same. Tags the contract does not know are kept
 * through the IExtensible hook.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"chatting_server_config")]
    public class chatting_server_config : IExtensible {
        public chatting_server_config() { }
        /// <summary>
        /// Tag 1 is required and has no initializer, so it stays null until it is assigned or read
        /// from the wire. Its type comes from marble.gsf.constant rather than this namespace.
        /// </summary>
        private marble.gsf.constant.GSFServerConfig _gsf_server_config;

        [ProtoMember(1, IsRequired = true, Name = @"gsf_server_config", DataFormat = DataFormat.Default)]
        public marble.gsf.constant.GSFServerConfig gsf_server_config {
            get { return _gsf_server_config; }
            set { _gsf_server_config = value;  }
        }

        /// <summary>
        /// This nested message is optional with DefaultValue(null). While it is null, nothing is
        /// written for tag 2, and a reader that finds no tag 2 leaves it null, so callers must
        /// check for null before use. Tags 3 to 6 and 19 follow the same pattern.
        /// </summary>
        private multicast_config _multicast_config = default(multicast_config);

        [ProtoMember(2, IsRequired = false, Name = @"multicast_config", DataFormat = DataFormat.Default), DefaultValue(null)]
        public multicast_config multicast_config {
            get { return _multicast_config; }
            set { _multicast_config = value;  }
        }

        private mconsole_config _mconsole_config = default(mconsole_config);

        [DefaultValue(null), ProtoMember(3, IsRequired = false, Name = @"mconsole_config", DataFormat = DataFormat.Default)]
        public mconsole_config mconsole_config {
            get { return _mconsole_config; }
            set { _mconsole_config = value;  }
        }

        private stand_alone_config_without_mconsole _stand_alone_config_without_mconsole = default(stand_alone_config_without_mconsole);

        [DefaultValue(null), ProtoMember(4, IsRequired = false, Name = @"stand_alone_config_without_mconsole", DataFormat = DataFormat.Default)]
        public stand_alone_config_without_mconsole stand_alone_config_without_mconsole {
            get { return _stand_alone_config_without_mconsole; }
            set { _stand_alone_config_without_mconsole = value;  }
        }

        private redis_sign_in _redis_sign_in = default(redis_sign_in);

        [ProtoMember(5, IsRequired = false, Name = @"redis_sign_in", DataFormat = DataFormat.Default), DefaultValue(null)]
        public redis_sign_in redis_sign_in {
            get { return _redis_sign_in; }
            set { _redis_sign_in = value;  }
        }

        private mobileauth_sign_in _mobileauth_sign_in = default(mobileauth_sign_in);

        [DefaultValue(null), ProtoMember(6, IsRequired = false, Name = @"mobileauth_sign_in", DataFormat = DataFormat.Default)]
        public mobileauth_sign_in mobileauth_sign_in {
            get { return _mobileauth_sign_in; }
            set { _mobileauth_sign_in = value;  }
        }

        /// <summary>
        /// False equals the DefaultValue and is skipped on write. Only true puts tag 7 on the wire,
        /// and a missing tag reads back as false through the initializer.
        /// </summary>
        private bool _guild_authentication_option = default(bool);

        [DefaultValue(false), ProtoMember(7, IsRequired = false, Name = @"guild_authentication_option", DataFormat = DataFormat.Default)]
        public bool guild_authentication_option {
            get { return _guild_authentication_option; }
            set { _guild_authentication_option = value;  }
        }

        /// <summary>
        /// Tags 8 to 12 are five required qos_info members, one per scope: user, channel, guild,
        /// zone and multi. None has an initializer, so each is null on a new instance until it is
        /// assigned or read.
        /// </summary>
        private qos_info _user_qos;

        [ProtoMember(8, IsRequired = true, Name = @"user_qos", DataFormat = DataFormat.Default)]
        public qos_info user_qos {
            get { return _user_qos; }
            set { _user_qos = value;  }
        }

        private qos_info _channel_qos;

        [ProtoMember(9, IsRequired = true, Name = @"channel_qos", DataFormat = DataFormat.Default)]
        public qos_info channel_qos {
            get { return _channel_qos; }
            set { _channel_qos = value;  }
        }

        private qos_info _guild_qos;

        [ProtoMember(10, IsRequired = true, Name = @"guild_qos", DataFormat = DataFormat.Default)]
        public qos_info guild_qos {
            get { return _guild_qos; }
            set { _guild_qos = value;  }
        }

        private qos_info _zone_qos;

        [ProtoMember(11, IsRequired = true, Name = @"zone_qos", DataFormat = DataFormat.Default)]
        public qos_info zone_qos {
            get { return _zone_qos; }
            set { _zone_qos = value;  }
        }

        private qos_info _multi_qos;

        [ProtoMember(12, IsRequired = true, Name = @"multi_qos", DataFormat = DataFormat.Default)]
        public qos_info multi_qos {
            get { return _multi_qos; }
            set { _multi_qos = value;  }
        }

        /// <summary>
        /// Tags 13 to 16 are required ints written as plain varints (TwosComplement), so they are
        /// written even when 0. A negative value would take ten bytes on the wire.
        /// </summary>
        private int _max_users_per_channel;

        [ProtoMember(13, IsRequired = true, Name = @"max_users_per_channel", DataFormat = DataFormat.TwosComplement)]
        public int max_users_per_channel {
            get { return _max_users_per_channel; }
            set { _max_users_per_channel = value;  }
        }

        private int _max_users_per_guild;

        [ProtoMember(14, IsRequired = true, Name = @"max_users_per_guild", DataFormat = DataFormat.TwosComplement)]
        public int max_users_per_guild {
            get { return _max_users_per_guild; }
            set { _max_users_per_guild = value;  }
        }

        private int _max_users_per_zone;

        [ProtoMember(15, IsRequired = true, Name = @"max_users_per_zone", DataFormat = DataFormat.TwosComplement)]
        public int max_users_per_zone {
            get { return _max_users_per_zone; }
            set { _max_users_per_zone = value;  }
        }

        private int _max_users_per_multi;

        [ProtoMember(16, IsRequired = true, Name = @"max_users_per_multi", DataFormat = DataFormat.TwosComplement)]
        public int max_users_per_multi {
            get { return _max_users_per_multi; }
            set { _max_users_per_multi = value;  }
        }

        /// <summary>
        /// The default of 0 is skipped on write, so a port of 0 and an absent tag 17 both read back
        /// as 0.
        /// </summary>
        private int _http_listen_port = default(int);

        [DefaultValue(0), ProtoMember(17, IsRequired = false, Name = @"http_listen_port", DataFormat = DataFormat.TwosComplement)]
        public int http_listen_port {
            get { return _http_listen_port; }
            set { _http_listen_port = value;  }
        }

        /// <summary>
        /// The initializer and DefaultValue must stay equal. Writing 120 omits tag 18, and the
        /// reader gets 120 back from the initializer. If DefaultValue were 60 while the initializer
        /// stayed 120, a written 60 would be dropped and read back as 120.
        /// </summary>
        private int _http_session_timeout_sec = (int)120;

        [DefaultValue((int)120), ProtoMember(18, IsRequired = false, Name = @"http_session_timeout_sec", DataFormat = DataFormat.TwosComplement)]
        public int http_session_timeout_sec {
            get { return _http_session_timeout_sec; }
            set { _http_session_timeout_sec = value;  }
        }

        private influxdb_config _influxdb_config = default(influxdb_config);

        [DefaultValue(null), ProtoMember(19, IsRequired = false, Name = @"influxdb_config", DataFormat = DataFormat.Default)]
        public influxdb_config influxdb_config {
            get { return _influxdb_config; }
            set { _influxdb_config = value;  }
        }

        /// <summary>
        /// Tag 20 is a required connection_info with no initializer, so it is null on a new
        /// instance. Its own optional timeouts fall back to 5000 ms when absent.
        /// </summary>
        private connection_info _redis_stat;

        [ProtoMember(20, IsRequired = true, Name = @"redis_stat", DataFormat = DataFormat.Default)]
        public connection_info redis_stat {
            get { return _redis_stat; }
            set { _redis_stat = value;  }
        }

        /// <summary>
        /// The defaults differ by scope: channel (tag 21) and zone (tag 23) start as udp, while
        /// guild (tag 22) and multi (tag 24) start as redis. A value equal to its member's
        /// DefaultValue is not written. Changing a default here therefore changes what every reader
        /// sees for data written while the old default held.
        /// </summary>
        private multicast_type _channel_chatting_multicast_type = multicast_type.multicast_type_udp;

        [ProtoMember(21, IsRequired = false, Name = @"channel_chatting_multicast_type", DataFormat = DataFormat.TwosComplement), DefaultValue(multicast_type.multicast_type_udp)]
        public multicast_type channel_chatting_multicast_type {
            get { return _channel_chatting_multicast_type; }
            set { _channel_chatting_multicast_type = value;  }
        }

        private multicast_type _guild_chatting_multicast_type = multicast_type.multicast_type_redis;

        [DefaultValue(multicast_type.multicast_type_redis), ProtoMember(22, IsRequired = false, Name = @"guild_chatting_multicast_type", DataFormat = DataFormat.TwosComplement)]
        public multicast_type guild_chatting_multicast_type {
            get { return _guild_chatting_multicast_type; }
            set { _guild_chatting_multicast_type = value;  }
        }

        private multicast_type _zone_chatting_multicast_type = multicast_type.multicast_type_udp;

        [ProtoMember(23, IsRequired = false, Name = @"zone_chatting_multicast_type", DataFormat = DataFormat.TwosComplement), DefaultValue(multicast_type.multicast_type_udp)]
        public multicast_type zone_chatting_multicast_type {
            get { return _zone_chatting_multicast_type; }
            set { _zone_chatting_multicast_type = value;  }
        }

        private multicast_type _multi_chatting_multicast_type = multicast_type.multicast_type_redis;

        [ProtoMember(24, IsRequired = false, Name = @"multi_chatting_multicast_type", DataFormat = DataFormat.TwosComplement), DefaultValue(multicast_type.multicast_type_redis)]
        public multicast_type multi_chatting_multicast_type {
            get { return _multi_chatting_multicast_type; }
            set { _multi_chatting_multicast_type = value;  }
        }

        /// <summary>
        /// The level defaults to 3 and is omitted on write when it is 3. The setter accepts any int
        /// without a range check.
        /// </summary>
        private int _log_severity_level = (int)3;

        [ProtoMember(25, IsRequired = false, Name = @"log_severity_level", DataFormat = DataFormat.TwosComplement), DefaultValue((int)3)]
        public int log_severity_level {
            get { return _log_severity_level; }
            set { _log_severity_level = value;  }
        }
        /// <summary>
        /// This is the slot for tags the contract does not define. Extensible.GetExtensionObject
        /// creates it on demand when createIfMissing is true, so unknown fields survive a read
        /// followed by a write.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
