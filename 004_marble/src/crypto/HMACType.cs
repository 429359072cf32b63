namespace marble.crypto
{
    /// <summary>
    /// Hash that signs a GSF message's header and payload. HMAC_NONE sends no hash.
    /// </summary>
    public enum HMACType
    {
        HMAC_NONE = 0,
        HMAC_SHA1,
        HMAC_SHA256,
    }
} // namespace marble.crypto
