/*
 * A sign-in request contract: msgid at field 1, three strings at fields 2, 4 and 5, and a byte
 * array at field 3. Each defaults to a value the serializer does not send. Unknown fields are kept
 * in extensionObject.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.protocol {
    [Serializable, ProtoContract(Name = @"signin_req")]
    public class signin_req : IExtensible {
        public signin_req() { }
        private MsgId _msgid = MsgId.SIGNIN_REQ;

        [DefaultValue(MsgId.SIGNIN_REQ), ProtoMember(1, IsRequired = false, Name = @"msgid", DataFormat = DataFormat.TwosComplement)]
        public MsgId msgid {
            get { return _msgid; }
            set { _msgid = value;  }
        }

        /// <summary>
        /// An empty string counts as absent and is skipped on write. After a round trip, "" and an
        /// unset value therefore look the same to the receiver.
        /// </summary>
        private string _user_id = "";

        [DefaultValue(""), ProtoMember(2, IsRequired = false, Name = @"user_id", DataFormat = DataFormat.Default)]
        public string user_id {
            get { return _user_id; }
            set { _user_id = value;  }
        }

        /// <summary>
        /// Unlike the strings, only null is skipped here. An empty array is still sent as a
        /// zero-length field 3.
        /// </summary>
        private byte[] _user_token = null;

        [DefaultValue(null), ProtoMember(3, IsRequired = false, Name = @"user_token", DataFormat = DataFormat.Default)]
        public byte[] user_token {
            get { return _user_token; }
            set { _user_token = value;  }
        }

        /// <summary>
        /// Follows the same empty-means-absent rule as user_id, at field 4. api_key below does the
        /// same at field 5.
        /// </summary>
        private string _game_code = "";

        [DefaultValue(""), ProtoMember(4, IsRequired = false, Name = @"game_code", DataFormat = DataFormat.Default)]
        public string game_code {
            get { return _game_code; }
            set { _game_code = value;  }
        }

        private string _api_key = "";

        [DefaultValue(""), ProtoMember(5, IsRequired = false, Name = @"api_key", DataFormat = DataFormat.Default)]
        public string api_key {
            get { return _api_key; }
            set { _api_key = value;  }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
