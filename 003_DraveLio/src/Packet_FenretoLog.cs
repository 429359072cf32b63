/*
 * Sends log records to a remote log API and reads back its JSON reply. sendPacket takes a path
 * string as its first argument. It empties the shared m_dicSendValues, builds m_strPacketURL from
 * Global settings and that path, fills values for the chosen path and hands off to
 * base.sendPacket. Process runs later as a coroutine. It reads the body from m_nRecvWWWData,
 * parses it into m_dicObjects and logs the code and message keys; an empty body starts
 * StartFailFunc instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Packet_FenretoLog : PacketBase
{
	public Packet_FenretoLog() : base()
	{
	}
	
	/// <summary>
	/// Produces a fixed three-pair JSON object; commit mode goes out as the string "true", not a
	/// JSON boolean, because the dictionary holds only strings.
	/// </summary>
	void CreateJDBCTypeJson(out string _strJson)
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add("type", "Transaction");
		dic.Add("connection", "DefaultDS");
		dic.Add("commitMode", "true");
		
		_strJson = Json.Serialize(dic);
	}
	
	public override void sendPacket(params object[] _arglist)
	{
		// These early returns come before Clear, so a call with no type leaves the previous send
		// values and URL untouched and sends nothing.
		if(_arglist.Length <= 0)
			return;
		
		if(_arglist[0] == null)
			return;
		
		string strType = _arglist[0].ToString();

		m_dicSendValues.Clear();
		// Order matters: the dev segment is appended first, Replace then strips every occurrence
		// of the separator from the whole URL, and only afterwards is the type appended, so the
		// type's own text is never stripped.
		m_strPacketURL = Global.strFenreToNewsURL + (Settings.USE_FENRETO_API_USE_DEV?Global.strFenretoAPIDev:"");
		m_strPacketURL = m_strPacketURL.Replace(Global.strFenretoAPISPR, "");

		m_strPacketURL += strType;

		switch(strType)
		{
		case Global.strFenretoLogAPIPathByJDBC:

			// Callers must pass a second argument holding an object[] of at least four elements;
			// the first two are integer text or empty.
			if(null == _arglist[1])
				return;
			
			m_dicSendValues.Add(Global.strFenretoAPIKeyCountryCode, Global.strFenretoAPIValueCountryCodeAD);
			object[] arrDicJDBC = (object[])_arglist[1];
			// An empty ID skips both its numeric and its enum-name entry; for "3", LogIDBig gets 3
			// and LogID gets eLOG_ID cast from 3, whose ToString gives the member name or "3" if
			// no member has that value.
			string strLog_ID_BIG = arrDicJDBC[0].ToString();
			if(strLog_ID_BIG.Length > 0)
				m_dicSendValues.Add(Global.strFenretoAPIKeyLogIDBig, int.Parse(strLog_ID_BIG));
			string strLog_ID_SMALL = arrDicJDBC[1].ToString();
			if(strLog_ID_SMALL.Length > 0)
				m_dicSendValues.Add(Global.strFenretoAPIKeyLogIDSmall, int.Parse(strLog_ID_SMALL));
			if(strLog_ID_BIG.Length > 0)
				m_dicSendValues.Add(Global.strFenretoAPIKeyLogID, ((eLOG_ID)int.Parse(strLog_ID_BIG)).ToString());
			if(strLog_ID_SMALL.Length > 0)
				m_dicSendValues.Add(Global.strFenretoAPIKeyDetailLogID, ((eLOG_DETAIL_ID)int.Parse(strLog_ID_SMALL)).ToString());
			string strJDBCJson = string.Empty;
			CreateJDBCTypeJson(out strJDBCJson);
			m_dicSendValues.Add(Global.strFenretoAPIKeyJDBCJson,strJDBCJson);
			m_dicSendValues.Add(Global.strFenretoAPIKeyGameCode, Global.strFenretoAPIValueGameCode);
			// Elements 2 and 3 are optional and skipped when null; element 2 must parse as a bool
			// ("True", "false") or bool.Parse throws, and it is sent as Global.strTrue or
			// Global.strFalse.
			if(null != arrDicJDBC[2])
			{
				strJDBCJson = (bool.Parse(arrDicJDBC[2].ToString()) == true)? Global.strTrue : Global.strFalse;
				m_dicSendValues.Add(Global.strFenretoAPIKeyIsBadge, strJDBCJson);
			}
			if(null != arrDicJDBC[3])
			{
				strJDBCJson = arrDicJDBC[3].ToString();
				m_dicSendValues.Add(Global.strFenretoAPIKeyContentsInfo, strJDBCJson);
			}
			break;

		case Global.strFenretoLogAPIPathByRARA:

			m_dicSendValues.Add(Global.strFenretoAPIKeyCountryCode, Global.strFenretoAPIValueCountryCodeAD);			
			break;

		case Global.strFenretoLogAPIPathByRealATT:

			if(null == _arglist[1])
				return;

			m_dicSendValues.Add(Global.strFenretoAPIKeyCountryCode,Global.strFenretoAPIValueCountryCodeAD);
			// The nickname field is filled from the account ID, not a display name.
			m_dicSendValues.Add(Global.strFenretoAPIKeyNickname, GlobalVariables.g_strAccountID);

			object[] arrDicRealATT = (object[])_arglist[1];

			string myID = arrDicRealATT[0].ToString();
			// myID goes out as a string, while the other two elements must be integer text because
			// they are parsed with int.Parse.
			if(myID.Length > 0)
				m_dicSendValues.Add(Global.strFenretoAPKTKeyMyID, myID);

			string yourID = arrDicRealATT[1].ToString();
			if(yourID.Length > 0)
				m_dicSendValues.Add(Global.strFenretoAPKTKeyYourID, int.Parse(yourID));

			yourID = arrDicRealATT[2].ToString();
			if(yourID.Length > 0)
				m_dicSendValues.Add(Global.strFenretoAPKTKeyATTType, int.Parse(yourID));

			// This path always sends both log IDs as 1, whatever the arguments.
			m_dicSendValues.Add(Global.strFenretoAPIKeyLogIDBig, 1);
			m_dicSendValues.Add(Global.strFenretoAPIKeyLogIDSmall, 1);

			break;
		}

		// An unmatched type still reaches this call, with only the country-free empty value set
		// and the type on the URL.
		base.sendPacket(Global.strFenreToNewsProcess);
	}

	public override void recvPacket(params object[] _arglist)
	{
		base.recvPacket(_arglist);
	}
	protected override IEnumerator Process()
	{
		string strErr = string.Empty;
		string strValue = string.Empty;
		bool bBool = false;

		string strJson = m_nRecvWWWData.text;
		Debug.ColorLog(strJson, "red");

		if(strJson != null && strJson.Length > 0)
		{		
			m_dicObjects = Json.Deserialize(strJson) as Dictionary<string, object>;

			if(m_dicObjects == null)
				yield break;
				
			// Only the code and message keys are acted on; the code value must be "true" or
			// "false" text, or bool.Parse throws.
			foreach(KeyValuePair<string, object> kvpFenreToNews in m_dicObjects)
			{
				strErr = string.Empty;
				strValue = string.Empty;
				
				if(kvpFenreToNews.Key == null || kvpFenreToNews.Value == null)
					continue;
				
				strErr = kvpFenreToNews.Key.ToString();
				strValue = kvpFenreToNews.Value.ToString();
				
				if(strErr == null || strErr.Length <= 0 || strValue == null || strValue.Length <= 0)
					continue;
				
				switch(strErr)
				{
				case Global.strFenretoLogCode:
					bBool = bool.Parse(strValue);
					if(bBool == true)
						Debug.Log("FenreTo Log Success");	
					break;
				
				case Global.strFenretoLogMsg:
					Debug.Log(strValue);	
					break;
				}
			}
		}
		else
		{
			// Only a null or empty body starts the fail handler; a body that is not a JSON object
			// ends the coroutine silently.
			StartCoroutine(StartFailFunc(Global.strFenreToNewsProcess));
			yield break;
		}	
	}
}
