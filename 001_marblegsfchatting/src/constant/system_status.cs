/*
 * Holds three long counters (sessions, connections and disconnections) sent inside monitor_data as
 * its system_log.
 */
using System;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"system_status")]
    public class system_status : IExtensible {
        public system_status() { }
        /// <summary>
        /// All three counters are required and written as varints even when 0. Being long, they can
        /// hold counts past int.MaxValue, unlike monitor_data.total_session_count.
        /// </summary>
        private long _session_count;

        [ProtoMember(1, IsRequired = true, Name = @"session_count", DataFormat = DataFormat.TwosComplement)]
        public long session_count {
            get { return _session_count; }
            set { _session_count = value;  }
        }

        private long _connected_count;

        [ProtoMember(2, IsRequired = true, Name = @"connected_count", DataFormat = DataFormat.TwosComplement)]
        public long connected_count {
            get { return _connected_count; }
            set { _connected_count = value;  }
        }

        private long _disconnected_count;

        [ProtoMember(3, IsRequired = true, Name = @"disconnected_count", DataFormat = DataFormat.TwosComplement)]
        public long disconnected_count {
            get { return _disconnected_count; }
            set { _disconnected_count = value;  }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
