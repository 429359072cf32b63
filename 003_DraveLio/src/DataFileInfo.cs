using System;
using System.Collections.Generic;

/// <summary>
/// One data file listed by the CDN's version list: its name, CRC-32 and size, and whether the
/// game reads it from the streaming assets instead of the download folder.
/// </summary>
public class DataFileInfo
{
	public string m_strFilename = string.Empty;
	public uint m_unCrc_File = 0;
	public uint m_unFileSize = 0;
	public bool m_bFromStreamingAssetsPath = false;

	/// <summary>
	/// Reads one entry ("filename", "crc", "size", "streaming"); false without a file name.
	/// </summary>
	public bool Set(ref Dictionary<string, object> _dic)
	{
		if (_dic == null)
			return false;

		object value;
		if (_dic.TryGetValue("filename", out value) == false || value == null)
			return false;
		m_strFilename = value.ToString();
		if (m_strFilename.Length == 0)
			return false;

		if (_dic.TryGetValue("crc", out value) && value != null) m_unCrc_File = Convert.ToUInt32(value);
		if (_dic.TryGetValue("size", out value) && value != null) m_unFileSize = Convert.ToUInt32(value);
		if (_dic.TryGetValue("streaming", out value) && value != null) m_bFromStreamingAssetsPath = Convert.ToBoolean(value);
		return true;
	}
}
