/*
 * Nested room state holding one int member count, used by the guild join response and by the join
 * and leave notifications.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"guild_chatting_room_info")]
    public class guild_chatting_room_info : IExtensible {
        public guild_chatting_room_info() { }
        private int _current_joined_member_count = default(int);

        /// <summary>
        /// A count of 0 is not written, and the reader gets 0 back from the initializer, so an
        /// absent count and a zero count look the same.
        /// </summary>
        [DefaultValue(0), ProtoMember(1, IsRequired = false, Name = @"current_joined_member_count", DataFormat = DataFormat.TwosComplement)]
        public int current_joined_member_count {
            get { return _current_joined_member_count; }
            set { _current_joined_member_count = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
