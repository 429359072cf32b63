/*
 * Bundles one status snapshot: the reporting address, a total session count, a system_status of
 * connection counters, and four room_status lists (channel, guild, zone and multi). The lists are
 * get-only properties over lists created at construction. A reader therefore appends decoded
 * entries into them, and callers fill them with Add rather than by assignment.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"monitor_data")]
    public class monitor_data : IExtensible {
        public monitor_data() { }
        private string _address;

        [ProtoMember(1, IsRequired = true, Name = @"address", DataFormat = DataFormat.Default)]
        public string address {
            get { return _address; }
            set { _address = value;  }
        }

        /// <summary>
        /// The session total is a required int, while system_status below keeps its counters as
        /// long.
        /// </summary>
        private int _total_session_count;

        [ProtoMember(2, IsRequired = true, Name = @"total_session_count", DataFormat = DataFormat.TwosComplement)]
        public int total_session_count {
            get { return _total_session_count; }
            set { _total_session_count = value;  }
        }

        private system_status _system_log;

        [ProtoMember(3, IsRequired = true, Name = @"system_log", DataFormat = DataFormat.Default)]
        public system_status system_log {
            get { return _system_log; }
            set { _system_log = value;  }
        }

        /// <summary>
        /// Tag 4 is repeated and has no IsRequired. An empty list writes nothing and reads back
        /// empty, never null, because the readonly field is created here.
        /// </summary>
        private readonly List<room_status> _channel_log = new List<room_status>();

        [ProtoMember(4, Name = @"channel_log", DataFormat = DataFormat.Default)]
        public List<room_status> channel_log {
            get { return _channel_log; }
        }

        /// <summary>
        /// Tags 5 to 7 repeat the same pattern. Each room_status in a list is written as its own
        /// embedded message under the list's tag.
        /// </summary>
        private readonly List<room_status> _guild_log = new List<room_status>();

        [ProtoMember(5, Name = @"guild_log", DataFormat = DataFormat.Default)]
        public List<room_status> guild_log {
            get { return _guild_log; }
        }

        private readonly List<room_status> _zone_log = new List<room_status>();

        [ProtoMember(6, Name = @"zone_log", DataFormat = DataFormat.Default)]
        public List<room_status> zone_log {
            get { return _zone_log; }
        }

        private readonly List<room_status> _multi_log = new List<room_status>();

        [ProtoMember(7, Name = @"multi_log", DataFormat = DataFormat.Default)]
        public List<room_status> multi_log {
            get { return _multi_log; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
