namespace marble.gsf.error
{
    /// <summary>
    /// Result codes of the GSF client. ERROR_NONE is 0, so a caller may compare a code with 0.
    /// </summary>
    public enum GSFErrorCode
    {
        ERROR_NONE = 0,
        ERROR_CONNECT_TO_SERVER_FAILED,
        ERROR_ENCRYPT_CIPHER_TYPE_FAIL,
        ERROR_ENCRYPT_CIPHER_TYPE_UNKNOWN,
        ERROR_ENCRYPT_AES_ENCRYPT_FAIL,
        ERROR_DECRYPT_AES_DECRYPT_FAIL,
        ERROR_HMAC_TYPE_UNKNOWN,
        ERROR_VERITY_HMAC_FAIL,
        ERROR_VERITY_HMAC_FAIL_HMAC_TYPE,
    }
} // namespace marble.gsf.error
