using System;
using ProtoBuf;

namespace marble.gsf.protocol
{
    /// <summary>
    /// Header of a GSF message. msgId picks the handler on the receiving side and is part of the
    /// bytes the HMAC covers.
    /// </summary>
    [Serializable, ProtoContract(Name = @"GSFMessageHeader")]
    public class GSFMessageHeader
    {
        public GSFMessageHeader() { }

        [ProtoMember(1, IsRequired = false, Name = @"msgId", DataFormat = DataFormat.TwosComplement)]
        public int msgId { get; set; }
    }
} // namespace marble.gsf.protocol
