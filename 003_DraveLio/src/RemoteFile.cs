using System;
using System.IO;
using UnityEngine;

/// <summary>
/// A file being downloaded from the CDN into a local path: its progress, and whether it failed or
/// timed out. Update must be called each frame while it runs.
/// </summary>
public class RemoteFile
{
	private readonly string m_strLocalPath;
	private readonly float m_fTimeOut;
	private WWW m_www;
	private float m_fElapsed = 0f;
	private float m_fLastProgress = 0f;
	private bool m_bSaved = false;

	private static readonly System.Collections.Generic.List<RemoteFile> s_listRunning = new System.Collections.Generic.List<RemoteFile>();

	public RemoteFile(string _strURL, string _strLocalPath, float _fTimeOut)
	{
		m_strLocalPath = _strLocalPath;
		m_fTimeOut = _fTimeOut;
		m_www = new WWW(NetManager.ResolveURL(_strURL));
		s_listRunning.Add(this);
	}

	/// <summary>
	/// Drops every download still running (before a restart); their files are not written.
	/// </summary>
	public static void reset()
	{
		foreach (RemoteFile cFile in s_listRunning)
		{
			if (cFile.m_www != null)
				cFile.m_www.Dispose();
			cFile.m_www = null;
		}
		s_listRunning.Clear();
	}

	public float progress
	{
		get { return m_www != null ? m_www.progress : 0f; }
	}

	public bool hasError
	{
		get { return m_www != null && m_www.isDone && string.IsNullOrEmpty(m_www.error) == false; }
	}

	/// <summary>
	/// True when the progress has not moved for the time-out.
	/// </summary>
	public bool hasTimeOut
	{
		get { return m_www != null && m_www.isDone == false && m_fElapsed >= m_fTimeOut; }
	}

	/// <summary>
	/// Done and written to the local path.
	/// </summary>
	public bool isDone
	{
		get { return m_bSaved; }
	}

	/// <summary>
	/// Counts the time without progress and writes the file once it has arrived.
	/// </summary>
	public void Update(float _fDeltaTime)
	{
		if (m_www == null || m_bSaved)
			return;

		if (m_www.progress > m_fLastProgress)
		{
			m_fLastProgress = m_www.progress;
			m_fElapsed = 0f;
		}
		else
		{
			m_fElapsed += _fDeltaTime;
		}

		if (m_www.isDone && string.IsNullOrEmpty(m_www.error))
		{
			string strDir = Path.GetDirectoryName(m_strLocalPath);
			if (string.IsNullOrEmpty(strDir) == false)
				Directory.CreateDirectory(strDir);
			File.WriteAllBytes(m_strLocalPath, m_www.bytes);
			m_bSaved = true;
			s_listRunning.Remove(this);
		}
	}
}
