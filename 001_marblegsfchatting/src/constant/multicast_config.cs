/*
 * Holds the settings behind chatting_server_config tag 2: a list of connection_info entries for a
 * redis cluster, plus one optional multicast IP and port.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"multicast_config")]
    public class multicast_config : IExtensible {
        public multicast_config() { }
        /// <summary>
        /// Tag 1 is repeated over a readonly list. Entries are added rather than assigned, and an
        /// empty list sends no tag and reads back empty.
        /// </summary>
        private readonly List<connection_info> _redis_cluster = new List<connection_info>();

        [ProtoMember(1, Name = @"redis_cluster", DataFormat = DataFormat.Default)]
        public List<connection_info> redis_cluster {
            get { return _redis_cluster; }
        }

        /// <summary>
        /// The IP and port are both optional. "" and 0 match their DefaultValue and are left off
        /// the wire. A reader that finds neither tag gets the same values back from the
        /// initializers.
        /// </summary>
        private string _multicast_ip = "";

        [ProtoMember(2, IsRequired = false, Name = @"multicast_ip", DataFormat = DataFormat.Default), DefaultValue("")]
        public string multicast_ip {
            get { return _multicast_ip; }
            set { _multicast_ip = value;  }
        }

        private int _multicast_port = default(int);

        [ProtoMember(3, IsRequired = false, Name = @"multicast_port", DataFormat = DataFormat.TwosComplement), DefaultValue(0)]
        public int multicast_port {
            get { return _multicast_port; }
            set { _multicast_port = value;  }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
