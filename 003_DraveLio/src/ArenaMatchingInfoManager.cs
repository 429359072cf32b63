using System.Collections.Generic;

/// <summary>
/// The arena opponents of the last matching list, kept by user sequence.
/// </summary>
public class ArenaMatchingInfoManager
{
	private static readonly object INSTANCE_LOCK = new object();

	private static ArenaMatchingInfoManager m_pInstance = null;

	private Dictionary<long, ArenaMatchingInfo> m_dicMatchingInfo = new Dictionary<long, ArenaMatchingInfo>();

	public static ArenaMatchingInfoManager getInstance()
	{
		if (m_pInstance == null)
		{
			lock (INSTANCE_LOCK)
			{
				if (m_pInstance == null)
					m_pInstance = new ArenaMatchingInfoManager();
			}
		}
		return m_pInstance;
	}

	/// <summary>
	/// A user sequence already held is replaced by the new info.
	/// </summary>
	public void Add(long _lUserSeq, ArenaMatchingInfo _cInfo)
	{
		m_dicMatchingInfo[_lUserSeq] = _cInfo;
	}

	/// <summary>
	/// Returns null for a user sequence that is not held.
	/// </summary>
	public ArenaMatchingInfo GetMatchingInfo(long _lUserSeq)
	{
		ArenaMatchingInfo cInfo = null;
		m_dicMatchingInfo.TryGetValue(_lUserSeq, out cInfo);
		return cInfo;
	}

	public Dictionary<long, ArenaMatchingInfo> getList()
	{
		return m_dicMatchingInfo;
	}

	public void Clear()
	{
		m_dicMatchingInfo.Clear();
	}
}
