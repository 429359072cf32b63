/*
 * Request message with a MsgId tag and a guild_id string, serialized by protobuf-net with unknown
 * fields kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"guild_chatting_room_join_req")]
    public class guild_chatting_room_join_req : IExtensible {
        public guild_chatting_room_join_req() { }
        private MsgId _msgid = MsgId.GUILD_CHATTING_ROOM_JOIN_REQ;

        [DefaultValue(MsgId.GUILD_CHATTING_ROOM_JOIN_REQ), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        private string _guild_id = "";

        /// <summary>
        /// A guild_id of "" equals DefaultValue and is not written, so the receiver cannot tell an
        /// empty id from an absent one: both read as "".
        /// </summary>
        [DefaultValue(""), ProtoMember(2, IsRequired = false, Name = @"guild_id", DataFormat = DataFormat.Default)]
        public string guild_id {
            get { return _guild_id; }
            set { _guild_id = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
