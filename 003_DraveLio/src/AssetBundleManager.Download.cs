using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The download half of AssetBundleManager: DownloadData fetches the files MakePatchList queued,
/// LoadingData opens the downloaded bundles and sets m_bEndDownloaded, which LoginScript waits for.
/// </summary>
public partial class AssetBundleManager : MonoBehaviour {

	/// <summary>
	/// Name given to project-source objects loaded through the graphic-object path.
	/// </summary>
	public const string SRC_PATH_PROJECT = "SRC_PATH_PROJECT";

	/// <summary>
	/// Local path of a listed file: localised files sit under localize/{language}/.
	/// </summary>
	private static string GetLocalFilePath(string _strFileName)
	{
		if (Common.Util.IsLocalizationFile(_strFileName))
			return Common.Util.getDownloadDataPath(string.Format("localize/{0}/{1}", Settings.CLIENT_LANGUAGE, _strFileName), null);
		return Common.Util.getDownloadDataPath(_strFileName, null);
	}

	/// <summary>
	/// CDN path of a listed file, below the language's CDN folder.
	/// </summary>
	private string GetRemoteFilePath(string _strFileName)
	{
		if (Common.Util.IsLocalizationFile(_strFileName))
			return string.Format("{0}localize/{1}/{2}", m_strCDN_UrlPath, Settings.CLIENT_LANGUAGE, _strFileName);
		return string.Format("{0}{1}", m_strCDN_UrlPath, _strFileName);
	}

	/// <summary>
	/// Downloads every queued file not yet completed, one at a time. A failure or time-out stops
	/// here and is handled by ResFileDownloadTimeOutProcess (from FixedUpdate while the progress bar
	/// is shown), which retries from the first missing file. When all are in, the scene goes on to
	/// login.
	/// </summary>
	IEnumerator DownloadData()
	{
		if (m_cCDN_Progress == null)
			m_cCDN_Progress = UnityEngine.Object.FindObjectOfType<CDN_Progress>() as CDN_Progress;

		List<string> listKeys = new List<string>(m_dicDownloadList.Keys);
		foreach (string strKey in listKeys)
		{
			if (m_dicDownloadCompletedList.ContainsKey(strKey))
				continue;

			m_strCurDownFileName = strKey;
			m_remoteFile = new RemoteFile(GetRemoteFilePath(strKey), GetLocalFilePath(strKey), m_fTimeOutCheckValue);
			m_bCDN_ProgressStart = true;
			if (m_cCDN_Progress != null)
				m_cCDN_Progress.SetFileInfo(strKey, m_nNowDownCount + 1, m_nTotalDownCount);

			while (m_remoteFile.isDone == false)
			{
				if (m_remoteFile.hasError || m_remoteFile.hasTimeOut)
				{
					// Without a progress bar FixedUpdate does not poll, so the failure is handled here.
					if (m_cCDN_Progress == null)
					{
						m_bCDN_ProgressStart = false;
						ResFileDownloadTimeOutProcess();
					}
					yield break;
				}

				m_remoteFile.Update(Time.deltaTime);
				m_fCurrentProgress = m_remoteFile.progress;
				yield return null;
			}

			m_bCDN_ProgressStart = false;
			m_dicDownloadCompletedList[strKey] = true;
			m_nNowDownCount++;
			ShowLoadingText(m_nNowDownCount);
		}

		m_remoteFile = null;
		m_strCurDownFileName = string.Empty;
		SceneChange_Login();
		m_bDownloadStart = false;
	}

	/// <summary>
	/// Opens the listed bundles from the download folder in list order, reporting progress to the
	/// login screen. A CRC that differs from the list or a bundle that cannot be opened stops the
	/// loading with a crash type and its popup. m_bEndDownloaded is set either way.
	/// </summary>
	IEnumerator LoadingData()
	{
		m_bEndDownloaded = false;
		m_eCrashType = eCrashType.eCrashType_None;

		long lTotalSize = 0;
		foreach (KeyValuePair<string, AssetBundleRef> pair in m_dicAssetBundleList)
			lTotalSize += pair.Value.m_unFileSize;
		if (Caching.spaceFree < lTotalSize)
			m_eCrashType = eCrashType.eCrashType_NotEnough_CachingMemory;

		LoginScript cLoginScript = UnityEngine.Object.FindObjectOfType<LoginScript>() as LoginScript;
		int nCount = (m_strAssetBundleNameList != null) ? m_strAssetBundleNameList.Count : 0;

		for (int i = 0; i < nCount && m_eCrashType == eCrashType.eCrashType_None; ++i)
		{
			AssetBundleRef cRef;
			if (m_dicAssetBundleList.TryGetValue(m_strAssetBundleNameList[i], out cRef) == false || cRef == null)
				continue;

			if (cRef.m_cAssetBundle == null)
			{
				string strPath = GetLocalFilePath(cRef.m_strFilename);
				if (Common.Util.GetFileCRC(strPath) != cRef.m_unCrc_File)
				{
					m_eCrashType = eCrashType.eCrashType_Crc_Missing;
					break;
				}

				cRef.m_cAssetBundle = AssetBundle.LoadFromFile(strPath);
				if (cRef.m_cAssetBundle == null)
				{
					m_eCrashType = eCrashType.eCrashType_MissMach_Script_Bundle;
					break;
				}
			}

			if (cLoginScript != null)
				cLoginScript.m_nProgressValue = (i + 1) * 100 / nCount;
			yield return null;
		}

		if (m_eCrashType != eCrashType.eCrashType_None)
			ShowCrashPopup(m_eCrashType);

		m_bEndDownloaded = true;
	}
}
