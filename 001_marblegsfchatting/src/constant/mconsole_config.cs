/*
 * Holds the settings behind chatting_server_config tag 3: a required api_uri string and a refresh
 * period in seconds.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"mconsole_config")]
    public class mconsole_config : IExtensible {
        public mconsole_config() { }
        private string _api_uri;

        [ProtoMember(1, IsRequired = true, Name = @"api_uri", DataFormat = DataFormat.Default)]
        public string api_uri {
            get { return _api_uri; }
            set { _api_uri = value;  }
        }

        /// <summary>
        /// The period defaults to 60 and is left off the wire at 60. The initializer and
        /// DefaultValue must match, or a written 60 could read back as something else.
        /// </summary>
        private int _refresh_sec = (int)60;

        [DefaultValue((int)60), ProtoMember(2, IsRequired = false, Name = @"refresh_sec", DataFormat = DataFormat.TwosComplement)]
        public int refresh_sec {
            get { return _refresh_sec; }
            set { _refresh_sec = value;  }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
