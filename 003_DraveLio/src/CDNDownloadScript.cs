using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Driver of the intro scene (Scene_Intro_2016): starts AssetBundleManager (CDN config, server
/// status, version list and patch check) and, once the files are checked or downloaded, goes on to
/// the login scene. AssetBundleManager marks m_bFromIntroScene on the way, which LoginScript.Awake
/// checks.
/// </summary>
public class CDNDownloadScript : MonoBehaviour
{
	/// <summary>
	/// The login scene loaded after the intro.
	/// </summary>
	public string m_strLoginSceneName = "03_Login";

	private bool m_bSceneSkipped = false;

	void Start()
	{
		m_bSceneSkipped = false;
		AssetBundleManager cManager = AssetBundleManager.Instance;
		cManager.SetTempDelegate(OnConfigReady);
		cManager.Init();
	}

	/// <summary>
	/// Config (and status) read: checks the resources against the CDN's version list.
	/// </summary>
	private void OnConfigReady(params object[] _arglist)
	{
		AssetBundleManager.Instance.StartCDNDownload();
	}

	/// <summary>
	/// Leaves the intro for the login scene (once).
	/// </summary>
	public void skipScene()
	{
		if (m_bSceneSkipped)
			return;
		m_bSceneSkipped = true;
		AssetBundleManager.Instance.m_bFromIntroScene = true;
		Application.LoadLevel(m_strLoginSceneName);
	}
}
