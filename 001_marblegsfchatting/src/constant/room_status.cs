/*
 * Reports per-game counts for one chat scope: a game_code with its room total and user total.
 * monitor_data holds lists of these for channel, guild, zone and multi.
 */
using System;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"room_status")]
    public class room_status : IExtensible {
        public room_status() { }
        private string _game_code;

        [ProtoMember(1, IsRequired = true, Name = @"game_code", DataFormat = DataFormat.Default)]
        public string game_code {
            get { return _game_code; }
            set { _game_code = value;  }
        }

        /// <summary>
        /// Both counts are required varint ints, written even at 0. Nothing in this class ties
        /// total_user_count to room_count.
        /// </summary>
        private int _room_count;

        [ProtoMember(2, IsRequired = true, Name = @"room_count", DataFormat = DataFormat.TwosComplement)]
        public int room_count {
            get { return _room_count; }
            set { _room_count = value;  }
        }

        private int _total_user_count;

        [ProtoMember(3, IsRequired = true, Name = @"total_user_count", DataFormat = DataFormat.TwosComplement)]
        public int total_user_count {
            get { return _total_user_count; }
            set { _total_user_count = value;  }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
