/*
 * Sends game log records to native code as JSON, and prints messages to Unity's console, with
 * normal messages printed only when NMConfiguration allows it.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class NMLog {
	
	// ### SendGameLog ###
	public static void SendGameLog(int logID, int detailID, string pcSeq, Dictionary <string, object> logDataDic) {
		
		// A null dictionary is sent as an empty string; otherwise it is serialised as one JSON
		// object.
		string logDataJson = string.Empty;
		
		if(logDataDic != null) {
			logDataJson = JsonMapper.ToJson(logDataDic);
		}
		
		Log("NMLog.SendGameLog() called. : logID : " + logID + ", detailID : " + detailID + ", pcSeq : " + pcSeq + ", logDataJson : " + logDataJson);
		BribeZaController.nm_log_sendGameLog(logID, detailID, pcSeq, logDataJson);
		return;
	}



	// ### Log ###
	public static void LogError(System.Object message) {
		Debug.LogError(message);	// Always.
	}

	public static void LogWarning(System.Object message) {
		if (NMConfiguration.GetUseLog()) {
		}
	}

	public static void Log(System.Object message) {
		// Prints only while NMConfiguration.GetUseLog() returns true, whereas LogError prints
		// regardless.
		if (NMConfiguration.GetUseLog()) {
			Debug.Log(message);
		}
	}

}
