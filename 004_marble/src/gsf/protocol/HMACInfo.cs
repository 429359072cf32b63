using marble.crypto;

namespace marble.gsf.protocol
{
    /// <summary>
    /// The key of one HMAC type.
    /// </summary>
    public class HMACInfo
    {
        public HMACType hmacType;
        public byte[] hmacKey;
    }
} // namespace marble.gsf.protocol
