/*
 * Keeps one shared instance that maps tip keys to tip text. The map stays null after init and is
 * created by the first SetValue. getGameTip returns one fallback string when nothing has been set
 * and a different one when the key is missing.
 */
using UnityEngine;

using System.Collections.Generic;

public class GameTipsManager
{
	private static readonly object INSTANCE_LOCK = new object();

	private static GameTipsManager m_pInstance	= null;

	private Dictionary<string,  string> m_dicData;

	/// <summary>
	/// Double-checked locking creates the instance once. init as shown always returns true, so the
	/// instance is kept.
	/// </summary>
	public static GameTipsManager getInstance()
	{
		if(m_pInstance == null)
		{
			lock(INSTANCE_LOCK)
            {
                if (m_pInstance == null) {
                    m_pInstance = new GameTipsManager();
                    if (m_pInstance.init() == false) { m_pInstance = null; }
                }
			}
		}
		return m_pInstance;
	}

	public GameTipsManager() 
	{
		if(init() == false) { Debug.LogError(" UIHackManager init fail~~");	return; }
	}
	/// <summary>
	/// Clears the tips and resets the shared instance, so the next getInstance builds a new one.
	/// </summary>
	private void OnDestroy()
	{
		if( m_dicData != null )
		{
			m_dicData.Clear();
			m_dicData = null;
		}
		m_pInstance = null;
	}
	

	public bool init()
	{
		m_dicData = null;
		return true;
	}
	public void clearValues()
	{
		if(m_dicData == null) { return; }
		m_dicData.Clear();
	}

	/// <summary>
	/// The first text stored for a key wins, and later calls with the same key are ignored.
	/// </summary>
	public void SetValue( string _strKey, string _strGameTip )
	{
		if(m_dicData == null) 
        { 
			m_dicData = new Dictionary<string, string>();
		}

		if( m_dicData.ContainsKey( _strKey ) == false )
		{
			m_dicData.Add( _strKey, _strGameTip );	
		}
	}

    /// <summary>
    /// Returns "none game tip" if SetValue was never called, and "none_txt" for an unknown key.
    /// </summary>
    public string getGameTip(string _strKey)
	{
		if(m_dicData == null) { return "none game tip"; }

		string strGameTip = string.Empty;
		if(m_dicData.TryGetValue( _strKey, out strGameTip ))
		{
			return strGameTip;
		}
		return "none_txt";
	}
}
