namespace marble.crypto
{
    /// <summary>
    /// Payload cipher of a GSF message. NONE sends the payload as it is.
    /// </summary>
    public enum CipherType
    {
        NONE = 0,
        AES128,
        AES192,
        AES256,
        RC4_40,
        RC4_128,
    }
} // namespace marble.crypto
