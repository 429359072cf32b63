/*
 * Builds and handles the character requests sent to the game server: hero info, another player's
 * hero info, attribute changes, and opening, filling and clearing jewel slots. sendPacket takes
 * the request name as its first argument and an object array of values as its second. It fills
 * m_dicSendValues through the matching builder overload, then calls base.sendPacket(). When a
 * reply arrives, Process parses it as JSON into m_dicObjects and lets CheckResultCondition reject
 * error codes or messages. It then runs the parameterless handler picked by m_strPacketName, which
 * writes the result into the hero, item and account singletons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PacketCharacter : PacketBase
{
	public PacketCharacter()
	{
		
	}

	/// <summary>
	/// Expects _arglist[0] to be the request name and, for each known name, _arglist[1] to be an
	/// object[] of values. For example, sendPacket("Character.JewelSlotOpen", new object[]{ 1001, 3
	/// }) leaves m_dicSendValues holding Code 1001 and JewelSlotNumber 3. With no arguments, or
	/// with a null or empty name, nothing is sent.
	/// </summary>
	public override void sendPacket( params object[] _arglist )
	{
		if( _arglist.Length <= 0 )
		{
			return;
		}
		
		if( _arglist[0] == null )
		{
			return;
		}
		
		// 송신 파라미터 클리어
		m_dicSendValues.Clear();
		
		string strPacketName = "";
		strPacketName = _arglist[0].ToString();
		if( strPacketName == null || strPacketName.Length <= 0)
		{
			return;
		}
		
		// The request name is appended directly to Settings.GAME_SERVER_URL, so the same string
		// selects both the endpoint and the builder below.
		m_strPacketURL = Settings.GAME_SERVER_URL + strPacketName;
		
		// A false builder result cancels the send. A name not listed here falls through and is
		// still sent with the cleared, empty parameter set.
		switch (strPacketName)
		{
		case "Character.Info":
			if( ! PACKET_CHARACTER_INFO(_arglist) )
			{
				return;
			}
			break;
		case "Character.OtherInfo":
			if( ! PACKET_CHARACTER_OTHER_INFO(_arglist) )
			{
				return;
			}
			break;
		case "Character.SetAttribute":
			if( ! PACKET_CHARACTER_SETATTRIBUTE(_arglist) )
			{
				return;
			}
			break;
		case "Character.JewelSlotOpen":
			if( ! PACKET_CHARACTER_JEWELSLOTOPEN(_arglist) )
			{
				return;
			}
			break;
		case "Character.JewelAdd":
			if( ! PACKET_CHARACTER_JEWELADD(_arglist) )
			{
				return;
			}
			break;
		case "Character.JewelClear":
			if( ! PACKET_CHARACTER_JEWELCLEAR(_arglist) )
			{
				return;
			}
			break;
		}
		
		base.sendPacket();
	}
	
	public override void recvPacket ( params object[] _arglist )
	{
		base.recvPacket( _arglist );
	}
	
	/// <summary>
	/// Runs with the reply text already in m_strResponseString. A null or empty reply starts the
	/// fail callback. A reply rejected by CheckResultCondition starts neither callback here,
	/// because that method has already reported the error. m_strPacketURL ends up cleared on every
	/// path out.
	/// </summary>
	protected override IEnumerator Process()
	{
		string strResult = m_strResponseString;
		
		// 수신 데이터 처리
		Debug.ColorLog( strResult, "GRAY" );
		if( strResult != null && strResult.Length > 0)
		{
			// 수신
			m_dicObjects = Json.Deserialize( strResult ) as Dictionary<string, System.Object>;
			
			// 결과값 체크
			if( m_dicObjects == null )
			{
				// A reply that is not a JSON object starts the fail callback.
				StartCoroutine( StartFailFunc() );
				m_strPacketURL = string.Empty;
				yield break;
			}
			
			if( ! CheckResultCondition() )
			{
				yield break;
			}

			// 데이터 처리
			switch( m_strPacketName )
			{
			// The handlers' bool results are not checked, so the success callback below starts
			// even when a handler returns false on a missing key or an unknown hero.
			case "Character.Info":
				PACKET_CHARACTER_INFO();
				break;
			case "Character.OtherInfo":
				PACKET_CHARACTER_OTHER_INFO();
				break;
			case "Character.SetAttribute":
				PACKET_CHARACTER_SETATTRIBUTE();
				break;
			case "Character.JewelSlotOpen":
				PACKET_CHARACTER_JEWELSLOTOPEN();
				break;
			case "Character.JewelAdd":
				PACKET_CHARACTER_JEWELADD();
				break;
			case "Character.JewelClear":
				PACKET_CHARACTER_JEWELCLEAR();
				break;
			}
			
			// 서버 성공 여부
			StartCoroutine( StartSuccessFunc() );
		}else{
			StartCoroutine( StartFailFunc() );
		}

		m_strPacketURL = string.Empty;
	}
	
	// 패킷 검증 함수
	bool CheckResultCondition()
	{
		// Order matters: a nonzero Code is reported through PacketFailCode and wins over any
		// Message. Only after that is a non-empty Message other than "OK" shown in a one-button
		// popup. For example, {"Code":0,"Message":"OK"} passes, {"Code":5} fails with code 5, and
		// a reply with neither key passes.
		object success = null;
		if( m_dicObjects.TryGetValue( "Code", out success ) )
		{
			if( success != null )
			{
				if( success.ToString().Length > 0 )
				{
					string strCode = success.ToString();
					// The Code value must format as integer text, since int.Parse throws on
					// anything else.
					int nCode = int.Parse(strCode);
					if( nCode != 0 )
					{
						PacketFailCode(nCode, eUI_InstanceType.EUI_NONE);

						m_strPacketURL = string.Empty;
						return false;
					}
				}
			}
		}

		// 실패했다면 실패팝업 메시지 출력
		if( m_dicObjects.TryGetValue( "Message", out success ) )
		{
			if (success != null)
			{
				if( success.ToString().Length > 0 )
				{
					string strErrorMsg = success.ToString();
					if( strErrorMsg != "OK" )
					{
						UIPopup_Default pb = UI_Manager.Instance.GetOpenDefaultPopup(
							UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,
							strErrorMsg,
							false,
							string.Empty,
							true,
							true,
							false,
							"PACKET_ERROR_1",
							true);

						m_strPacketURL = string.Empty;
						return false;
					}
				}
			}
		}

		return true;
	}
	
	/// <summary>
	/// Each builder reads its values from the object[] in _arglist[1]. Here argList[0] is the hero
	/// code, added as an int Code only when its text is non-empty.
	/// </summary>
	bool PACKET_CHARACTER_INFO(params object[] _arglist)
	{
		if(_arglist[1] == null)
		{
			return false;
		}
		
		object[] argList = (object[])_arglist[1];
		
		string txtStr = argList[0].ToString();
		if( txtStr != null )
		{
			if (txtStr.Length > 0 )
			{
				m_dicSendValues.Add( "Code", int.Parse( txtStr ) );
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Reads Code, Level and Exp inside one try, so a missing key or a non-integer value returns
	/// false before anything changes. A hero code not held in InvenHeroManager is ignored, and the
	/// method still returns true.
	/// </summary>
	bool PACKET_CHARACTER_INFO()
	{
		int code = 0;
		int level = 0;
		int exp = 0;
		
		try 
		{
			code = int.Parse(m_dicObjects["Code"].ToString());
			level = int.Parse(m_dicObjects["Level"].ToString());
			exp = int.Parse(m_dicObjects["Exp"].ToString());
		} 
		catch (System.Exception) 
		{
			return false;
		}

		InvenHeroManager _list = InvenHeroManager.getInstance();
		InvenHeroInfo _info = _list.getValueWithKey( code );
		if( _info != null )
		{
			// 레벨 갱신
			_info.level = level;
			_info.exp = exp;
			// The updated entry is written back under the same hero code.
			_list.setValue( _info.code, _info );
		}

		return true;
	}
	
	/// <summary>
	/// Same request shape as Character.Info: only the hero code is sent.
	/// </summary>
	bool PACKET_CHARACTER_OTHER_INFO(params object[] _arglist)
	{
		if(_arglist[1] == null)
		{
			return false;
		}
		
		object[] argList = (object[])_arglist[1];
		
		string txtStr = argList[0].ToString();
		if( txtStr != null )
		{
			if (txtStr.Length > 0 )
			{
				m_dicSendValues.Add( "Code", int.Parse( txtStr ) );
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Unlike Character.Info, the local hero entry stays unchanged. The level and exp from the
	/// reply go onto the Clone() result, which is stored in OtherHeroManager under the hero code.
	/// The clone is taken from the local hero with that code, so nothing is stored for a code
	/// InvenHeroManager does not hold.
	/// </summary>
	bool PACKET_CHARACTER_OTHER_INFO()
	{
		int code = 0;
		int level = 0;
		int exp = 0;
		
		try 
		{
			code = int.Parse(m_dicObjects["Code"].ToString());
			level = int.Parse(m_dicObjects["Level"].ToString());
			exp = int.Parse(m_dicObjects["Exp"].ToString());
		} 
		catch (System.Exception) 
		{
			return false;
		}

		InvenHeroManager _list = InvenHeroManager.getInstance ();
		InvenHeroInfo _info = _list.getValueWithKey( code );
		if( _info != null )
		{
			// 레벨 갱신
			InvenHeroInfo _otherInfo = _info.Clone();
			_otherInfo.level = level;
			_otherInfo.exp = exp;
			OtherHeroManager.getInstance().setValue( _otherInfo.code, _otherInfo );
		}
		
		return true;
	}

	// 캐릭터 능력치 설정
	bool PACKET_CHARACTER_SETATTRIBUTE(params object[] _arglist)
	{
		if(_arglist[1] == null)
		{
			return false;
		}
		
		// argList holds the hero code, then the before and after attribute values. Both attribute
		// values are sent as their ToString() text.
		object[] argList = (object[])_arglist[1];
		
		string txtStr = argList[0].ToString();
		if( txtStr != null )
		{
			if (txtStr.Length > 0 )
			{
				m_dicSendValues.Add( "Code", int.Parse( txtStr ) );
			}
		}
		
		txtStr = argList[1].ToString();
		if( txtStr==null )
		{
			txtStr = "";
		}
		m_dicSendValues.Add( "BeforeAttribute", txtStr );

		txtStr = argList[2].ToString();
		if( txtStr==null )
		{
			txtStr = "";
		}
		m_dicSendValues.Add( "AfterAttribute", txtStr );
		
		return true;
	}
	
	bool PACKET_CHARACTER_SETATTRIBUTE()
	{
		// Treats every non-null top-level value of the reply as an Account. Each one is converted
		// by PacketStructures.getObjectType and stored into UserInfo with a UI refresh. Its
		// actionRemainSec is copied into GlobalVariables.g_nActionPointSec, so the last converted
		// entry decides the final values.
		foreach( KeyValuePair<string, object> item in m_dicObjects )
		{
			object tempInfo = item.Value;
			if( tempInfo == null )
			{
				continue;
			}
			
			Account account = PacketStructures.getObjectType<Account>( ref tempInfo );
			UserInfo _userInfo = UserInfo.getInstance();
			if( _userInfo != null )
			{
				_userInfo.setAccountInfo(account);
				_userInfo.RefreshUI ();
			}
			GlobalVariables.g_nActionPointSec = account.actionRemainSec;
		}
		
		return true;
	}

	// 보석 슬롯 활성화
	bool PACKET_CHARACTER_JEWELSLOTOPEN(params object[] _arglist)
	{
		if(_arglist[1] == null)
		{
			return false;
		}
		
		// argList holds the hero code and the slot number. The slot number is parsed and sent as
		// an int under JewelSlotNumber.
		object[] argList = (object[])_arglist[1];
		
		string txtStr = argList[0].ToString();
		if( txtStr != null )
		{
			if (txtStr.Length > 0 )
			{
				m_dicSendValues.Add( "Code", int.Parse( txtStr ) );
			}
		}
		
		txtStr = argList[1].ToString();
		if( txtStr==null )
		{
			txtStr = "";
		}
		m_dicSendValues.Add( "JewelSlotNumber", int.Parse( txtStr ) );
		
		return true;
	}
	
	/// <summary>
	/// Reads Cash, Code and JewelInfo together, so a missing key leaves everything untouched. The
	/// hero's slot state is replaced from the JewelInfo string. The account's cash is overwritten
	/// with the reply's Cash value rather than adjusted, and only the cash part of the top bar is
	/// refreshed.
	/// </summary>
	bool PACKET_CHARACTER_JEWELSLOTOPEN()
	{
		int cash = 0;
		int code = 0;
		string jewelInfo;
		
		try 
		{
			cash = int.Parse(m_dicObjects["Cash"].ToString());
			code = int.Parse(m_dicObjects["Code"].ToString());
			jewelInfo = m_dicObjects["JewelInfo"].ToString();
		} 
		catch (System.Exception) 
		{
			return false;
		}
		
		InvenHeroManager _list = InvenHeroManager.getInstance();
		InvenHeroInfo _info = _list.getValueWithKey( code );
		// A hero missing from InvenHeroManager logs an error and returns false before any slot or
		// cash data changes.
		if( _info == null )
		{
			Debug.LogError("_info Null");
			return false;
		}
		// 보석 슬롯정보 변경.
		_info.SetJewelInfo( jewelInfo );
		
		// 캐쉬 갱신.
		UserInfo.getInstance().m_cAccountInfo.cash = cash;
		
		UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_CASH);
		
		return true;
	}
	
	
	
	// 보석 슬롯에 장착
	bool PACKET_CHARACTER_JEWELADD(params object[] _arglist)
	{
		if(_arglist[1] == null)
		{
			return false;
		}
		
		// argList holds the hero code, the jewel item code, sent as a long JewelCode, and the
		// target slot, sent as an int SlotNumber. For example, new object[]{ 1001, 5000000000L, 2
		// } sends all three values.
		object[] argList = (object[])_arglist[1];
		
		string txtStr = argList[0].ToString();
		if( txtStr != null )
		{
			if (txtStr.Length > 0 )
			{
				m_dicSendValues.Add( "Code", int.Parse( txtStr ) );
			}
		}
		
		txtStr = argList[1].ToString();
		if( txtStr==null )
		{
			txtStr = "";
		}
		m_dicSendValues.Add( "JewelCode", long.Parse( txtStr ) );
		
		txtStr = argList[2].ToString();
		if( txtStr==null )
		{
			txtStr = "";
		}
		m_dicSendValues.Add( "SlotNumber", int.Parse( txtStr ) );
		
		return true;
	}
	
	/// <summary>
	/// JewelCount is treated as the jewel's remaining stack size in the item inventory after the
	/// equip. Each successful equip also reports a count of 1 to the achievement guide.
	/// </summary>
	bool PACKET_CHARACTER_JEWELADD()
	{
		int code = 0;
		string jewelInfo;
		long jewelCode = 0;
		int jewelCount = 0;

		
		try 
		{
			code = int.Parse(m_dicObjects["Code"].ToString());
			jewelInfo = m_dicObjects["JewelInfo"].ToString();
			jewelCode = long.Parse(m_dicObjects["JewelCode"].ToString());
			jewelCount = int.Parse(m_dicObjects["JewelCount"].ToString());
		} 
		catch (System.Exception) 
		{
			return false;
		}
		
		InvenHeroManager _list = InvenHeroManager.getInstance();
		InvenHeroInfo _info = _list.getValueWithKey( code );
		_info = _list.getValueWithKey( code );
		if( _info == null )
		{
			Debug.LogError("_info Null");
			return false;
		}
		// 보석 슬롯정보 변경.
		_info.SetJewelInfo( jewelInfo );
		InvenItemManager _itemList = InvenItemManager.getInstance();
		// A count of zero or less removes the item keyed by jewelCode; otherwise the stack count
		// is set, so JewelCount 3 gives a count of 3. The short cast wraps values above 32767, so
		// 40000 would become -25536.
		if( jewelCount <= 0 )
		{
			_itemList.removeValue(jewelCode);
		}
		else
		{
			InvenItemInfo _info2 = _itemList.getValueWithKey(jewelCode);
			if( _info2 != null )
			{
				_info2.cItem.count = (short)jewelCount;
			}
		}
		
		// 업적 가이드 체크( 보석 장착 갯수 )
		AchievementGuideManager.getInstance().UpdateNormalGuide (AchievementGuideInfo.eContentsType.NONE,
		                                                         AchievementGuideInfo.eConditionType.ALL_JEWEL,
		                                                         AchievementGuideInfo.eActionType.EQUIP_COUNT,
		                                                         1, AchievementGuideInfo.eGradeType.NONE, null);
		
		return true;
	}

	// 보석 슬롯 해제
	bool PACKET_CHARACTER_JEWELCLEAR(params object[] _arglist)
	{
		if(_arglist[1] == null)
		{
			return false;
		}
		
		// argList holds the hero code and the slot to clear, sent as an int SlotNumber.
		object[] argList = (object[])_arglist[1];
		
		string txtStr = argList[0].ToString();
		if( txtStr != null )
		{
			if (txtStr.Length > 0 )
			{
				m_dicSendValues.Add( "Code", int.Parse( txtStr ) );
			}
		}
		
		txtStr = argList[1].ToString();
		if( txtStr==null )
		{
			txtStr = "";
		}
		m_dicSendValues.Add( "SlotNumber", int.Parse( txtStr ) );
		
		return true;
	}
	
	/// <summary>
	/// Code, JewelInfo and the reply's Item object are read in one try. The Item is converted with
	/// PacketStructures.getObjectType, and a missing key returns false. After the hero's slots are
	/// replaced from JewelInfo, the item is wrapped in a new InvenItemInfo and stacked into
	/// InvenItemManager.
	/// </summary>
	bool PACKET_CHARACTER_JEWELCLEAR()
	{
		int code = 0;
		string jewelInfo;
		Item item = new Item();
		
		try 
		{
			code = int.Parse(m_dicObjects["Code"].ToString());
			jewelInfo = m_dicObjects["JewelInfo"].ToString();
			
			object tempInfo = m_dicObjects["Item"];
			item = PacketStructures.getObjectType<Item>( ref tempInfo );
		} 
		catch (System.Exception) 
		{
			return false;
		}
		
		InvenHeroManager _list = InvenHeroManager.getInstance ();
		InvenHeroInfo _info = _list.getValueWithKey( code );
		_info = _list.getValueWithKey( code );
		if( _info == null )
		{
			Debug.LogError("_info Null Fail");
			return false;
		}
		// 보석 슬롯정보 변경.
		_info.SetJewelInfo( jewelInfo );
		
		// 아이템 넣기
		if( item == null )
		{
			// SetJewelInfo has already run at this point. A null item therefore returns false with
			// the hero's slots updated and no item added.
			Debug.LogError( "_packet_4165 item Null");
			return false;
		}
		
		InvenItemInfo _itemInfo = new InvenItemInfo();
		_itemInfo.cItem = item;
		
		InvenItemManager itemList = InvenItemManager.getInstance();
		itemList.InsertInvenStackItem(ref _itemInfo);
		
		return true;
	}

	bool PACKET_CHARACTER_LIST()
	{
		return true;
	}

	bool PACKET_CHARACTER_RESETATTRIBUTE(params object[] _arglist)
	{
		return true;
	}
}
