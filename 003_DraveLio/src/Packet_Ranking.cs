/*
 * Requests ranking data from the same base URL as the log packet, choosing the path by the type in
 * the first argument. For most types a null second argument aborts the send. That argument is only
 * checked, so m_dicSendValues is sent empty. Process parses m_strResponseString and stops on a
 * non-success error code. Otherwise it clears m_strPacketURL.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Packet_Ranking : PacketBase
{
	public Packet_Ranking() : base()
	{
	}
	
	public override void sendPacket(params object[] _arglist)
	{
		if(_arglist.Length <= 0)
			return;
		
		if(_arglist[0] == null)
			return;
		
		string strType = _arglist[0].ToString();

		m_dicSendValues.Clear();
		// Unlike the log packet, the separator is not stripped here.
		m_strPacketURL = Global.strFenreToNewsURL + (Settings.USE_FENRETO_API_USE_DEV?Global.strFenretoAPIDev:"");
		m_strPacketURL += strType;
		
		switch(strType)
		{
		// The first five types return without sending when _arglist[1] is null; MyRankMon and
		// unknown types send regardless.
		case Global.strFenretoRankingAPIPathByRank:
			if(null == _arglist[1])
				return;
			break;
			
		case Global.strFenretoRankingAPIPathByRankWeek:
			if(null == _arglist[1])
				return;
			break;

		case Global.strFenretoRankingAPIPathByRankMon:
			if(null == _arglist[1])
				return;
			break;

		case Global.strFenretoRankingAPIPathByMyRank:
			if(null == _arglist[1])
				return;
			break;

		case Global.strFenretoRankingAPIPathByMyRankWeek:
			if(null == _arglist[1])
				return;
			break;

		case Global.strFenretoRankingAPIPathByMyRankMon:
			break;
		}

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
		int num = -1;

		Debug.ColorLog(m_strResponseString, "red");
		if(m_strResponseString != null && m_strResponseString.Length > 0)
		{		
			m_dicObjects = Json.Deserialize(m_strResponseString) as Dictionary<string, object>;

			if(m_dicObjects == null)
				yield break;
				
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
				// The code must be integer text; any value other than success goes to
				// PacketFailCode with no UI instance and ends the coroutine before the URL is
				// cleared.
				case Global.strFenretoRankingKeyErrCode:
					num = int.Parse(strValue);
					if(num != (int)ePACKET_RESULT_CODE.PACKET_RESULT_SUCCESS)
					{
						PacketFailCode(num, eUI_InstanceType.EUI_NONE);
						yield break;
					}
					break;
				}
			}
		}

		// Reached after success or an empty response, but not after an unparseable body or a
		// failure code.
		m_strPacketURL = string.Empty;
	}
}
