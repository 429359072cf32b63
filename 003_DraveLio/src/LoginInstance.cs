/*
 * Runs the login sequence. It either shows the channel picker or starts a session at once, then
 * sends the login packet with a padded build version. On success it walks a fixed chain of server
 * requests, where each response handler registers the next handler and sends the next packet. The
 * chain ends in JoinAccount, SetBasicUnitFormation and InitFormation, which build hero, chat,
 * skill, tutorial and formation state, load a scene and advance the LOGIN in-order queue. Other
 * entry points check server and update status from the asset bundle config and show emergency
 * popups whose buttons restart the game, open the store or resume through a stored callback.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// 로그인 폼 인스턴스 클래스
/// </summary>
public class LoginInstance : SingletonTemplate<LoginInstance>
{
	/// <summary>
	/// Awake clears this flag. While it is false, a successful login hands control to LoginScript's
	/// download. When it is true, the login instead queues chat, ranking and IAP init plus the
	/// server-time request in the LOGIN in-order list.
	/// </summary>
	public bool		m_bReLoginPacket;	// 로그인이 한번 먹고 다시 로그인 패킷을 보낼때
    /// <summary>
    /// Filled lazily by Init from the scene's LoginUI hierarchy and released in OnDestroy.
    /// </summary>
    public UIAccountInfo m_cAccountInfo;
	public UISelectChannel m_cSelectChannel;

    [HideInInspector]
    public bool m_bShowSenario;

    /// <summary>
    /// Callback saved by CheckServerStatus and run at most once by OnSkipUpdate when the player
    /// skips a recommended update.
    /// </summary>
    BaseDelegate.delegateFunc m_dgFunc;

	GameObject m_gObjScenario;
	private ResourceRequest		m_cScenarioRequest;

    void Awake()
    {
        m_bReLoginPacket = false;
    }

	/// <summary>
	/// Looks up the LoginUI object and then its CTRL and POPUP children, returning false as soon as
	/// one is missing. Callers run it only while m_cSelectChannel is still null, so it acts as lazy
	/// setup.
	/// </summary>
	private bool Init()
	{
        GameObject obFilterObject = GameObject.Find("LoginUI");
        if( obFilterObject == null )
        {
            Debug.Log("LoginUI None initiate");
            return false;
        }

        GameObject obCtrl = Common.Util.getFindChild(obFilterObject, "CTRL");
        if( obCtrl == null )
        {
            Debug.Log( "[INSTANCE ERROR] Null 1" );
            return false;
        }

        // This is assigned before the POPUP lookup, so it stays set even if that lookup fails
        // below.
        m_cAccountInfo = obCtrl.GetComponent<UIAccountInfo>();
		
		GameObject obPopup = Common.Util.getFindChild(obFilterObject, "POPUP");
		if( obPopup == null )
		{
            Debug.Log( "[INSTANCE ERROR] Null 1" );
			return false;
		}
		
		// The true argument includes inactive objects, so a hidden popup's selector is still
		// found; the first match is used.
		UISelectChannel[] cUISelectChannels = obPopup.GetComponentsInChildren<UISelectChannel>(true);
		if(cUISelectChannels != null)
			m_cSelectChannel = cUISelectChannels[0];

		return true;
	}

    /// <summary>
    /// 로그인 Hook Function
    /// </summary>
    public void OpenLoginUI()
    {
        Debug.Log("# Login Start #");
        // The account ID that the login packet sends comes from the SDK's PID.
        GlobalVariables.g_strAccountID = SDKManager.PID;

		// The channel list appears only when no Facebook, Google+ or EveryFenreto connection
		// exists and the multiple-IDs pref is 0. That pref reads as 0 when it is unset.
		if(!SDKManager.getInstance.bIsFacebookConnected() &&
		   !SDKManager.getInstance.bIsGooglePlusConnected() &&
		   !SDKManager.getInstance.bIsEveryFenretoConnected() &&
		   PlayerPrefs.GetInt(DefineBase.PREFS_MULTIPLEIDS, 0) == 0)
		{
			ShowSelectChannel();
		}
		else
		{
			OnSessionStart();
		}
    }
	
	/// <summary>
	/// Opens the channel list, running Init first if the selector has not been found yet; if Init
	/// fails, nothing is shown.
	/// </summary>
	public void ShowSelectChannel()
	{
		if(m_cSelectChannel == null)
		{
			if(false == Init())
				return;
		}
		
		m_cSelectChannel.OpenChannelList();
	}

    // 게임센타 로그인
    public void OnSessionStart(params object[] _arglist)
    {
        NativeUtils.connectGameCenter();
        
        // The login packet goes out before the selector is looked up, so it is sent even when Init
        // fails and the method returns early.
        RequestSessionStart();
		
		if(m_cSelectChannel == null)
		{
			if(false == Init())
				return;
		}
		// The channel picker is hidden because the session request is already under way.
		m_cSelectChannel.gameObject.SetActive(false);
    }

    // 세션 이벤트 리덕션 처리, 서버에 요청을 보낸는 부분
    public void RequestSessionStart()
    {
		// secure is 1 when the secure app setting is on and -1 otherwise. The secure module's JSON
		// result is sent along with it, or an empty string when the setting is off.
		int secure = -1;
		if (Settings.USE_SECURE_APP) 
			secure = 1;
		else
			secure = -1;

		string responseJson;
		if (Settings.USE_SECURE_APP) 
			responseJson = NativeUtils.runSecureModule(SDKManager.PID);
		else 
			responseJson = string.Empty;

		// Every dotted part but the last is left-padded with zeros to three characters and
		// followed by '/'; the last part is right-padded to three. Example: "1.2.3" becomes
		// "001/002/300". A version with no dots gives just the padded part, so "7" becomes "700".
		// Parts of three or more characters are copied unchanged.
		string version = NativeUtils.GetBuildVersion();
		string[] verSplit = version.Split ('.');
		StringBuilder strbVer = new StringBuilder();
		for(int i=0; i<verSplit.Length; i++)
		{
			if(i!=verSplit.Length - 1)
			{
				for(int j=0;j<3-verSplit[i].Length; j++)
				{
					strbVer.Append("0");
				}
				strbVer.Append(verSplit[i]);
				strbVer.Append("/");
			}
			else
			{
				strbVer.Append(verSplit[i]);
				for(int j=0;j<3-verSplit[i].Length; j++)
				{
					strbVer.Append("0");
				}
			}
		}
        // Both handlers are registered under the login key before the packet is sent, so the
        // response finds them. A failure response goes to SuccessSessionFail.
        SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(DefineBase.SENDTYPE_LOGIN, SuccessSessionFail);
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(DefineBase.SENDTYPE_LOGIN, SuccessSessionStart);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(DefineBase.SENDTYPE_LOGIN, GlobalVariables.g_strAccountID,SDKManager.getInstance.getRegion(), SDKManager.getInstance.getCountryCode(), secure, strbVer.ToString(), responseJson);
    }

    // 게임센터 세션 시작 이벤트 핸들러, 캐릭터 정보 추가 내역 요청
    public void SuccessSessionStart(params object[] _arglist)
    {
		// The queued delegates run one after another through CallNext. The last one,
		// RequestServerTime, starts the request chain below.
		if(m_bReLoginPacket)
		{
			SingletonTemplate<InOrderDelegateManager>.Instance.SetDelegateList(eInOrderType.LOGIN, new InOrderDelegateBase.delegateFunc[]
			{
				SingletonTemplate<ChatNetworkInstance>.Instance.Init,
				SingletonTemplate<RankingInstance>.Instance.Init,
				SingletonTemplate<IAPInstance>.Instance.Init,
				SingletonTemplate<LoginInstance>.Instance.RequestServerTime
			});
			SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.LOGIN);
		}
		else
		{
			// Without a relogin, the LoginScript in the scene starts its download; if no
			// LoginScript exists, nothing happens.
			LoginScript loginScript = GameObject.FindObjectOfType<LoginScript>();
			if (loginScript != null)
			{
				loginScript.StartDownLoad();
			}
		}
    }

	// 서버시간을 요청한다
	public void RequestServerTime(params object[] _arglist)
	{
		// Each request registers its successor as the success handler for its own command before
		// sending. Responses are therefore handled strictly in order: server time, account info,
		// achievements, events, owned items, collection, guild, raid, attendance, arena list,
		// build, then JoinAccount.
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(DefineBase.SENDTYPE_REQ_GAMETIME, RequestAccountInfo);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(DefineBase.SENDTYPE_REQ_GAMETIME);
	}


    /// <summary>
    /// Runs when the server-time response arrives, so account data is reset before the account info
    /// request is sent.
    /// </summary>
    private void RequestAccountInfo( params object[] _arglist )
    {
        // 계정정보를 초기화한다
        UserInfo.getInstance().Init();
		
		// 계정정보를 초기화 한 후에 로그 전송
		SendLog.SL_AppStart();

        //리스타트에 대한 DB번호를 저장한다
        PlayerPrefs.SetInt("$GameDB", GlobalVariables.g_nGameDB);
        Debug.Log("# 계정정보를 요청합니다 #");
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(DefineBase.SENDTYPE_REQ_ACCOUNT_INFO, RequestAchievementList);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(DefineBase.SENDTYPE_REQ_ACCOUNT_INFO);
    }

    // 업적리스트 요청
    private void RequestAchievementList(params object[] _arglist)
    {
        Debug.Log("# 업적정보를 요청합니다 #");
        // The achievement, event, collection and guild requests all use one command table, indexed
        // by GETTYPE.
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_ACQUIREMENT], RequestEventList);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_ACQUIREMENT]);
    }

    // 이벤트 리스트 요청
    private void RequestEventList(params object[] _arglist)
    {
        Debug.Log("# 이벤트정보를 요청합니다 #");
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_EVENT], RequestAccountHaveInfo);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_EVENT]);
    }

    // 계정소유중인 정보 요청
    private void RequestAccountHaveInfo(params object[] _arglist)
    {
        Debug.Log("# 계정소유정보를 요청합니다 #");
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(DefineBase.SENDTYPE_REQ_ACCOUNTHAVE, RequestCollectionInfo);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(DefineBase.SENDTYPE_REQ_ACCOUNTHAVE);
    }

	// 컬렉션 정보 요청
	private void RequestCollectionInfo(params object[] _arglist)
	{
		// The login log is sent only here, after the account, achievement, event and owned-item
		// responses have all arrived.
		SendLog.SL_LogIn();
		
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_COLLECTION], RequestGuildInfo);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_COLLECTION]);
	}

	// 길드 정보 요청
	private void RequestGuildInfo(params object[] _arglist)
	{
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_GUILD], RequestRaidInfo);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_GUILD]);
	}

    // 공격대 정보 요청
    private void RequestRaidInfo(params object[] _arglist)
    {
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(DefineBase.SENDTYPE_REQ_RAID_INFO, RequestAttendanceInfo);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(DefineBase.SENDTYPE_REQ_RAID_INFO);
    }
    
	// 출석부 정보 요청
	private void RequestAttendanceInfo( params object[] _arglist)
	{
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(DefineBase.SENDTYPE_REQ_ATTENDANCE, RequestHeroHouseInfo);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(DefineBase.SENDTYPE_REQ_ATTENDANCE);

        // These attendance fields are set right after the request is sent, not in its response;
        // the refresh time is the current server time.
        UserInfo.getInstance().m_bShowAttendance = false;
        UserInfo.getInstance().m_dRefreshAttendanceTime = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime;
	}
	
	// 여관 정보 요청 
	private void RequestHeroHouseInfo( params object[] _arglist)
	{
		// This sends the arena-list command, and its response leads to RequestAchieveGuideList.
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(DefineBase.SENDTYPE_REQ_ARENA_LIST, RequestAchieveGuideList);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(DefineBase.SENDTYPE_REQ_ARENA_LIST);
	}
	
	// 업적 가이드 리스트 요청
	private void RequestAchieveGuideList(params object[] _arglist)
	{
		// The achievement guide is initialised before the build command is sent; the build
		// response triggers JoinAccount.
		AchievementGuideManager.getInstance().InitializeGuide();

		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(DefineBase.SENDTYPE_BUILD, JoinAccount);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(DefineBase.SENDTYPE_BUILD);
	}
	
    // 게임 접속
    private void JoinAccount(params object[] _arglist)
    {
        Debug.Log("# 게임입장! #");

        //유저 기본정보를 셋팅한다
		Dictionary<int,HeroInfo> cHeroList = HeroManager.getInstance().getItemsAll<int,HeroInfo>();
		// The list is cleared first so a repeated login does not add duplicates. Each hero with an
		// inventory entry adds one element: its equipped avatar item's attribute, or UNKNOWN when
		// it has no avatar or the avatar has no item data. Heroes with no inventory entry add
		// nothing.
		UserInfo.getInstance().m_eHeroElementList.Clear();
		foreach (KeyValuePair<int,HeroInfo> cHeroInfo in cHeroList)
		{
			InvenHeroInfo cInvenHeroInfo = InvenHeroManager.getInstance().getValueWithKey(cHeroInfo.Key);
			if (cInvenHeroInfo == null)
				continue;

			InvenItemInfo cAvatarInfo = cInvenHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
			if (cAvatarInfo == null)
			{
				UserInfo.getInstance().m_eHeroElementList.Add(new ElementTypeCheck(eELEMENTTYPE.UNKNOWN, cInvenHeroInfo.code));
				continue;
			}

			ItemBase cItemBase = cAvatarInfo.getItemInfo(ITEMTYPE.eBASE.AVATAR);
			if (cItemBase == null)
			{
				UserInfo.getInstance().m_eHeroElementList.Add(new ElementTypeCheck(eELEMENTTYPE.UNKNOWN, cInvenHeroInfo.code));
				continue;
			}

			UserInfo.getInstance().m_eHeroElementList.Add(new ElementTypeCheck(cItemBase.m_eAttr, cInvenHeroInfo.code));
		}

        UserInfo.getInstance().m_ComboSkillList = SkillManager.getInstance().getComboSkillList();

        SetBasicUnitFormation();
    }

    // 부대배치 패킷전송 설정
    void SetBasicUnitFormation(params object[] _arglist)
    {
        // While the intro tutorial is still pending and INTRO_VIEW_FLAG is not 1, the default
        // formation is set before InitFormation runs. InitFormation repeats the same test to
        // decide how to skip the intro.
        if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.INTRO))
        {
            //1. 기본 포메이션을 셋팅한다
            if (Settings.INTRO_VIEW_FLAG != 1)
                UserInfo.getInstance().InitFormation();
        }

        InitFormation();

        // The LOGIN in-order queue is advanced only after InitFormation has requested its scene
        // load.
        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.LOGIN);
    }

	// 초기 보유캐릭터 부대배치 설정 및 시작씬 이동
    public void InitFormation(params object[] _arglist)
    {
        //UI 를 만든다
        GameObject uiRoot = GameObject.Find("MainUI");
        // The chat UI is attached only if a MainUI object exists in the current scene.
        if (uiRoot != null)
        {
            SingletonTemplate<ChatManager>.Instance.LoadUIChat(uiRoot);
        }

        UserInfo.getInstance().SetRepresentCharacter();

		//게임을 설정한다
        SingletonTemplate<ChatNetworkInstance>.Instance.ConnectServer();
		SingletonTemplate<ChatManager>.Instance.Init();

        // The ban-word list is loaded only when the chat filter list is missing or empty after
        // ChatManager.Init.
        if (SingletonTemplate<ChatManager>.Instance.m_lFilterList == null || SingletonTemplate<ChatManager>.Instance.m_lFilterList.Count <= 0)
        {
			BanNameManager.getInstance().setSLangList<string, BanWord>();
        }

        //보유콤보스킬 초기화
		if (SetTeamSkill() == false)
		{
			InvenHeroManager.getInstance().SetSkillCombo(null);
		}
        
        // The tutorial and formation fixes run before the scene choice below.
        HandleTutorialException();
        HandleDeployHeroException();

        // 처음 들어왔을때, 별 획득 달성도는 계산해줘야 한다.
        AchievementManager.getInstance().UpdateStarGainAchievement();

        // 결제 검증을 요청한다.
        SingletonTemplate<IAPInstance>.Instance.RequestBillingVerify("SILENCE", true);

        // If the intro is pending and INTRO_VIEW_FLAG is not 1, the intro is marked done and the
        // main scene loads through the loading screen. If the flag is 1, the intro stays pending
        // and the story battle loads in game with argument 2. With no intro pending, the main
        // scene loads.
        if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.INTRO) == true)
        {
            if (Settings.INTRO_VIEW_FLAG != 1)
            {
                SendLog.SL_TutorialStart(1);

                TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.INTRO);

                SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent(DefineBase.SCREENSTRING_BATTLE, DefineBase.EVENTSTRING_TUTORIAL, "", 1);

                SceneManager.Instance.LoadLevel(DefineBase.EXLOAD_MAIN, (int)LoadingSceneScript.eLOADINGSCENE.GAMESCENE);
            }
            else
            {
                SendLog.SL_TutorialStart(1);

                SceneManager.Instance.LoadLevelInGame(eGAMEMODE.BATTLE_STORY, 2);
                SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen(DefineBase.SCREENSTRING_BATTLE);
            }
        }
        else
        {
            SceneManager.Instance.LoadLevel(DefineBase.EXLOAD_MAIN, (int)LoadingSceneScript.eLOADINGSCENE.GAMESCENE);
        }
    }

    /// <summary>
    /// 팀에 해당하는 스킬을 셋팅
    /// </summary>
    /// <returns></returns>
	private bool SetTeamSkill()
    {
        // Restores the saved combo skill. The PlayerPrefs key is the user sequence number as text,
        // and the value is a skill UID, read as 0 when unset. Example: userSeq 1024 storing 57
        // selects the possible combo skill whose m_nUID is 57. The method returns false when there
        // is no account, no stored value or no match; InitFormation then sets the combo to null.
        if (UserInfo.getInstance() != null)
        {
            if (UserInfo.getInstance().m_cAccountInfo != null)
            {
                long nUserSeq = UserInfo.getInstance().m_cAccountInfo.userSeq;

                int nValue = PlayerPrefs.GetInt(nUserSeq.ToString());
                if (nValue > 0)
                {
                    List<SkillInfo> cList = InvenHeroManager.getInstance().GetPossibleComboSkills();
                    for (int i = 0; i < cList.Count; i++)
                    {
						if (cList[i].m_nUID == nValue)
						{
							InvenHeroManager.getInstance().SetSkillCombo(cList[i]);
                            return true;
						}
                    }
                }
            }
        }

        return false;
    }

	/// <summary>
	/// 튜토리얼 예외 처리
	/// </summary>
	private void HandleTutorialException()
	{
		// 여관 튜토리얼 예외처리
		if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.HERO_HOUSE_COMPLETE) &&
			!TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.HERO_HOUSE))
			TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.HERO_HOUSE_COMPLETE);

		// 튜토리얼 장신구 B 예외처리
		if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.EQUIP_JEWEL_B) &&
			!TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.EQUIP_JEWEL_A))
			TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.EQUIP_JEWEL_B);

		// 스테이지 다음화로 진행 튜토리얼 (1챕터 3스테이지 이상 깻으면 제거)
		if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.DIRECT_NEXT_STAGE) &&
			UserInfo.getInstance().IsClearStage(1, 3))
			TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.DIRECT_NEXT_STAGE);

		// 아이템 강화 튜토리얼 (ITEMUP 튜토 끝났으면 제거)
		if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.ENCHANT_ITEM))
		{
			// ENCHANT_ITEM is force-completed once REWARD_ENCHANT_ITEM no longer exists.
			// UPGRADE_ITEM is examined only when ENCHANT_ITEM does not exist.
			if (!TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_ENCHANT_ITEM))
				TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.ENCHANT_ITEM);
		}
		else if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.UPGRADE_ITEM))
		{
			if (!TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.ENCHANT_ITEM))
				TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.UPGRADE_ITEM);
		}

		// 속성부여 튜토리얼 (속성에 관한거 다해보면 제거)
		if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.APPLY_ATTRIBUTE_ENCHANT))
		{
			// The attribute tutorials follow the same pattern. APPLY_ATTRIBUTE_ENCHANT closes when
			// REWARD_APPLY_ATTRIBUTE is gone, and APPLY_ATTRIBUTE_UPGRADE is examined only if
			// APPLY_ATTRIBUTE_ENCHANT does not exist.
			if (!TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_APPLY_ATTRIBUTE))
				TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.APPLY_ATTRIBUTE_ENCHANT);
		}
		else if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.APPLY_ATTRIBUTE_UPGRADE))
		{
			if (!TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.APPLY_ATTRIBUTE_ENCHANT))
				TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.APPLY_ATTRIBUTE_UPGRADE);
		}

		// 스킬 레벨 튜토리얼
		if (TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.SKILL_LEVEL))
		{
			// SKILL_LEVEL is force-completed once REWARD_SKILL_LEVEL no longer exists.
			if (!TutorialManager.Instance.ExistTutorial(TutorialInfo.eIndex.REWARD_SKILL_LEVEL))
				TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.SKILL_LEVEL);
		}
	}
    
    /// <summary>
    /// 편대배치 예외 처리
    /// </summary>
    private void HandleDeployHeroException()
    {
        // Finds the highest CHAPTER in the group list and the largest STAGE_COUNT among that
        // chapter's entries; reaching a higher chapter resets the stage to 0. Example: (1,5),
        // (2,3), (2,7), (1,9) gives chapter 2, stage 7. If that stage is already cleared, the
        // method returns without touching the formation.
        List<HeroGetInfo> cHeroList = HeroGetManager.getInstance().GetGroupList();
        int iLastChapter = 0;
        int iLastStageIndex = 0;

        for (int i = 0; i < cHeroList.Count; i++)
        {
            HeroGetInfo cGetInfo = cHeroList[i];
            if (cGetInfo.CHAPTER > iLastChapter)
            {
                iLastChapter = cGetInfo.CHAPTER;
                iLastStageIndex = 0;
            }

            if (cGetInfo.CHAPTER == iLastChapter)
            {
                if (cGetInfo.STAGE_COUNT > iLastStageIndex)
                {
                    iLastStageIndex = cGetInfo.STAGE_COUNT;
                }
            }
        }

        if (UserInfo.getInstance().IsClearStage(iLastChapter, iLastStageIndex))
            return;

        // Otherwise the stage formation is scanned for the rogue and wizard class values. Each
        // class that is missing but already obtained is added, and the formation is saved only if
        // something was added.
        bool isEmptyRogue = true;
        bool isEmptyWizard = true;
        bool isRefreshTime = false;

        AccountFormation cStageFormation = UserInfo.getInstance().m_cStageFormation;
        for (int i = 0; i < cStageFormation.lFormations.Length; i++)
        {
            if (cStageFormation.lFormations[i] == ((int)COMMONTYPE.eCLASS.ROGUE))
            {
                isEmptyRogue = false;
            }
            else if (cStageFormation.lFormations[i] == ((int)COMMONTYPE.eCLASS.WIZARD))
            {
                isEmptyWizard = false;
            }
        }

        if (isEmptyRogue == true)
        {
            if (PerformMeetHandler.HasObtainedClass(COMMONTYPE.eCLASS.ROGUE) == true)
            {
                isRefreshTime = true;
                UserInfo.getInstance().AddFormation((int)COMMONTYPE.eCLASS.ROGUE, false);
            }
        }

        if (isEmptyWizard == true)
        {
            if (PerformMeetHandler.HasObtainedClass(COMMONTYPE.eCLASS.WIZARD) == true)
            {
                isRefreshTime = true;
                UserInfo.getInstance().AddFormation((int)COMMONTYPE.eCLASS.WIZARD, false);
            }
        }

        if (isRefreshTime == true)
        {
            UserInfo.getInstance().SaveStageFormation();
        }
    }

    /// <summary>
    /// Ends the process through the utility kill call, then asks Unity to quit.
    /// </summary>
    public static void exitWithDraw( params object[] _arglist )
    {
        Debug.Log( "##### EXIT WITHDRAW DAMN #####" );
        Common.Util.KillApplication();
        Application.Quit();
    }

	/// <summary>
	/// 가장 최근에 로감한 계정 정보를 가져온다.
	/// </summary>
	/// <returns></returns>
    public static AccountBase GetRecentAccount()
    {
        // Returns null until account info has been loaded into UserInfo.
        if (UserInfo.getInstance().m_cAccountInfo != null)
        {
            return UserInfo.getInstance().m_cAccountInfo;
        }

        return null;
    }

    /// <summary>
    /// 계임 세션 처리 에러
    /// </summary>
    /// <param name="_argList"></param>
    private void SuccessSessionFail(params object[] _argList)
    {
		// The first argument is the server error code. With no arguments, or with a value that
		// does not parse as an integer, only a log line is written and no popup appears.
		if (_argList == null || _argList.Length == 0)
		{
			Debug.Log("계임 세션 처리 에러 .. ");
			return;
		}
      
        int nErrorCode = 0;
        try
        {
            nErrorCode = int.Parse(_argList[0].ToString());
        }
        catch (System.Exception e)
        {
			Debug.Log("비지니스 에러 입력 에러 (ValidCheckScript::SuccessSessionFail)" + e.ToString());
            return;
        }
        // The message key is FAIL_SESSION formatted with the error code, so each code looks up its
        // own string. The popup's reboot button restarts the game.
        string strMessage = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(string.Format(DefineBase.GameStr.FAIL_SESSION, nErrorCode));
		string strTitle = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(DefineBase.GameStr.ERROR);
        UIPopup_Emergency kPopup = UI_Manager.Instance.GetOpenEmergencyPopup(strTitle, strMessage, string.Empty, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(DefineBase.GameStr.REBOOT), string.Empty, OnRestart, null);
    }
    
    /// <summary>
    /// 서버가동 상태를 체크합니다.
    /// </summary>
    /// <returns></returns>
    public bool CheckServerStatus(BaseDelegate.delegateFunc _func)
    {
        // Stored for OnSkipUpdate, which runs it only when the player skips a recommended update.
        m_dgFunc = _func;
        
        AssetBundleManager cAssetInstance = AssetBundleManager.Instance;

        // Server status is checked before update status. Any value other than NONE shows a
        // maintenance popup, with texts from the status popup settings, and returns false.
        if (cAssetInstance.m_cConfigInfo.m_eServerStatus != ConfigInfo.eServerStatus.NONE)
        {
            string strRestart = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(DefineBase.GameStr.REBOOT);
			UIPopup_Emergency kPopup = UI_Manager.Instance.GetOpenEmergencyPopup(cAssetInstance.m_cStatusPopupSettingsInfo.m_strCheckTitle, cAssetInstance.m_cStatusPopupSettingsInfo.m_strCheckDesc, cAssetInstance.m_cStatusPopupSettingsInfo.m_strCheckTime, strRestart, string.Empty, OnRestart, null);
            return false;
        }
        else
        {
            // A recommended update shows its popup and returns false only until the player has
            // skipped once; after that it returns true. An essential update always blocks. Any
            // other non-off value falls through to true.
            if (cAssetInstance.m_cConfigInfo.m_eUpdateStatus != ConfigInfo.eUpdateStatus.UPDATE_OFF)
            {
                string strUpdateSkip = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(DefineBase.GameStr.SKIP);
                string strUpdateConfirm = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(DefineBase.GameStr.UPDATE);

                switch (cAssetInstance.m_cConfigInfo.m_eUpdateStatus)
                {
                    case ConfigInfo.eUpdateStatus.UPDATE_RECOMMEND:
                        if (AssetBundleManager.Instance.m_bIsRecommendUpdatePass == false)
                        {
							UIPopup_Emergency kPopup = UI_Manager.Instance.GetOpenEmergencyPopup(cAssetInstance.m_cStatusPopupSettingsInfo.m_strRecommendUpdateTitle, cAssetInstance.m_cStatusPopupSettingsInfo.m_strRecommendUpdateDesc, string.Empty, strUpdateConfirm, strUpdateSkip, OnMoveToUpdate, OnSkipUpdate);
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    case ConfigInfo.eUpdateStatus.UPDATE_ESSENTIAL:
						// The confirm label and OnMoveToUpdate go in the second button slot, and
						// the first slot is left empty.
						UIPopup_Emergency kPopup1 = UI_Manager.Instance.GetOpenEmergencyPopup(cAssetInstance.m_cStatusPopupSettingsInfo.m_strCompulsionUpdateTitle, cAssetInstance.m_cStatusPopupSettingsInfo.m_strCompulsionUpdateDesc, string.Empty, string.Empty, strUpdateConfirm, null, OnMoveToUpdate);
                        return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// 앱 다운로드 사이트로 이동합니다.
    /// </summary>
    /// <param name="_argList"></param>
    public void OnMoveToUpdate(params object[] _argList)
    {
        Debug.Log("OnMoveToUpdate");
        // Opens the store page, then restarts the game.
        Application.OpenURL("market://details?id=com.example.game");
        OnRestart();
    }
    
    public void OnRestart(params object[] _argList)
    {
        SceneManager.Instance.RestartGame();
    }
    
    public void OnSkipUpdate(params object[] _argList)
    {
        // The callback is cleared after use, so it runs once per stored value. The pass flag makes
        // the next check return true for a recommended update.
        if (m_dgFunc != null)
        {
            m_dgFunc();
            m_dgFunc = null;
        }

        AssetBundleManager.Instance.m_bIsRecommendUpdatePass = true;
    }

	public override void OnDestroy()
	{
		// Releases both UI references before the base singleton teardown.
		Common.Util.Del<UIAccountInfo>(ref m_cAccountInfo);
		Common.Util.Del<UISelectChannel>(ref m_cSelectChannel);
		base.OnDestroy();
	}
}
