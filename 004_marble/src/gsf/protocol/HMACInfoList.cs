using System.Collections.Generic;

namespace marble.gsf.protocol
{
    /// <summary>
    /// The HMAC keys the client may use, looked up by HMAC type.
    /// </summary>
    public class HMACInfoList
    {
        public List<HMACInfo> hmacInfos = new List<HMACInfo>();
    }
} // namespace marble.gsf.protocol
