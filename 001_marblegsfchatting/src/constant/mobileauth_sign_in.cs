/*
 * Groups the mobileauth sign-in settings behind chatting_server_config tag 6: a connection_info
 * endpoint plus game_code and api_key strings. All three members are required and written every
 * time. None has an initializer, so a new instance holds nulls until it is filled.
 */
using System;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"mobileauth_sign_in")]
    public class mobileauth_sign_in : IExtensible {
        public mobileauth_sign_in() { }
        /// <summary>
        /// This is the nested endpoint for this sign-in path. Its own optional connect timeout and
        /// reconnect delay default to 5000 ms.
        /// </summary>
        private connection_info _mobileauth_config;

        [ProtoMember(1, IsRequired = true, Name = @"mobileauth_config", DataFormat = DataFormat.Default)]
        public connection_info mobileauth_config {
            get { return _mobileauth_config; }
            set { _mobileauth_config = value;  }
        }

        private string _game_code;

        [ProtoMember(2, IsRequired = true, Name = @"game_code", DataFormat = DataFormat.Default)]
        public string game_code {
            get { return _game_code; }
            set { _game_code = value;  }
        }

        private string _api_key;

        [ProtoMember(3, IsRequired = true, Name = @"api_key", DataFormat = DataFormat.Default)]
        public string api_key {
            get { return _api_key; }
            set { _api_key = value;  }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
