using System.Collections.Generic;

namespace marble.gsf.protocol
{
    /// <summary>
    /// The cipher keys the client may use, looked up by cipher type.
    /// </summary>
    public class CipherKeyList
    {
        public List<CipherKeyInfo> keyInfos = new List<CipherKeyInfo>();
    }
} // namespace marble.gsf.protocol
