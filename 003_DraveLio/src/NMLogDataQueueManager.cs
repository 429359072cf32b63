/*
 * Batches analytics log entries in memory and posts them to a log server. AddGameLogData appends
 * an entry and then decides whether to flush: once 50 entries are queued, or when more than 60
 * seconds have passed since the last send attempt. A flush swaps in a fresh list, wraps the batch
 * in an envelope, serializes it as JSON into a form POST and waits for the reply in a coroutine
 * whose result is only logged. The queue and the last send time are state shared through the
 * singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;

public class NMLogDataQueueManager
{
	private static NMLogDataQueueManager instance;

	public delegate void SendGameLogDelegate(bool result);

	List<object> gameLogDataList;
	/// <summary>
	/// Environment.TickCount at the last send attempt, in milliseconds; 0 means nothing has been
	/// sent yet, so the time rule is skipped until the first batch goes out.
	/// </summary>
	int lastSendDateMiliSec;

	private NMLogDataQueueManager()
	{
		gameLogDataList = new List<object> ();
		lastSendDateMiliSec = 0;
	}

	public static NMLogDataQueueManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new NMLogDataQueueManager();
			}

			return instance;
		}
	}

    public void AddGameLogData(Dictionary<string, object> gameLogData)
	{
		NMLog.Log ("== AddGameLogData  ==");
		if (gameLogData == null)
		{
			return;
		}
		
		this.gameLogDataList.Add ((object)gameLogData);

		int BUNDLE_MAX_NUM = 50;			//묶어서 보낼수 있는 최대 개체수
		// Past 60 entries the whole queue is dropped without sending, including the entry just
		// added.
		if (gameLogDataList.Count > (BUNDLE_MAX_NUM + 10))
		{
			gameLogDataList = new List<object>();
			NMLog.Log ("== Remote analysis Queue count is over than max. ==");
			return;
		}
				
		bool sendStart = false;
		if (lastSendDateMiliSec != 0)
		{
			int BUNDLE_SEND_MAX_SECOND = 60;                //최대 60초에 한번씩 묶어서 보낸다.
			int currentMiliSec = Environment.TickCount;
			// Integer division truncates to whole seconds: a gap of 61500 ms gives 61, which
			// exceeds 60 and flushes, while 60999 ms gives 60 and does not. The check runs only
			// when an entry is added, so an idle queue is never flushed by time alone.
			int interval = (currentMiliSec - lastSendDateMiliSec)/1000;
			if (interval > BUNDLE_SEND_MAX_SECOND)
			{
				sendStart = true;
				NMLog.Log ("== Remote analysis transmit cause of timeover. ==");
			}
		}

		if (sendStart == false)
		{
			if (BUNDLE_MAX_NUM == 0)	//max가 0 이라면 항상 바로 보낸다.
			{
				sendStart = true;
				NMLog.Log ("== Remote analysis transmit right now. ==");
			}
			else if (gameLogDataList.Count >= BUNDLE_MAX_NUM)
			{
				sendStart = true;
				NMLog.Log ("== Remote analysis transmit cause of max count. ==");
			}
		}
			
		if (sendStart)
		{
			// The full list goes to the send and a new one takes its place, so entries added while
			// the request runs start a new batch.
			List<object> gameLogDataListCopy = gameLogDataList;		//Thread 처리 안됨
			gameLogDataList = new List<object>();
			
			SendGameLogDataList(gameLogDataListCopy);
		}
		else
		{
			NMLog.Log ("== Remote analysis Queue count: " + gameLogDataList.Count);
		}
	}
	
	void OnSendGameLog(bool result)
	{
		if (result)
		{
			NMLog.Log ("== Send Game log success. ==");
		}
		else
		{
			NMLog.Log ("== Send Game log fail. ==");
		}
	}

	/// <summary>
	/// The batch sits under KEY_PLAYERDATA inside an envelope whose log, detail and pc-seq ids are
	/// zero.
	/// </summary>
	void SendGameLogDataList(List<object> logDataList)
	{
		Dictionary<string, object> gameLogDatas = new Dictionary<string, object>();
		gameLogDatas.Add (AnalysisConstant.KEY_LOGID, (int)0);
		gameLogDatas.Add (AnalysisConstant.KEY_DETAILID, (int)0);
		gameLogDatas.Add (AnalysisConstant.KEY_PLAYERID, NMSession.GetInstance().GetPlayerID ());
		gameLogDatas.Add (AnalysisConstant.KEY_PCSEQ, (int)0);
		gameLogDatas.Add (AnalysisConstant.KEY_P_AREACODE, AnalysisConstant.AREACODE_KO);
		gameLogDatas.Add (AnalysisConstant.KEY_GAMECODE, AnalysisConstant.BSN_GAMECODE);
		gameLogDatas.Add (AnalysisConstant.KEY_R_LOGDATE, DateTime.Now.ToString (AnalysisConstant.TIME_FORMAT));
		gameLogDatas.Add (AnalysisConstant.KEY_PLAYERDATA, logDataList);
		// Stamped before the request starts, so the 60-second rule counts from the attempt whether
		// or not it succeeds; a failed batch is not queued again.
		lastSendDateMiliSec = Environment.TickCount;
		WWW www = SendGameLog (gameLogDatas, OnSendGameLog);
	}

	/// <summary>
	/// Reports false and returns null when the constant table holds a null log URL; otherwise the
	/// VAR_TYPE placeholder in the URL is replaced with TYPE_LOG.
	/// </summary>
	WWW SendGameLog(Dictionary<string, object> gameLogData, SendGameLogDelegate callback)
	{	
        string defaultGameLogURI = NMGMC2ServiceManager.Instance.GetConstantDic()["Log_Server_URL"];        
        if (defaultGameLogURI == null)
		{
			if (callback != null && callback is SendGameLogDelegate)
			{
				callback(false);
			}
			
			return null;
		}
		
		if (defaultGameLogURI != null) 
		{
			defaultGameLogURI = defaultGameLogURI.Replace (AnalysisConstant.VAR_TYPE, AnalysisConstant.TYPE_LOG);
		}
		
		NMLog.Log ("URL: " + defaultGameLogURI);
		WWWForm form = new WWWForm ();
		form.AddField (AnalysisConstant.KEY_DATA, Json.Serialize (gameLogData) );	
		
		System.Collections.Generic.Dictionary<string,string> headers = new System.Collections.Generic.Dictionary<string,string>();
		headers[AnalysisConstant.KEY_CONTENT_TYPE] = AnalysisConstant.CONTENT_TYPE;
		
		WWW www = new WWW (defaultGameLogURI, form.data, headers);
		// Coroutines need a running MonoBehaviour, so the wait runs on the controller held by
		// BribeZa.Instance.
		Coroutine coroutine = BribeZa.Instance.Controller.StartCoroutine(WaitForSendGameLog(www, callback));
		return www;
	}
		
	IEnumerator WaitForSendGameLog(WWW www, SendGameLogDelegate callback)
	{   
		yield return www;
		
		NMLog.Log ("Result is " + www.text + "  Error is "+ www.error);
		
        if (www.error == null)
        {
            NMLog.Log ("WWW OK: " + www.text);
			// A reply without a transport error counts as success only when the body equals
			// RESULT_SUCCESS or RESULT_NO_DATA; any other body reports false.
			if (www.text.Equals(AnalysisConstant.RESULT_SUCCESS) || www.text.Equals(AnalysisConstant.RESULT_NO_DATA))
			{		
	            if (callback != null && callback is SendGameLogDelegate)
	            {
	                callback(true);
	            }
			}
			else
			{
	            if (callback != null && callback is SendGameLogDelegate)
	            {
	                callback(false);
	            }
			}
        }
        else
        {
            if (callback != null && callback is SendGameLogDelegate)
            {
                callback(false);
            }
        }
	}
}
