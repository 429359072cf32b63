using marble.crypto;

namespace marble.gsf.protocol
{
    /// <summary>
    /// The key of one cipher: the secret key, and for AES the CBC initialisation vector.
    /// </summary>
    public class CipherKeyInfo
    {
        public CipherType cipherType;
        public byte[] secretKey;
        public byte[] aesInitVec;
    }
} // namespace marble.gsf.protocol
