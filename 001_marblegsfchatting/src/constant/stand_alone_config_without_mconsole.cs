/*
 * Wraps a list of mconsole_info entries, stored at chatting_server_config tag 4.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace marble.gsf.chatting.constant {
    [Serializable, ProtoContract(Name = @"stand_alone_config_without_mconsole")]
    public class stand_alone_config_without_mconsole : IExtensible {
        public stand_alone_config_without_mconsole() { }
        /// <summary>
        /// This readonly list is created at construction. A reader appends each decoded entry to
        /// it, and an empty list writes no tag and reads back empty rather than null.
        /// </summary>
        private readonly List<mconsole_info> _mconsole_info = new List<mconsole_info>();

        [ProtoMember(1, Name = @"mconsole_info", DataFormat = DataFormat.Default)]
        public List<mconsole_info> mconsole_info {
            get { return _mconsole_info; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
