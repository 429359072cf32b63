/*
 * Runs one stage slot on the sea world map. SetOrdealSeaStageInfo stores the stage record and sets
 * StageState, whose setter toggles the arrow and complete mark; it then picks the slot sprite
 * through SetStageImg, attaches the special effect and gathers the guild members who are on this
 * stage. Last, it sets up the first-clear reward badge from achievement data. ShowSailLine draws
 * up to two route lines toward the following stages. OnClick acts on the state: the current stage
 * opens team setup and the next stage sails the ship. The world UI is looked up through UI_Manager
 * each time it is needed.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIOrdealSeaStageSlot : MonoBehaviour {
	
	/// <summary>
	/// Played on clicks that go on to team setup or to sailing.
	/// </summary>
	const string				CLICK_SOUND_NAME				= "UI_Click";

	[HideInInspector]
	public OrdealStageInfo		m_cOrdealStageInfo				= null;
	public Transform			m_trShipAnchorPoint				= null;
	public UISprite				m_sprArrow						= null;
	public UISprite				m_sprCompleteMark				= null;
	public UISprite				m_sprSlotImg					= null;
	public UISprite				m_sprElementImg					= null;
	public UILabel				m_lblStageIdx					= null;

	/// <summary>
	/// Loaded only for SpecialReward stages; the ArrivedStage branch of SetStageImg destroys it.
	/// </summary>
	GameObject					m_gObjEffect					= null;

	public GameObject			m_gObjGuildMembersInfoRoot		= null;

	/// <summary>
	/// Created on the first guild member found on this stage, from the map's template object, so it
	/// stays null when no member matches.
	/// </summary>
	UIContentsGuildMemberInfo	m_cOrdealSeaGuildMemberInfo = null;

	public TweenRotation		m_twRotation					= null;
	public TweenScale			m_twScale						= null;

	public UISprite				m_sprSailLine_1					= null;
	public UISprite				m_sprSailLine_2					= null;


	//최초조건 클리어 관련
	public GameObject			m_gObjFirstClearRewardInfo		= null;
	public UISprite				m_sprFirstClearRewardImg		= null;
	/// <summary>
	/// Empty from Awake until SetFirstClearInfo finds a key list; RefreshFirstClearState does
	/// nothing while it is empty.
	/// </summary>
	string						m_strFirstClearAchieveKey		= null;



	//오디세이해역의 상태 타입
	public enum eOrdealSeaStageState
	{
		EOSSS_COMPLETE = 0,		//다 클리어함.
		EOSSS_CURRENT,			//클리어는 안함. 지금 도착해있는 상태.
		EOSSS_NEXT,				//다음스테이지.
		EOSSS_OTHER				//다음스테이지도 아니고 그 다음 스테이지도 아님.
	}

	/// <summary>
	/// OTHER is the default, so a slot that is never set up shows neither arrow nor mark.
	/// </summary>
	eOrdealSeaStageState m_eOrdealSeaStageState	= eOrdealSeaStageState.EOSSS_OTHER;
	public eOrdealSeaStageState StageState
	{
		get
		{
			return m_eOrdealSeaStageState;
		}

		set
		{
			// Both markers are hidden first and each case turns back on what it needs; OTHER
			// leaves both hidden and keeps the current slot image.
			m_eOrdealSeaStageState									= value;

			m_sprArrow.gameObject.SetActive(false);
			m_sprCompleteMark.gameObject.SetActive(false);
			TweenPosition tweenPosition								= null;

			switch(m_eOrdealSeaStageState)
			{
				case eOrdealSeaStageState.EOSSS_CURRENT:
				{
					// The arrow shows only once the server status is CLEAR, meaning the ship may
					// sail on.
					m_sprArrow.gameObject.SetActive(UserInfo.getInstance().m_cCurrentOrdealStage.status == OrdealStage.eOrdealStageStatus.CLEAR ? true : false);
					if(m_sprArrow.gameObject.activeSelf == true)
					{
						tweenPosition									= m_sprArrow.GetComponent<TweenPosition>();
						if(tweenPosition != null)
						{
							// The current slot bobs higher (105 to 130) than a next slot (55 to
							// 80).
							tweenPosition.from							= new Vector3(0f, 105f, 0f);
							tweenPosition.to							= new Vector3(0f, 130f, 0f);
						}
					}
					m_sprCompleteMark.gameObject.SetActive(UserInfo.getInstance().m_cCurrentOrdealStage.status == OrdealStage.eOrdealStageStatus.CLEAR ? true : false);

					//현재 도착한 스테이지는 언제나 도착한 흔적 이미지임
					SetStageImg(eOrdealStageType.ArrivedStage);

				}
				break;

				case eOrdealSeaStageState.EOSSS_NEXT:
				{
					m_sprArrow.gameObject.SetActive(UserInfo.getInstance().m_cCurrentOrdealStage.status == OrdealStage.eOrdealStageStatus.CLEAR ? true : false);
					// The tween range is set even when the arrow stays hidden.
					tweenPosition = m_sprArrow.GetComponent<TweenPosition>();
					if(tweenPosition != null)
					{
						tweenPosition.from							= new Vector3(0f, 55f, 0f);
						tweenPosition.to							= new Vector3(0f, 80f, 0f);
					}
				}
				break;

				case eOrdealSeaStageState.EOSSS_COMPLETE:
				{
					// A completed slot always shows the mark, whatever the server status.
					m_sprCompleteMark.gameObject.SetActive(true);

					//이미 클리어한 스테이지는 언제나 도착한 흔적 이미지임
					SetStageImg(eOrdealStageType.ArrivedStage);

				}
				break;
			}
		}
	}
	

	/// <summary>
	/// Turns off both tweens and both sail lines so that SetStageImg and ShowSailLine enable only
	/// what they need; ShowSailLine treats disabled lines as lines not yet drawn.
	/// </summary>
	void Awake()
	{
		//스테이지 별 이미지 표시
		m_twScale.enabled											= false;
		m_twRotation.enabled										= false;

		//출항 라인 비활성화
		m_sprSailLine_1.enabled										= false;
		m_sprSailLine_2.enabled										= false;

		//최초조건 클리어 관련 초기화
		m_strFirstClearAchieveKey									= "";
	}

	/// <summary>
	/// _bIsNextStage wins over the UID test. With _nCurrentStageIdx 5: UID 5 becomes CURRENT, UID 3
	/// becomes COMPLETE, and UID 7 becomes OTHER unless it is flagged as next.
	/// </summary>
	public void SetOrdealSeaStageInfo(OrdealStageInfo _cOrdealStageInfo, int _nCurrentStageIdx, bool _bIsNextStage)
	{
		m_cOrdealStageInfo											= _cOrdealStageInfo;

		if(_bIsNextStage == true)
		{
			StageState												= eOrdealSeaStageState.EOSSS_NEXT;
		}
		else
		{
			if(_cOrdealStageInfo.m_nUID	== _nCurrentStageIdx)
			{
				StageState												= eOrdealSeaStageState.EOSSS_CURRENT;
			}
			else if(_cOrdealStageInfo.m_nUID < _nCurrentStageIdx)
			{
				StageState												= eOrdealSeaStageState.EOSSS_COMPLETE;
			}
			else
			{
				StageState												= eOrdealSeaStageState.EOSSS_OTHER;
			}
		}
		
		//현재 서버 진행 단계가 클리어 단계일 경우는 해당 단계에 도착한 상태(배를 몰고 있는 상태)이므로
		//이미 클리어한 곳이지만 모든 스테이지 타입은 도착한 스테이지 타입으로 설정
		if(_cOrdealStageInfo.m_nUID <= UserInfo.getInstance().m_cCurrentOrdealStage.stage)
		{
			SetStageImg(eOrdealStageType.ArrivedStage);
		}
		else
		{
			//스테이지의 타입에 따른 이미지 교체
			SetStageImg(_cOrdealStageInfo.m_eStageType);
		}

		//스페셜에 대한 이펙트 부착
		if(_cOrdealStageInfo.m_eStageType == eOrdealStageType.SpecialReward)
		{
			// The effect becomes a child of this slot, and it and its children are moved to the
			// NGUI layer.
			m_gObjEffect					= Common.Util.LoadGameObject(
																			AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS
																		,	gameObject
																		,	"OrdealSeaDummySpecialAnchor"
																		,	"OrdealSeaSpecialArrival"
																		, true);
			Common.Util.setLayerRecursively(m_gObjEffect, LayerMask.NameToLayer("NGUI"), true);
		}

		//속성 이미지 및 스테이지 번호 대입
		m_sprElementImg.spriteName									= UI_Manager.Instance.GetAttributeImageName(_cOrdealStageInfo.m_eElement);
		m_lblStageIdx.text											= _cOrdealStageInfo.m_nUID.ToString();
		
		//출격 길드 멤버들 찾기.
		UIOrdealSeaWorldUI uiOrdealSeaWorldUI = UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD);
		if(uiOrdealSeaWorldUI != null)
		{
			if(uiOrdealSeaWorldUI.m_cOrdealGuildMemberList != null)
			{
				if(uiOrdealSeaWorldUI.m_cOrdealGuildMemberList.Count > 0)
				{
					ContentsGuildMemberUIInfo ordealSeaGuildMemeberUIInfo	= null;
					List<ContentsGuildMemberUIInfo> ordealSeaGuildMeberInfoList	= null;

					for(int guildMemberIdx = 0; guildMemberIdx < uiOrdealSeaWorldUI.m_cOrdealGuildMemberList.Count; guildMemberIdx++)
					{
						// Only members whose ordealStage equals this slot's UID are kept.
						if(uiOrdealSeaWorldUI.m_cOrdealGuildMemberList[guildMemberIdx].ordealStage != m_cOrdealStageInfo.m_nUID)
							continue;

						if(m_cOrdealSeaGuildMemberInfo == null)
						{
							GameObject goOrdealSeaGuildMemberInfo = NGUITools.AddChild(m_gObjGuildMembersInfoRoot, uiOrdealSeaWorldUI.m_cOrdealSeaWorldMap.m_gObjOriGuildMembersInfo);
							m_cOrdealSeaGuildMemberInfo = goOrdealSeaGuildMemberInfo.GetComponent<UIContentsGuildMemberInfo>();
							m_cOrdealSeaGuildMemberInfo.m_eConfigurationType	= UIContentsGuildMemberInfo.eConfigurationType.CENTER;
							m_cOrdealSeaGuildMemberInfo.gameObject.SetActive(true);

						}

						ordealSeaGuildMemeberUIInfo						= new ContentsGuildMemberUIInfo();
						ordealSeaGuildMemeberUIInfo.SetInfo(uiOrdealSeaWorldUI.m_cOrdealGuildMemberList[guildMemberIdx]);

						if(ordealSeaGuildMeberInfoList == null) ordealSeaGuildMeberInfoList	= new List<ContentsGuildMemberUIInfo>();
						ordealSeaGuildMeberInfoList.Add(ordealSeaGuildMemeberUIInfo);
					}

					// SetMemberList runs only when at least one member matched.
					if(m_cOrdealSeaGuildMemberInfo != null && ordealSeaGuildMeberInfoList != null)
					{
						if(ordealSeaGuildMeberInfoList.Count > 0)
						{
							m_cOrdealSeaGuildMemberInfo.SetMemberList(ordealSeaGuildMeberInfoList);
						}
					}
				}
			}
		}

		// Runs last because it builds its key from m_cOrdealStageInfo.m_nUID.
		SetFirstClearInfo();
	}

	/// <summary>
	/// Builds this stage's clear key. If the ORDEAL_SEA key list lacks it, the badge object is
	/// destroyed; if the list is null, nothing changes and the key stays empty.
	/// </summary>
	void SetFirstClearInfo()
	{
		List<string> achieveKeyList			= ManagerBase<AchievementManager>.getInstance().getAchievementKeyList(eACHIEVEMENT_TYPE.ORDEAL_SEA);
		if(achieveKeyList != null)
		{
			m_strFirstClearAchieveKey= ManagerBase<AchievementManager>.getInstance().getAchievementKey(eACHIEVEMENT_TYPE.ORDEAL_SEA, eAchieveKeyType.ORDEALSEA_CLEAR, m_cOrdealStageInfo.m_nUID);
			if(achieveKeyList.Contains(m_strFirstClearAchieveKey) == true)
			{
				// The data goes on without a null check; SetFirstClearState reads it directly.
				AchievementData achieveData		= ManagerBase<AchievementManager>.getInstance().getCurAchievementData(m_strFirstClearAchieveKey);
				SetFirstClearState(achieveData);
			}
			else
			{
				Destroy(m_gObjFirstClearRewardInfo);
			}
		}
	}


	void SetFirstClearState(AchievementData _cAchievementData)
	{
		// A completed achievement removes the badge; otherwise the icon, tweens and scale are
		// refreshed.
		if(_cAchievementData.m_bIsCompleted == true)
		{
			Destroy(m_gObjFirstClearRewardInfo);
		}
		else
		{
			//보상이미지를 업데이트 합니다.
			if(_cAchievementData.m_eRewardType == COMMONTYPE.eREWARDTYPE.SUMMON_TICKET)
			{
				// Summon tickets all share one reward type, so the icon comes from the gacha entry
				// for the reward code; when no entry is found, the sprite is left as it was.
				GachaInfo gachaInfo								= ManagerBase<GachaInfoManager>.getInstance().GetGachaInfo_byUID(_cAchievementData.m_nRewardCode);
				if(gachaInfo != null)
				{
					//소환서의 경우는 보상타입이 SUMMON_TICKET으로 동일하지만 내부 코드가 다르기때문에 별도로 처리해줍니다.
					Common.Util.SetAtlasImg(ref m_sprFirstClearRewardImg, gachaInfo.m_strAtlasPath, gachaInfo.m_strIconName);
				}
			}
			else
			{
				m_sprFirstClearRewardImg.spriteName				= ManagerBase<AchievementManager>.getInstance().GetRewardIconName(_cAchievementData.m_eRewardType);
			}

			//공통 이미지 비율 처리.
			Common.Util.SetAtlasRatio(ref m_sprFirstClearRewardImg, 58f, 58f);
			m_gObjFirstClearRewardInfo.SetActive(true);
			// Every tween is reset to its start; tweens play forward only while the reward can be
			// claimed.
			UITweener[] tweenList = m_gObjFirstClearRewardInfo.GetComponentsInChildren<UITweener>();
			if(tweenList != null)
			{
				for(int tweenIdx = 0; tweenIdx < tweenList.Length; tweenIdx++)
				{
					tweenList[tweenIdx].ResetToBeginning();
				}
			}

			//보상이 수령 가능하고, 보상을 받은 상태가 아니라면
			if(_cAchievementData.m_bIsRewardEnable == true &&
				_cAchievementData.m_bIsCompleted == false)
			{
				//보상받기 연출
				if(tweenList != null)
				{
					for(int tweenIdx = 0; tweenIdx < tweenList.Length; tweenIdx++)
					{
						tweenList[tweenIdx].ResetToBeginning();
						tweenList[tweenIdx].Play(true);
					}
				}
			}
			else
			{
				// A reward that cannot be claimed yet stays still at 0.9 scale.
				m_gObjFirstClearRewardInfo.transform.localScale	= new Vector3(0.9f, 0.9f, 0.9f);
			}
		}
	}

	/// <summary>
	/// Re-reads the achievement for the saved key and redraws the badge; it does nothing without a
	/// key or data.
	/// </summary>
	public void RefreshFirstClearState()
	{
		if(m_strFirstClearAchieveKey == null ||
			m_strFirstClearAchieveKey.Length <= 0)
		{
			return;
		}

		AchievementData achieveData		= ManagerBase<AchievementManager>.getInstance().getCurAchievementData(m_strFirstClearAchieveKey);
		if(achieveData == null)
		{
			return;
		}

		SetFirstClearState(achieveData);
	}

	/// <summary>
	/// Draws only once, because a line that is already enabled means it was drawn.
	/// </summary>
	public void ShowSailLine()
	{
		if(m_sprSailLine_1.enabled == true ||
			m_sprSailLine_2.enabled == true)
			return;

		//도착한 스테이지 이후의 항구일 경우 출항선을 확인하지 않아도됨.
		if(m_cOrdealStageInfo.m_nUID >= UserInfo.getInstance().m_cCurrentOrdealStage.stage)
			return;

		//도착지가 모두 맞지 않을 시
		if(m_cOrdealStageInfo.m_nNextStage2 > 0)
		{
			if(m_cOrdealStageInfo.m_nNextStage1 > UserInfo.getInstance().m_cCurrentOrdealStage.stage &&
				m_cOrdealStageInfo.m_nNextStage2 > UserInfo.getInstance().m_cCurrentOrdealStage.stage)
				return;
		}
		else
		{
			if(m_cOrdealStageInfo.m_nNextStage1 > UserInfo.getInstance().m_cCurrentOrdealStage.stage)
				return;
		}

		UIOrdealSeaWorldUI uiOrdealSeaWorldUI = UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD);
		if(uiOrdealSeaWorldUI == null)
			return;


		//출항선 데이터셋 구성
		if(m_cOrdealStageInfo.m_nNextStage1 > 0)
		{
			// The vector runs from this stage to the next one; the line turns about z by its
			// angle, and its width is the vector length truncated to int.
			Vector3 moveDis										= uiOrdealSeaWorldUI.m_cOrdealSeaWorldMap.GetNextStageMoveDis(m_cOrdealStageInfo.m_nNextStage1, m_cOrdealStageInfo.m_nUID);
			float curAngle										= uiOrdealSeaWorldUI.m_cOrdealSeaWorldMap.GetAngle(moveDis);
			m_sprSailLine_1.transform.localRotation				= Quaternion.Euler(0f, 0f, curAngle);

			m_sprSailLine_1.width								= (int) Vector3.Distance(Vector3.zero, moveDis);
			m_sprSailLine_1.enabled								= true;
		}

		if(m_cOrdealStageInfo.m_nNextStage2 > 0)
		{
			// The second route is drawn as well, even if the ship took the first.
			Vector3 moveDis										= uiOrdealSeaWorldUI.m_cOrdealSeaWorldMap.GetNextStageMoveDis(m_cOrdealStageInfo.m_nNextStage2, m_cOrdealStageInfo.m_nUID);
			float curAngle										= uiOrdealSeaWorldUI.m_cOrdealSeaWorldMap.GetAngle(moveDis);
			m_sprSailLine_2.transform.localRotation				= Quaternion.Euler(0f, 0f, curAngle);

			m_sprSailLine_2.width								= (int) Vector3.Distance(Vector3.zero, moveDis);
			m_sprSailLine_2.enabled								= true;
		}

	}
	


	/// <summary>
	/// COMPLETE and OTHER clicks only log.
	/// </summary>
	void OnClick()
	{
		Debug.Log("oeStage state : " + StageState.ToString());

		switch(StageState)
		{
			case eOrdealSeaStageState.EOSSS_COMPLETE:
			{
				break;
			}

			case eOrdealSeaStageState.EOSSS_CURRENT:
			{
				//전투도중 오더창 왔다 갔다, 스테이지 도착완료 연출을 보든 보지 않든..
				//동일하게 서버에 클라상황이 넘어가기 때문에 문제 없다.
				if(UserInfo.getInstance().m_cCurrentOrdealStage.stage == m_cOrdealStageInfo.m_nUID &&
					UserInfo.getInstance().m_cCurrentOrdealStage.status	== OrdealStage.eOrdealStageStatus.CLEAR)
					return;

				sAudioManager.getInstance().EffectSoundPlay(CLICK_SOUND_NAME, true);
				// The globals are set before OpenView; the team view's type is set after it opens.
				GlobalVariables.g_eArenaMode			= UIArena.eMode.NONE;
				GlobalVariables.g_cOrdealSeaStageInfo	= m_cOrdealStageInfo;
				UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_TEAM_MANAGE, false);

				UITeamManage uiTeamManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
				if(uiTeamManage != null)
				{
					uiTeamManage.m_eTeamManageType = UITeamManage.eTeamManageType.ETMT_ORDEAL_SEA;
				}

				break;
			}
				
			case eOrdealSeaStageState.EOSSS_NEXT:
			{
				// Sailing needs the current stage cleared and at least one sail point; with no
				// points, a one-button notification popup opens.
				if(UserInfo.getInstance().m_cCurrentOrdealStage.status != OrdealStage.eOrdealStageStatus.CLEAR)
					return;

				if(UserInfo.getInstance().m_cOrdealShip.sailPoint < 1)
				{
					UIPopup_Default uiOrdealPopup_Default = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "Common_Notification", true, "Common_ShowMeTheWay", true, true, false, "Common_BtnOk");
					return;
				}


				sAudioManager.getInstance().EffectSoundPlay(CLICK_SOUND_NAME, true);
				UIOrdealSeaWorldUI uiOrdealSeaWorldUI			= UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD);
				if(uiOrdealSeaWorldUI == null)
					return;
				
				// Uses the one-argument overload, keyed by this stage's UID.
				Vector3 moveDis									= uiOrdealSeaWorldUI.m_cOrdealSeaWorldMap.GetNextStageMoveDis(m_cOrdealStageInfo.m_nUID);

				uiOrdealSeaWorldUI.m_cOrdealSeaWorldMap.MoveShipToNextStage(m_cOrdealStageInfo.m_nUID, moveDis);
				
				break;
			}

			case eOrdealSeaStageState.EOSSS_OTHER:
			{
				break;
			}
		}
	}

	/// <summary>
	/// Passes the saved clear key to the world UI to show the reward info.
	/// </summary>
	void OnFirstClear(GameObject _gObjsender)
	{
		UIOrdealSeaWorldUI uiOrdealSeaWorldUI = UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD);
		if(uiOrdealSeaWorldUI == null)
			return;

		uiOrdealSeaWorldUI.ShowOrdealSeaFirstClearRewardInfo(m_strFirstClearAchieveKey);
	}

	void OnDestroy()
	{
		// Each listed reference is passed by ref to Common.Util.Del.
		Common.Util.Del<OrdealStageInfo>(ref m_cOrdealStageInfo);
		Common.Util.Del<Transform>(ref m_trShipAnchorPoint);
		Common.Util.Del<UISprite>(ref m_sprArrow);
		Common.Util.Del<UISprite>(ref m_sprCompleteMark);
		Common.Util.Del<UISprite>(ref m_sprSlotImg);
		Common.Util.Del<UISprite>(ref m_sprElementImg);
		Common.Util.Del<UILabel>(ref m_lblStageIdx);
	}


	/// <summary>
	/// Disables both tweens and resets scale and rotation so that no earlier tween state carries
	/// over, then sets the sprite, the offset and at most one tween for the type. Types not listed
	/// keep the reset transform and the old sprite.
	/// </summary>
	public void SetStageImg(eOrdealStageType _eType)
	{
		//스테이지 별 이미지 표시
		m_twScale.enabled											= false;
		m_twRotation.enabled										= false;

		//스테이지 이미지 세팅 시작하기전 트랜스폼 초기화
		m_sprSlotImg.transform.localScale							= Vector3.one;
		m_sprSlotImg.transform.localRotation						= Quaternion.Euler(0f, 0f, 0f);


		switch(_eType)
		{
			case eOrdealStageType.Normal:
			{
				m_twRotation.enabled								= true;
				m_sprSlotImg.spriteName								= "SS_6";
				m_sprSlotImg.transform.localPosition				= new Vector3(9f, 0f, 0f);
				break;
			}

			case eOrdealStageType.SpecialReward:
			{
				m_twRotation.enabled								= true;
				m_sprSlotImg.spriteName								= "SS_7";
				m_sprSlotImg.transform.localPosition				= new Vector3(-2f, 0f, 0f);
				break;
			}

			case eOrdealStageType.SprcialMonster:
			{
				m_twScale.enabled									= true;
				m_sprSlotImg.spriteName								= "SS_8";
				m_sprSlotImg.transform.localPosition				= new Vector3(0f, 16f, 0f);
				break;
			}

			case eOrdealStageType.ArrivedStage:
			{
				if(m_gObjEffect != null)
				{
					Destroy(m_gObjEffect);
				}

				//이미 도착 연출을 끝낸 배경슬롯, 배를 뺌.
				if(m_cOrdealStageInfo.m_nUID % 25 == 0)
				{
					Transform shipSlot										= transform.parent.FindChild("OrdealSeaDummyShip");
					if(shipSlot != null)
					{
						Destroy(shipSlot.gameObject);
					}
				}

				m_twRotation.enabled								= true;
				m_sprSlotImg.spriteName								= "SS_10";
				m_sprSlotImg.transform.localPosition				= new Vector3(0f, 0f, 0f);
				break;
			}
		}

		// Sizes the sprite to its native pixel size after the name change.
		m_sprSlotImg.MakePixelPerfect();
	}
	
	
}
