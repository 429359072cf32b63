namespace marble.crypto
{
    /// <summary>
    /// Hash that signs a GSF message's header and payload. HMAC_NONE sends no hash; NONE is the
    /// same value under the name the game's chat client uses.
    /// </summary>
    public enum HMACType
    {
        HMAC_NONE = 0,
        NONE = HMAC_NONE,
        HMAC_SHA1,
        HMAC_SHA256,
    }
} // namespace marble.crypto
