/*
 * Builds analytics log records and hands each one to NMLogDataQueueManager, which batches and
 * sends them. Both public methods fill the same fields from the session, the configuration and a
 * per-instance tracking ID. They differ only in pc-seq and game code: game logs take the caller's
 * pcSeq and the configured game code, while platform logs use 0 and BSN_GAMECODE.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NMLogManager
{
	private static NMLogManager instance;

	/// <summary>
	/// Generated once when the singleton is built, so every record from this run shares it; the
	/// VAR_GUID_REDUCE_STRING text is stripped from the GUID string.
	/// </summary>
	private string trackingID;

	private NMLogManager()
	{
		trackingID = System.Guid.NewGuid().ToString().Replace(AnalysisConstant.VAR_GUID_REDUCE_STRING, string.Empty);
	}

	public static NMLogManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new NMLogManager();
			}
			return instance;
		}
	}

	public void SendGameLog (int logID, int detailID, string pcSeq, Dictionary<string, object> logDataDic)
	{
	    if (logDataDic == null) 
	    {
			logDataDic = new Dictionary<string, object>();
	    }
		
		// A null dictionary becomes an empty one, and the caller's dictionary is copied so later
		// changes to it do not alter the queued record; the copy is shallow, so nested objects are
		// still shared.
		Dictionary<string, object> copyedLogDic = new Dictionary<string, object>(logDataDic);
		
		Dictionary<string, object> logData = new Dictionary<string, object>();
		logData.Add (AnalysisConstant.KEY_LOGID, logID);
		logData.Add (AnalysisConstant.KEY_DETAILID, detailID);
		logData.Add (AnalysisConstant.KEY_PCSEQ, (string)pcSeq);
		logData.Add (AnalysisConstant.KEY_GAMECODE, NMConfiguration.GetGameCode ());
		logData.Add (AnalysisConstant.KEY_PLAYERDATA, copyedLogDic);
		logData.Add (AnalysisConstant.KEY_PLAYERID, NMSession.GetInstance().GetPlayerID ());
		logData.Add (AnalysisConstant.KEY_AREACODE, NMSession.GetInstance().GetCountryCode ());
		logData.Add (AnalysisConstant.KEY_CHANNELCODE, string.Empty);
		logData.Add (AnalysisConstant.KEY_SNSLANGUAGE, NMConfiguration.GetLanguage ());
		logData.Add (AnalysisConstant.KEY_PLATFORM, (int)2);
		logData.Add (AnalysisConstant.KEY_PROPERTIES, (string) (""));
		logData.Add (AnalysisConstant.KEY_PRODUCTCODE, (string) (""));
		
		// The two timestamps use different formats and come from separate DateTime.Now calls, so
		// they can differ by a few ticks.
		string dateStr = DateTime.Now.ToString(AnalysisConstant.TIME_FORMAT_CLIENT);      		
		logData.Add(AnalysisConstant.KEY_CLIENTTIME, dateStr);
		logData.Add (AnalysisConstant.KEY_CLIENT_INFO, NMConfiguration.GetSDKVersion ());
		logData.Add (AnalysisConstant.KEY_GAMECLIENT_PF, (int)1);
		logData.Add (AnalysisConstant.KEY_TRACKINGID, trackingID);
		
		string dateStr2 = DateTime.Now.ToString(AnalysisConstant.TIME_FORMAT);      		
		logData.Add(AnalysisConstant.KEY_LOGDATE, dateStr2);
		
		// May start a network send right away if this entry fills the batch or the 60-second
		// interval has passed.
		NMLogDataQueueManager.Instance.AddGameLogData (logData);
	}
	
	public void SendPlatformLog (int logID, int detailID, Dictionary<string, object> logDataDic)
	{
	    if (logDataDic == null) 
	    {
			logDataDic = new Dictionary<string, object>();
	    }
		
		// Same null handling and shallow copy as in SendGameLog.
		Dictionary<string, object> copyedLogDic = new Dictionary<string, object>(logDataDic);
		
		Dictionary<string, object> logData = new Dictionary<string, object>();
		logData.Add (AnalysisConstant.KEY_LOGID, logID);
		logData.Add (AnalysisConstant.KEY_DETAILID, detailID);
		logData.Add (AnalysisConstant.KEY_PCSEQ, (int)0);
		logData.Add (AnalysisConstant.KEY_GAMECODE, AnalysisConstant.BSN_GAMECODE);
		logData.Add (AnalysisConstant.KEY_PLAYERDATA, copyedLogDic);
		logData.Add (AnalysisConstant.KEY_PLAYERID, NMSession.GetInstance().GetPlayerID ());
		logData.Add (AnalysisConstant.KEY_AREACODE, NMSession.GetInstance().GetCountryCode ());
		logData.Add (AnalysisConstant.KEY_CHANNELCODE, string.Empty);
		logData.Add (AnalysisConstant.KEY_SNSLANGUAGE, NMConfiguration.GetLanguage ());
		logData.Add (AnalysisConstant.KEY_PLATFORM, (int)2);
		logData.Add (AnalysisConstant.KEY_PROPERTIES, (string) (""));
		logData.Add (AnalysisConstant.KEY_PRODUCTCODE, (string) (""));

		string dateStr = DateTime.Now.ToString(AnalysisConstant.TIME_FORMAT_CLIENT);      		
		logData.Add(AnalysisConstant.KEY_CLIENTTIME, dateStr);
		logData.Add (AnalysisConstant.KEY_CLIENT_INFO, NMConfiguration.GetSDKVersion ());
		logData.Add (AnalysisConstant.KEY_GAMECLIENT_PF, (int)1);
		logData.Add (AnalysisConstant.KEY_TRACKINGID, trackingID);
		string dateStr2 = DateTime.Now.ToString(AnalysisConstant.TIME_FORMAT);      		
		logData.Add(AnalysisConstant.KEY_LOGDATE, dateStr2);

		NMLogDataQueueManager.Instance.AddGameLogData (logData);
	}
}
