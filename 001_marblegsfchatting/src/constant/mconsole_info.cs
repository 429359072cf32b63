/*
 * Carries one game_code, api_key and auth_type triple, all required.
 * stand_alone_config_without_mconsole keeps a list of these. Because no member is optional, every
 * tag is written on each serialization.
 */
using System;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"mconsole_info")]
    public class mconsole_info : IExtensible {
        public mconsole_info() { }
        private string _game_code;

        [ProtoMember(1, IsRequired = true, Name = @"game_code", DataFormat = DataFormat.Default)]
        public string game_code {
            get { return _game_code; }
            set { _game_code = value;  }
        }

        private string _api_key;

        [ProtoMember(2, IsRequired = true, Name = @"api_key", DataFormat = DataFormat.Default)]
        public string api_key {
            get { return _api_key; }
            set { _api_key = value;  }
        }

        /// <summary>
        /// auth_type is an enum written as a varint. With no initializer, it starts as (auth_type)0
        /// until assigned or read.
        /// </summary>
        private auth_type _auth_type;

        [ProtoMember(3, IsRequired = true, Name = @"auth_type", DataFormat = DataFormat.TwosComplement)]
        public auth_type auth_type {
            get { return _auth_type; }
            set { _auth_type = value;  }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
