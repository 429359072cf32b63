/*
 * Requests invite data for a list of player IDs and records which players were invited. sendPacket
 * builds the URL from the request path. For "v1/invite/ids" it adds the ID list taken from the
 * nested argument array, plus an INVITE_TARGET flag, then calls base.sendPacket. Process parses
 * the JSON reply and stops on a nonzero RESULT_CODE or ERROR, or on an error message, which it
 * shows in a popup. It then stores each INVITED_PIDS entry in Global.m_dicInvitedPIds keyed by PID
 * and finishes with StartSuccessFunc.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PacketInvite : PacketBase 
{
	public PacketInvite() : base() {}
	
	public override void sendPacket(params object[] _arglist)
	{
		Debug.Log("PacketInvite::sendPacket");
		
		if (_arglist.Length <= 0)
			return;
		
		if (_arglist[0] == null)
			return;
			
		m_dicSendValues.Clear();
		
		string eRequsetT = Def.NONE_STRING;
		
		eRequsetT = _arglist[0].ToString();

		if(eRequsetT == null || eRequsetT.Length <= 0 )
			return;

		m_strPacketURL = Settings.GAME_SERVER_URL + eRequsetT;
		
		switch (eRequsetT) {
			case "v1/invite/ids" :
			{
				// The second argument is an object array whose first element should be a
				// List<string>; any other type leaves INVITE_PID_LIST out, but the request is
				// still sent.
				object[] argList  = (object[])_arglist[1];
				List<string> list = argList[0] as List<string>;
				if (list != null)
				{
					m_dicSendValues.Add(Protocol.INVITE_PID_LIST, list);
					Debug.Log("invite pid count = " + list.Count.ToString());
				}
				int inviteTarget = 0;			// 초대받은 PID
					 inviteTarget = 1;			// 초대한 PID
				// The second assignment wins, so INVITE_TARGET is always sent as 1.
				m_dicSendValues.Add(Protocol.INVITE_TARGET, inviteTarget);
				
				break;
			}
		}
		
		base.sendPacket();
	}

	public override void recvPacket(params object[] _arglist)
	{
		Debug.Log("PacketInvite::recvPacket");
		base.recvPacket(_arglist);
	}

	protected override IEnumerator Process()	
	{
		//응답 스트링을 Json문자열로 만든다.
		string strResult = m_strResponseString;
		
		//최종 기본 데이터를 담을 임시 변수들.
		string key		= "";
		string value	= "";
		int nResult 	= 0;
		int nErrCode 	= 0;

		if(strResult != null && strResult.Length> 0)
		{
			m_dicObjects = Json.Deserialize(strResult) as Dictionary<string, object>;
			
			//리스폰이 이상하면 실패처리 한다.
			if( m_dicObjects == null ) {
				yield return StartCoroutine(StartFailFunc());
				m_strPacketURL = "";
				yield break;
			}
			
			//프로토콜에 맞는 Build 함수를 호출한다.
			foreach(KeyValuePair<string, object> p in m_dicObjects) 
			{
				key = "";
				value = "";
				
				//Key 나 Value 가 Null 일때.
				if(p.Key == null || p.Value == null)
					continue;
				
				key = p.Key.ToString();
				value = p.Value.ToString();	
				
				if(key == null || key.Length <= 0 || value == null || value.Length <= 0)
					continue;
				
				switch( key )
				{
					// RESULT_CODE and ERROR both treat zero as success; any nonzero value goes to
					// PacketFailCode and ends processing without the success routine.
					case Protocol.RESULT_CODE:
					{
						nResult = int.Parse(value);
						if (nResult != 0) {
							PacketFailCode(nResult);
							m_strPacketURL = "";
							yield break;
						}
						break;
					}
					case Protocol.ERROR:
					{
						nErrCode = int.Parse(value);

						if (nErrCode != 0) {
							PacketFailCode(nErrCode);
							m_strPacketURL = "";
							yield break;
						}
						break;
					}
					case Protocol.ERROR_MESSAGE:
					{
						// A message matching the localized API_Text16 text passes; any other
						// message opens a one-button popup and stops processing.
						if(value != StringMgr.Instance.GetText("API_Text16"))
						{
							UIPopup_Default popup;
							popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, value);
							m_strPacketURL = "";
							yield break;
						}
						break;
					}
				}
				
				object tempValue = p.Value;
				switch (m_strPacketName) {
					case "v1/invite/ids" : 
						switch (key) {
							case Protocol.INVITED_PIDS :
								List<InvitedPid> invitedPids = PacketStructures.getObjectListType<InvitedPid>(ref tempValue);

								for (int x = 0; x < invitedPids.Count; ++x) {
									InvitedPid invitedPid = invitedPids[x];
									// Assigning through the indexer instead of Add means an entry
									// with a PID already in the dictionary replaces the older one,
									// and duplicate PIDs in the list do not throw.
									Global.m_dicInvitedPIds[invitedPid.PID] = invitedPid;
								}

								break;
						}
						break;
				} // end switch 
			}

			// The success routine runs only after every key has been read.
			yield return StartCoroutine(StartSuccessFunc());
		}
		else
		{
			yield return StartCoroutine(StartFailFunc());
		}
		
		// The URL is cleared once the reply has been handled, on both the success and the failure
		// path.
		m_strPacketURL = "";
	}

} // end class PacketInvite : PacketBase
