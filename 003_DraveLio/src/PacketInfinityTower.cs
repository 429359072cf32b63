/*
 * Builds infinity tower requests for the game server and applies the server's replies. sendPacket
 * takes the request path as its first argument and appends it to Settings.GAME_SERVER_URL. For
 * stage_reset and clear_reward it also puts a stage number into m_dicSendValues before handing off
 * to base.sendPacket. Process runs as a coroutine over m_strResponseString: it parses the JSON,
 * stops on a nonzero error code or an error message, and otherwise stores tower info or reads
 * clear_reward reward fields. After a clear reward it updates achievement guides, advances the
 * stage and passes the reward to StartSuccessFunc.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PacketInfinityTower : PacketBase 
{
//[ Constructors..]-------------------------------------------------------------------------------------
	public PacketInfinityTower() : base() {}
	
	public override void sendPacket(params object[] _arglist)
	{
		// Nothing is sent without a non-null request type, and m_dicSendValues is cleared only
		// after these checks, so a rejected call leaves the previous values in place.
		if (_arglist.Length <= 0)
			return;
		
		if (_arglist[0] == null)
			return;
			
		m_dicSendValues.Clear();
		
		string strReqType = Def.NONE_STRING;
		string _name = Def.NONE_STRING;
		
		//요청 타입을 가져온다.
		strReqType = _arglist[0].ToString();
		if(strReqType == null || strReqType.Length <= 0 )
			return;

		// The request type doubles as the URL path, so "v1/infinitytower/info" is requested at
		// GAME_SERVER_URL followed by that path.
		m_strPacketURL = Settings.GAME_SERVER_URL + strReqType;
		
		switch (strReqType) {
			case "v1/infinitytower/info" :
				break;
			case "v1/infinitytower/stage_reset" :
			case "v1/infinitytower/clear_reward" :
				if (_arglist[1] == null)	
					return;

				// The second argument must be an object array whose first element is the stage:
				// new object[]{ 5 } gives "5", which is parsed to 5 and sent under
				// INFINITY_TOWER_STAGE.
				object[] argList = (object[])_arglist[1];
				_name = argList[0].ToString();
				if(_name != null && _name.Length > 0) {
					m_dicSendValues.Add(Protocol.INFINITY_TOWER_STAGE, int.Parse(_name));
				}
				break;
		}
		
		// The base send runs only after m_strPacketURL and m_dicSendValues are filled for this
		// request.
		base.sendPacket();
	}

	public override void recvPacket(params object[] _arglist)
	{
		base.recvPacket(_arglist);
	}

	protected override IEnumerator Process()	
	{
		//응답 스트링을 Json문자열로 만든다.
		string strResult = m_strResponseString;
		Debug.ColorLog(strResult, LogColor.sendPacket);
		
		//최종 기본 데이터를 담을 임시 변수들.
		string key = Def.NONE_STRING;
		string value = Def.NONE_STRING;
		int errCode = -1;

		if(strResult != null && strResult.Length> 0)
		{
			m_dicObjects = Json.Deserialize(strResult) as Dictionary<string, object>;
			
			//리스폰이 이상하면 실패처리 한다.
			if( m_dicObjects == null ) {
				yield return StartCoroutine(StartFailFunc());
				m_strPacketURL = string.Empty;
				yield break;
			}

			// These defaults (UNKNOWN, -1) reach StartSuccessFunc if the clear_reward reply lacks
			// the matching keys.
			COMMONTYPE.eREWARDTYPE missionItemIndex = COMMONTYPE.eREWARDTYPE.UNKNOWN;
			int	missionItemCount = -1;
			int difficulty = -1;

			//프로토콜에 맞는 Build 함수를 호출한다.
			foreach(KeyValuePair<string, object> pair in m_dicObjects)
			{
				key = Def.NONE_STRING;
				value = Def.NONE_STRING;

				//Key 나 Value 가 Null 일때.
				if(pair.Key == null || pair.Value == null)
					continue;
				
				key = pair.Key.ToString();
				value = pair.Value.ToString();	
				
				if(key == null || key.Length <= 0 || value == null || value.Length <= 0)
					continue;
				
				// Error keys are checked in the same pass as data keys, so data pairs that come
				// before an error in the dictionary's order are already applied when the error
				// stops processing.
				switch (key) {
					case Protocol.ERROR :
						// api 처리 실패
						errCode = int.Parse(value);
						if (errCode != 0) {	// 아무것도 아닌거면 통과
 							PacketFailCode(errCode);
							m_strPacketURL = string.Empty;
							yield break;
						}
						break;
					case Protocol.ERROR_MESSAGE :
						// A message equal to the localized API_Text16 text is ignored; any other
						// message opens a one-button popup and ends without calling the success or
						// fail routine.
						if (value != StringMgr.Instance.GetText("API_Text16")) {
							UIPopup_Default popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, value);
							m_strPacketURL = string.Empty;
							yield break;
						}
						break;
				}
				
				object tempValue = pair.Value;
				// This switch branches on m_strPacketName, matched against the same request
				// strings that sendPacket uses.
				switch (m_strPacketName) {
					case "v1/infinitytower/info" :
						if (key == Protocol.DATA) {
							// The DATA value is converted to an InfinityData list and handed to
							// InfinityTowerManager, and the list is cleared after that call.
							List<InfinityData> _data = PacketStructures.getObjectListType<InfinityData>(ref tempValue);
							ManagerBase<InfinityTowerManager>.getInstance().SetInfinityTowerInfo(_data);
							_data.Clear();
						}
						break;
					case "v1/infinitytower/clear_reward" :
						switch (key) {
							case Protocol.INFINITY_TOWER_MISSION_ITEM_INDEX : 
								missionItemIndex = (COMMONTYPE.eREWARDTYPE)(int.Parse(value));
								break;
							case Protocol.INFINITY_TOWER_MISSION_ITEM_COUNT :
								missionItemCount = int.Parse(value);
								break;
							case Protocol.INFINITY_TOWER_DIFFICULTY :
								difficulty = int.Parse(value);
								break;
							case Protocol.ITEM :
								// Reward items go to both the inventory and the collection book,
								// but only when the list is non-empty.
								List<Item> items = PacketStructures.getObjectListType<Item>(ref tempValue);
								if(items != null && items.Count > 0)
								{
									// InvenItemManager에 추가
									InvenItemManager.getInstance().setItemList_FromServer(ref items, false);

									// 도감 리스트에 추가
									CollectionBookManager.getInstance().AddBookList(items);
								}
								items.Clear();
								break;
						}
						break;
				}
			}

			switch (m_strPacketName) {
				case "v1/infinitytower/clear_reward" :
					// 클리어 업적
					List<AchievementGuideInfo> clear_list = ManagerBase<AchievementGuideManager>.getInstance().GetClearInfinityTower();
					for(int i = 0; i < clear_list.Count; i++) {
						ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(clear_list[i].CONTENTS_TYPE, clear_list[i].CONDITION_TYPE, clear_list[i].ACTION_TYPE, ManagerBase<InfinityTowerManager>.getInstance().m_cInfinityData.stage);
					}
					ManagerBase<InfinityTowerManager>.getInstance().m_cInfinityData.stage++;
					// clear_reward returns here with its own success call; every other packet name
					// falls through to the plain StartSuccessFunc.
					yield return StartCoroutine(StartSuccessFunc(missionItemIndex, missionItemCount, difficulty));
					m_strPacketURL = string.Empty;
					yield break;
			}
			yield return StartCoroutine(StartSuccessFunc());
		}
		else
		{
			// A null or empty response counts as a failure.
			yield return StartCoroutine(StartFailFunc());
		}
		
		m_strPacketURL = string.Empty;
	}
} // end class PacketInfinityTower : PacketBase
