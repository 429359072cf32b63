using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queues HTTP requests (CDN files and game packets) and runs them one after another
/// (SYNCHRONOUS) or all at once (ASYNCHRONOUS). A URL without a scheme is a path on the CDN
/// (Settings.CDN_URL). Each finished request goes to its callback; a CDN file that fails or times
/// out goes to its error or time-out callback, and EventStay / StartCoroutineReconnection retry it.
/// </summary>
public class NetManager : MonoBehaviour
{
	public enum eMETHODTYPE
	{
		NONE,
		GET,
		POST,
	}

	public enum eNETSYNCTYPE
	{
		SYNCHRONOUS,
		ASYNCHRONOUS,
	}

	public delegate void RequestDelegate(RequestInfo _cInfo);
	public delegate void ErrorDelegate(string _strErrCode);
	public delegate void TimeOutDelegate();

	/// <summary>
	/// One request: what to send and, once done, the answer (getWWW).
	/// </summary>
	public class RequestInfo
	{
		public eMETHODTYPE m_eMethod = eMETHODTYPE.GET;
		public string m_strURL;
		public string key;
		public byte[] m_arrData;
		public Dictionary<string, string> m_dicHeaders;
		public RequestDelegate m_dgRecv;
		public ErrorDelegate m_dgError;
		public TimeOutDelegate m_dgTimeOut;
		public bool m_bShowLoading;
		public WWW getWWW;
	}

	private static NetManager s_instance;

	public static NetManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = (NetManager)FindObjectOfType(typeof(NetManager));
				if (s_instance == null)
				{
					GameObject gObj = new GameObject("NetManager");
					s_instance = gObj.AddComponent<NetManager>();
					DontDestroyOnLoad(gObj);
				}
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Seconds a request may take before it counts as timed out.
	/// </summary>
	public float m_fTimeOut = 15.0f;

	public bool m_bIsConnected = true;
	public bool m_bIsShowNetworkCrashPopup = false;
	public short m_shAutoStayCount = 0;
	public short m_shAutoReconnectCount = 0;

	private readonly List<RequestInfo> m_listRequest = new List<RequestInfo>();
	private readonly List<RequestInfo> m_listRunning = new List<RequestInfo>();
	private RequestInfo m_cFailedRequest = null;
	private bool m_bRunning = false;

	public static string ResolveURL(string _strURL)
	{
		if (string.IsNullOrEmpty(_strURL) || _strURL.Contains("://"))
			return _strURL;
		string strBase = Settings.CDN_URL ?? string.Empty;
		if (strBase.EndsWith("/") == false)
			strBase += "/";
		return strBase + _strURL.TrimStart('/');
	}

	/// <summary>
	/// Queues a request; start runs the queue.
	/// </summary>
	public void addRequest(eMETHODTYPE _eMethod, string _strURL, byte[] _arrData, Dictionary<string, string> _dicHeaders, RequestDelegate _dgRecv, bool _bShowLoading = false)
	{
		RequestInfo cInfo = new RequestInfo();
		cInfo.m_eMethod = _eMethod;
		cInfo.m_strURL = _strURL;
		cInfo.key = _strURL;
		cInfo.m_arrData = _arrData;
		cInfo.m_dicHeaders = _dicHeaders;
		cInfo.m_dgRecv = _dgRecv;
		cInfo.m_bShowLoading = _bShowLoading;
		m_listRequest.Add(cInfo);
	}

	/// <summary>
	/// Queues a CDN file under a key; errors and time-outs go to their callbacks.
	/// </summary>
	public void addDownloadFile(string _strURL, string _strKey, RequestDelegate _dgRecv, ErrorDelegate _dgError, TimeOutDelegate _dgTimeOut)
	{
		RequestInfo cInfo = new RequestInfo();
		cInfo.m_eMethod = eMETHODTYPE.GET;
		cInfo.m_strURL = _strURL;
		cInfo.key = _strKey;
		cInfo.m_dgRecv = _dgRecv;
		cInfo.m_dgError = _dgError;
		cInfo.m_dgTimeOut = _dgTimeOut;
		m_listRequest.Add(cInfo);
	}

	/// <summary>
	/// Whether a request with the key is queued, running or waiting for a retry.
	/// </summary>
	public bool IsRequestPacket(string _strKey)
	{
		foreach (RequestInfo cInfo in m_listRunning)
			if (cInfo.key == _strKey) return true;
		foreach (RequestInfo cInfo in m_listRequest)
			if (cInfo.key == _strKey) return true;
		return m_cFailedRequest != null && m_cFailedRequest.key == _strKey;
	}

	public void start(eNETSYNCTYPE _eSyncType)
	{
		if (_eSyncType == eNETSYNCTYPE.ASYNCHRONOUS)
		{
			while (m_listRequest.Count > 0)
			{
				RequestInfo cInfo = m_listRequest[0];
				m_listRequest.RemoveAt(0);
				StartCoroutine(Run(cInfo));
			}
			return;
		}

		if (m_bRunning == false)
			StartCoroutine(RunQueue());
	}

	private IEnumerator RunQueue()
	{
		m_bRunning = true;
		while (m_listRequest.Count > 0)
		{
			RequestInfo cInfo = m_listRequest[0];
			m_listRequest.RemoveAt(0);
			yield return StartCoroutine(Run(cInfo));
			// A failed request stops the queue until it is retried or the queue is reset.
			if (m_cFailedRequest != null)
				break;
		}
		m_bRunning = false;
	}

	private IEnumerator Run(RequestInfo _cInfo)
	{
		m_listRunning.Add(_cInfo);
		if (_cInfo.m_bShowLoading)
			SingletonTemplate<LoadingInstance>.Instance.StartLoading(false);

		string strURL = ResolveURL(_cInfo.m_strURL);
		WWW www = (_cInfo.m_eMethod == eMETHODTYPE.POST)
			? new WWW(strURL, _cInfo.m_arrData ?? new byte[0], _cInfo.m_dicHeaders ?? new Dictionary<string, string>())
			: new WWW(strURL, null, _cInfo.m_dicHeaders);

		float fElapsed = 0f;
		while (www.isDone == false && fElapsed < m_fTimeOut)
		{
			fElapsed += Time.deltaTime;
			yield return null;
		}

		m_listRunning.Remove(_cInfo);
		if (_cInfo.m_bShowLoading)
			SingletonTemplate<LoadingInstance>.Instance.EndLoading(false);

		if (www.isDone == false)
		{
			m_bIsConnected = false;
			m_cFailedRequest = _cInfo;
			if (_cInfo.m_dgTimeOut != null)
				_cInfo.m_dgTimeOut();
			yield break;
		}

		if (string.IsNullOrEmpty(www.error) == false)
		{
			m_bIsConnected = false;
			if (_cInfo.m_dgError != null)
			{
				m_cFailedRequest = _cInfo;
				_cInfo.m_dgError(www.error);
				yield break;
			}
		}
		else
		{
			m_bIsConnected = true;
		}

		_cInfo.getWWW = www;
		if (_cInfo.m_dgRecv != null)
			_cInfo.m_dgRecv(_cInfo);
	}

	/// <summary>
	/// After a time-out: asks for the failed request again at once.
	/// </summary>
	public void EventStay()
	{
		m_shAutoStayCount++;
		RetryFailed();
	}

	/// <summary>
	/// After an error: asks for the failed request again after the delay.
	/// </summary>
	public void StartCoroutineReconnection(float _fDelay)
	{
		StartCoroutine(Reconnection(_fDelay));
	}

	private IEnumerator Reconnection(float _fDelay)
	{
		yield return new WaitForSeconds(_fDelay);
		m_shAutoReconnectCount++;
		RetryFailed();
	}

	private void RetryFailed()
	{
		if (m_cFailedRequest == null)
			return;

		m_listRequest.Insert(0, m_cFailedRequest);
		m_cFailedRequest = null;
		start(eNETSYNCTYPE.SYNCHRONOUS);
	}

	/// <summary>
	/// Drops the queued and failed requests; true when anything was dropped.
	/// </summary>
	public bool reset()
	{
		bool bDropped = m_listRequest.Count > 0 || m_cFailedRequest != null;
		m_listRequest.Clear();
		m_cFailedRequest = null;
		return bDropped;
	}

	void OnDestroy()
	{
		if (s_instance == this)
			s_instance = null;
	}
}
