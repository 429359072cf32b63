/*
 * Groups the redis sign-in settings behind chatting_server_config tag 5: a required
 * connection_info endpoint and two optional strings, aes_secret_key and aes_iv.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"redis_sign_in")]
    public class redis_sign_in : IExtensible {
        public redis_sign_in() { }
        /// <summary>
        /// The endpoint is required and has no initializer, so it is null until it is assigned or
        /// read. Its timeouts default to 5000 ms.
        /// </summary>
        private connection_info _redis_config;

        [ProtoMember(1, IsRequired = true, Name = @"redis_config", DataFormat = DataFormat.Default)]
        public connection_info redis_config {
            get { return _redis_config; }
            set { _redis_config = value;  }
        }

        /// <summary>
        /// Both strings start as "" and share that DefaultValue, so they are omitted on write while
        /// unchanged. The class stores them as given and does no encryption itself.
        /// </summary>
        private string _aes_secret_key = "";

        [ProtoMember(2, IsRequired = false, Name = @"aes_secret_key", DataFormat = DataFormat.Default), DefaultValue("")]
        public string aes_secret_key {
            get { return _aes_secret_key; }
            set { _aes_secret_key = value;  }
        }

        private string _aes_iv = "";

        [ProtoMember(3, IsRequired = false, Name = @"aes_iv", DataFormat = DataFormat.Default), DefaultValue("")]
        public string aes_iv {
            get { return _aes_iv; }
            set { _aes_iv = value;  }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
