/*
 * Holds one table's source path, extend key, table index and loaded flag.
 */
using UnityEngine;

public class DataParseInfo
{
	public string m_strPath;

	public string m_strExtendKey;

	public int m_nTableIdx;

	public bool m_bLoaded;
}
