using System;
using ProtoBuf;

namespace marble.gsf.protocol
{
    /// <summary>
    /// One GSF frame body: the header, the (possibly encrypted) protobuf payload of the message,
    /// and the HMAC of header and payload when one is used.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GSFMessage")]
    public class GSFMessage
    {
        public GSFMessage() { }

        [ProtoMember(1, IsRequired = false, Name = @"header", DataFormat = DataFormat.Default)]
        public GSFMessageHeader header { get; set; }

        [ProtoMember(2, IsRequired = false, Name = @"payload", DataFormat = DataFormat.Default)]
        public byte[] payload { get; set; }

        [ProtoMember(3, IsRequired = false, Name = @"hashVal", DataFormat = DataFormat.Default)]
        public byte[] hashVal { get; set; }
    }
} // namespace marble.gsf.protocol
