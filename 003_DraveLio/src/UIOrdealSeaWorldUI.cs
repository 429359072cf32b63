/*
 * Runs the ordeal sea world-map screen. Awake loads the world map. Open resets screen state and
 * sends a guild info request, and the reply handler fills the sail point label, the auto-sail
 * button and the season and special reward prompts. It then runs a one-step ordered load that sets
 * up the map and ends the loading screen. Other sub-objects (event direction, special reward
 * direction, first clear popup, guild member popup) are loaded on first need and kept in fields.
 * Update redraws the recharge countdown from a shared global timer only when it changes, and most
 * game state is read from the UserInfo singleton's ship and current stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Awake registers this screen as EUI_ORDEAL_SEA_WORLD, and Open does nothing unless UI_Manager's
/// current instance type already equals that value.
/// </summary>
public class UIOrdealSeaWorldUI : UIBaseInstance		//Ship.
{
    [HideInInspector]
    public UIOrdealSeaWorldMap m_cOrdealSeaWorldMap;		//<<<Attach, 처리용 맵 세팅.
    [HideInInspector]
    public UIOrdealSeaEvent m_cOrdealSeaEvent;				//<<<Attach, 연출용.
    [HideInInspector]
    public UIOrdealSeaSpecialRewardDir m_cOrdealSeaSpecialRewardDir;		//<<<Attach, 보상 연출용.
    [HideInInspector]
    public bool m_bShowOrdealSeaSpecialRewardDir;		//true가 되면 UniqueUI_Handling 방식으로 다른 UI로 Close시키지 못한다.

    [HideInInspector]
    public UIContentsGuildMemberInfoPop m_cOrdealSeaGuildMemberInfoPop;    //<<<Attach.
    /// <summary>
    /// Unlike its neighbours this popup is assigned in the inspector rather than loaded by an
    /// Attach method, and OnShowReward uses it directly.
    /// </summary>
    public UIOrdealSeaRewardListPopup m_cOrdealSeaRewardListPopup; //<<<Attach.
    [HideInInspector]
    public UIOrdealSeaFirstClearRewardInfoPopup m_cOrdealSeaFirstClearRewardInfoPopup;  //<<<Attach.
    [HideInInspector]
    public List<OrdealGuildMember> m_cOrdealGuildMemberList;

    public UIPanel m_cContentsTitlePanel;           //<<<로컬라이징 체크. 해상도 미디어-레터박스 차이에 대한 처리.
    public UISlideLabel m_cContentsTitleLabel;		//<<<로컬라이징 체크. 해상도 미디어-레터박스 차이에 대한 처리.
    
    public UILabel m_lblSailPointInfo;
    public UILabel m_lblLeftChargeTime;
    /// <summary>
    /// The last value of GlobalVariables.g_nSailRemainSec that Update drew. Init sets it to -1, so
    /// the next Update redraws unless the global is also -1.
    /// </summary>
    private int m_nLeftChargeTimerSec;

    public UIOneButtonInstance m_cOneBtnInstAutoSail;	    //<<<Inspector 체크.
    public GameObject m_btnAutoSail_Off;        	        //<<<Inspector 체크.

    [HideInInspector]
    private bool m_bIsAutoSailing = false;
    /// <summary>
    /// The setter keeps m_btnAutoSail_Off active exactly while auto-sailing, so every change of
    /// state must go through the property, not the field.
    /// </summary>
    public bool AutoSail
    {
        get { return m_bIsAutoSailing; }
        set
        {
            m_bIsAutoSailing = value;
            m_btnAutoSail_Off.SetActive(m_bIsAutoSailing);
        }
    }

    public GameObject m_gObjEventBlockForSail;	    //<<<연출을 위한 사용, UIEventBlockControl이 아닌 UIEventBlockControl_Chatting 용.

    
    public void AttachOrdealSeaWorldMap()
    {
        // The early return keeps a single map instance, so later calls reuse the field instead of
        // loading again.
        if (m_cOrdealSeaWorldMap != null)
            return;

        GameObject gObj = Common.Util.LoadGameObjectWithScript<UIOrdealSeaWorldMap>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cOrdealSeaWorldMap, null, "UI/OrdealSea/UI_OrdealSea_WorldMap", "ASSET_ORDEAL_SEA_WORLD_MAP", true);
        // The map is loaded with a null parent, unlike the other attached objects which get this
        // UI's gameObject, and is then moved to height 20.
        m_cOrdealSeaWorldMap.transform.position = new Vector3(0f, 20f, 0f);
    }

    public void AttachOrdealSeaEvent()
    {
        if (m_cOrdealSeaEvent != null)
            return;

        GameObject gObj = Common.Util.LoadGameObjectWithScript<UIOrdealSeaEvent>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cOrdealSeaEvent, gameObject, "UI/OrdealSea/UI_OrdealSea_Event", "ASSET_ORDEAL_SEA_WORLD_MAP", true);
        // Hidden right after loading. EventDirection later hands it the event info to show.
        m_cOrdealSeaEvent.gameObject.SetActive(false);
    }

    public void AttachOrdealSeaSpecialRewardDir()
    {
        if (m_cOrdealSeaSpecialRewardDir != null)
            return;

        GameObject gObj = Common.Util.LoadGameObjectWithScript<UIOrdealSeaSpecialRewardDir>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cOrdealSeaSpecialRewardDir, gameObject, "UI/OrdealSea/UI_OrdealSea_SpecialReward_Direction", "ASSET_ORDEAL_SEA_WORLD_MAP", true);
    }

    public void AttachOrdealSeaFirstClearRewardInfo()
    {
        if (m_cOrdealSeaFirstClearRewardInfoPopup != null)
            return;

        GameObject gObj = Common.Util.LoadGameObjectWithScript<UIOrdealSeaFirstClearRewardInfoPopup>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cOrdealSeaFirstClearRewardInfoPopup, gameObject, "UI/OrdealSea/cp_UI_OrdealSea_FirstClearRewardInfo_01", "ASSET_ORDEAL_SEA_WORLD_MAP", true);
    }

    public void AttachContentsGuildMemberInfoPop()
    {
        if (m_cOrdealSeaGuildMemberInfoPop != null)
            return;

        GameObject gObj = Common.Util.LoadGameObjectWithScript<UIContentsGuildMemberInfoPop>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cOrdealSeaGuildMemberInfoPop, gameObject, "UI/Contents/cp_UI_Contents_GuildMemberInfoPopup_01", "ASSET_ORDEAL_SEA_WORLD_MAP", true);
        // Starts hidden. ShowGuildMemberList activates it each time it fills the list.
        m_cOrdealSeaGuildMemberInfoPop.gameObject.SetActive(false);
    }
    

    public override void Awake()
    {
        // The type is set before base.Awake runs, and Open compares UI_Manager's current type
        // against this same value.
        m_eUI_InstanceType = eUI_InstanceType.EUI_ORDEAL_SEA_WORLD;
        base.Awake();

        AttachOrdealSeaWorldMap();   //<<<Attach.
    }

    public override void Start()
    {
        base.Start();
    }

    void Update()
    {
        // Skips the frame until UserInfo and its ship exist.
        if (UserInfo.getInstance() == null || UserInfo.getInstance().m_cOrdealShip == null)
            return;

        // Nothing changed since the last draw, so the label is left as it is.
        if (m_nLeftChargeTimerSec == GlobalVariables.g_nSailRemainSec)
            return;

        // Example: sailPoint 3 with max 5 shows the label with the remaining seconds formatted as
        // hours, minutes and seconds. At 5 of 5 the label is hidden and emptied.
        if (UserInfo.getInstance().m_cOrdealShip.sailPoint < UserInfo.getInstance().m_cOrdealShip.m_cOrdealShipInfo.m_shMaxSailPoint)
        {
            if (!m_lblLeftChargeTime.gameObject.activeSelf)
                m_lblLeftChargeTime.gameObject.SetActive(true);
            m_lblLeftChargeTime.text = UI_Manager.Instance.GetLeftTime(UI_Manager.eTimerFmtType.TFT_HOUR_MINUTE_SECOND, GlobalVariables.g_nSailRemainSec);
        }
        else
        {
            if (m_lblLeftChargeTime.gameObject.activeSelf)
                m_lblLeftChargeTime.gameObject.SetActive(false);
            m_lblLeftChargeTime.text = string.Empty;
        }

        // Recorded after drawing so the next frame compares against what is now on screen.
        m_nLeftChargeTimerSec = GlobalVariables.g_nSailRemainSec;
    }
    
    public override void Open()
    {
        // The open is refused unless UI_Manager has already switched its current type to this
        // screen.
        if (UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_ORDEAL_SEA_WORLD)
            return;

        base.Open();
        
        // Resets the screen before the request goes out, so the reply's SetEnv always works on a
        // fresh state.
        Init();

        //Scene으로..
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(GlobalDefine.c_strCmdOrdealGetGuildInfo, new BaseDelegate.delegateFunc(SetEnv));
        // The rest of the opening happens in SetEnv, which this request's success reply calls.
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(GlobalDefine.c_strCmdOrdealGetGuildInfo, null);
    }

    private void SetEnv(params object[] _arglist)
    {
        // A null or empty argument list keeps the previous member list.
        if ( _arglist != null )
        {
            if (_arglist.Length > 0 && _arglist[0] != null)
            {
                if ( m_cOrdealGuildMemberList == null )
                    m_cOrdealGuildMemberList = new List<OrdealGuildMember>();

                m_cOrdealGuildMemberList.Clear();
                // After this the field holds the reply's own list object, not a copy of it.
                m_cOrdealGuildMemberList = (List<OrdealGuildMember>)_arglist[0];

            }
        }

        // The info labels and prompts are filled before the ordered load step runs.
        SetOrdealSeaWorldUI_Infos();

        // Registers Load_1 as the only step of the ORDEAL_SEA_WORLDMAP_OPEN sequence, and the
        // CallNext below starts it.
        SingletonTemplate<InOrderDelegateManager>.Instance.SetDelegateList(eInOrderType.ORDEAL_SEA_WORLDMAP_OPEN, new InOrderDelegateBase.delegateFunc[] { Load_1 });
        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.ORDEAL_SEA_WORLDMAP_OPEN, null);
    }

    private void Load_1(params object[] _arglist)
    {
        //스테이지 타입으로 세팅
        m_cOrdealSeaWorldMap.SetOrdealSeaWorld();

        /////////////////////////////////////////
        Coroutine coroutine = StartCoroutine(SingletonTemplate<SceneManager>.Instance.LastTaskCompleted(1.2f));		//<<<코루틴 몇초뒤에 닫을지 튜닝.
        // Load_1 advances the same sequence after setting up the map and starting the
        // scene-manager coroutine with a 1.2 second delay.
        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.ORDEAL_SEA_WORLDMAP_OPEN, null);

        // Ends the loading screen once the map is set.
        SingletonTemplate<LoadingInstance>.Instance.EndLoading(1);
    }

    public override void Close()
    {
        // The map is hidden before base.Close runs.
        m_cOrdealSeaWorldMap.gameObject.SetActive(false);
        base.Close();
    }

    public override void OpenPreUI()
    {
        // Going back is handed entirely to UI_Manager.SerPrev.
        UI_Manager.Instance.SerPrev();
	}

    public void Init()
    {
        // The special reward direction may not be loaded yet, because it is only attached when a
        // special reward exists.
        if (m_cOrdealSeaSpecialRewardDir != null)
        {
            m_cOrdealSeaSpecialRewardDir.Init();
        }
        m_bShowOrdealSeaSpecialRewardDir = false;

        m_nLeftChargeTimerSec = -1;
        // The countdown label stays hidden until Update decides the ship is below its maximum sail
        // points.
        m_lblLeftChargeTime.gameObject.SetActive(false);

        // Auto-sail is disabled and off until SetOrdealSeaWorldUI_Infos decides from the stage
        // data whether it may be used.
        m_cOneBtnInstAutoSail.EventActive = false;
        AutoSail = false;

        m_cOrdealSeaWorldMap.Init();

        m_cContentsTitleLabel.m_lblMessage.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_CONTENTS_ORDEAL_SEA_TITLE");
        // Example: a title printed 300 wide in a panel 240 wide is too long, so the slide label is
        // enabled and scrolls it with MOVE_FIX. A title that fits leaves the slide label disabled.
        if (m_cContentsTitleLabel.m_lblMessage.printedSize.x > m_cContentsTitlePanel.width)
        {
            m_cContentsTitleLabel.enabled = true;
            m_cContentsTitleLabel.SetMessage(UISlideLabel.eSlideType.MOVE_FIX, m_cContentsTitleLabel.m_lblMessage.text, 3, 2, UITweener.Style.Once);        //<<<각각의 UI특성에 맞게 튜닝.
        }
        else
        {
            m_cContentsTitleLabel.enabled = false;
        }
    }

    public void RefreshShipInfo_AfterEnchant()
    {
        // Sail points are refreshed first. If the ship table has no row for the ship id, the ship
        // model keeps its old info.
        RefreshSailPointInfo();

        OrdealShipInfo cOrdealShipInfo = ManagerBase<OrdealSeaTableManager>.getInstance().getItem<OrdealShipInfo>((int)OrdealSeaTableManager.eORDEAL_SEA_TABLE_GROUP.OST_SHIP, UserInfo.getInstance().m_cOrdealShip.m_nShipId);
        if (cOrdealShipInfo == null)
            return;
        m_cOrdealSeaWorldMap.m_cOrdealSeaShip.SetShipInfo(cOrdealShipInfo);
    }

    public void RefreshSailPointInfo()
    {
        // Example: 3 sail points of a maximum of 5 reads "3 / 5".
        m_lblSailPointInfo.text = string.Format("{0} / {1}", UserInfo.getInstance().m_cOrdealShip.sailPoint, UserInfo.getInstance().m_cOrdealShip.m_cOrdealShipInfo.m_shMaxSailPoint);
    }

    public void SetOrdealSeaWorldUI_Infos()
    {
        RefreshSailPointInfo();

        // 오토버튼 
        if (UserInfo.getInstance().m_cCurrentOrdealStage.stage < UserInfo.getInstance().m_cCurrentOrdealStage.maxStage)
        {
            // Any stage below the maximum allows auto-sail.
            m_cOneBtnInstAutoSail.EventActive = true;
        }
        else
        {
            // Example: stage 10 of maxStage 10 with status CURRENT keeps the button enabled. Any
            // other status at the last stage disables it.
            if (UserInfo.getInstance().m_cCurrentOrdealStage.stage == UserInfo.getInstance().m_cCurrentOrdealStage.maxStage
                && UserInfo.getInstance().m_cCurrentOrdealStage.status == OrdealStage.eOrdealStageStatus.CURRENT)
            {
                m_cOneBtnInstAutoSail.EventActive = true;
            }
            else
            {
                m_cOneBtnInstAutoSail.EventActive = false;
            }
        }

        // 시즌 보상
        if (ManagerBase<OrdealSeaTableManager>.getInstance().m_nSeasonRewardUID > 0)
        {
            // Shown whenever the table manager holds a positive season reward UID. The returned
            // popup is not used further here.
            UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(
                UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "UI_FRONT_ORDEAL_SEA_MATCH_SEASON_REWARD_01_MESSAGE",   	//컨텐츠 종료됨.
                true, "UI_FRONT_ORDEAL_SEA_MATCH_SEASON_REWARD_01_BTN01", true, true,
                false, "UI_FRONT_ORDEAL_SEA_MATCH_SEASON_REWARD_01_BTN02", true
            );
        }

        // The special reward direction runs last, after the labels and popups above.
        ShowOrdealSeaSpecialReward();
    }

    public void ShowOrdealSeaSpecialReward()
    {
        ///////////<<Ship통해 특별보상하는 장면>>.
        if (UserInfo.getInstance().m_cCurrentOrdealStage.m_nSpecialRewardUID <= 0)
            return;

        // Loaded only when a special reward exists.
        AttachOrdealSeaSpecialRewardDir();
        if (m_cOrdealSeaSpecialRewardDir == null)
        {
            // If loading failed, the UID is reset to -1 so the same reward is not tried again on
            // the next refresh.
            UserInfo.getInstance().m_cCurrentOrdealStage.m_nSpecialRewardUID = -1;
            return;
        }

        // From here on the reward direction stays shown until the next Init.
        m_bShowOrdealSeaSpecialRewardDir = true;
        // The gacha row is passed on as looked up, without a null check here.
        GachaInfo cGachaInfo = ManagerBase<GachaInfoManager>.getInstance().getItem<GachaInfo>(UserInfo.getInstance().m_cCurrentOrdealStage.m_nSpecialRewardUID);
        m_cOrdealSeaSpecialRewardDir.ShowRewardInfo(cGachaInfo);
        //////////////////////
        UserInfo.getInstance().m_cCurrentOrdealStage.m_nSpecialRewardUID = -1;
    }

    public void ShowOrdealSeaEvent(int _nUID)
    {
        // The event direction object is loaded on first use. A failed load skips the event
        // entirely.
        AttachOrdealSeaEvent();
        if (m_cOrdealSeaEvent == null)
            return;

        Coroutine coroutine = StartCoroutine(EventDirection(_nUID));
    }

    IEnumerator EventDirection(int _nUID)
    {
        // The ship's event marker shows for one second before the event info is looked up.
        m_cOrdealSeaWorldMap.m_cOrdealSeaShip.ShowEvent(true);
        yield return new WaitForSeconds(1f);
        m_cOrdealSeaWorldMap.m_cOrdealSeaShip.ShowEvent(false);
        OrdealEventInfo cOrdealEventInfo = ManagerBase<OrdealSeaTableManager>.getInstance().getItem<OrdealEventInfo>((int)OrdealSeaTableManager.eORDEAL_SEA_TABLE_GROUP.OST_EVENT, _nUID);
        // An unknown event UID ends the coroutine after the marker, with no event shown.
        if (cOrdealEventInfo == null)
            yield break;

        //Event이후의 알림은 Scene에서 처리함..이벤트 순서 기다려야 했음.
        m_cOrdealSeaEvent.ShowOrdealSeaEvent(cOrdealEventInfo); //각각의 기능을 쪼개서 편안하게 볼 수 있도록 했음.
    }

    public void ShowOrdealSeaFirstClearRewardInfo(string _strAchieveKey)
    {
        // A null key shows nothing and loads nothing.
        if (_strAchieveKey == null)
            return;

        AttachOrdealSeaFirstClearRewardInfo();
        if (m_cOrdealSeaFirstClearRewardInfoPopup == null)
            return;

        m_cOrdealSeaFirstClearRewardInfoPopup.ShowRewardInfo(_strAchieveKey);
    }

    public void AfterRewardRefreshSlot(int _nSlotIdx)
    {
        // An index with no slot is ignored silently.
        UIOrdealSeaStageSlot cSlot = m_cOrdealSeaWorldMap.GetStageSlot(_nSlotIdx);
        if (cSlot != null)
        {
            cSlot.RefreshFirstClearState();
        }
    }

    
    public void ShowGuildMemberList(List<ContentsGuildMemberUIInfo> _cGuildMemberList)
    {
        AttachContentsGuildMemberInfoPop();
        // Activated before filling, so the list is set on a visible popup.
        m_cOrdealSeaGuildMemberInfoPop.gameObject.SetActive(true);
        m_cOrdealSeaGuildMemberInfoPop.SetContentsGuildMemberInfoList(_cGuildMemberList);
    }

    ////////////////////////////////<< AutoSail >>////////////////////////////////
    private void OnAutoSail_On(GameObject _gObjsender)
    {
        // Ignored while already auto-sailing, so the confirmation popup cannot open twice.
        if (AutoSail == true)
            return;

        string strContent = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_FRONT_ORDEAL_SEA_MATCH_AUTO_SAIL_CHARGE_MESSAGE"); //"{0} col로 자동으로 항해 하시겠습니까?";
        
        CostInfo cCostInfo = ManagerBase<CostManager>.getInstance().getItem<CostInfo>((int)CostManager.eCOST_TAG.ORDEAL_SEA, (int)CostManager.eCOST_SUB.ORDEAL_SEA_SAIL);
        // If the cost row is missing, the message is shown unformatted with its placeholder.
        // Example: a cost of 100 replaces the placeholder with 100.
        if (cCostInfo != null)
            strContent = string.Format(strContent, cCostInfo.m_nCost);

        UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(
            UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, strContent, 
            false, "UI_SCHEDULE_14", true, true,
            true, "UI_SCHEDULE_15", true
        );

        if (cPopup != null)
        {
            // The No handler is bound to the first button and the Yes handler to the second,
            // matching the BTN_NO and BTN_YES names.
            cPopup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "BTN_NO", "BTN_YES");        //<<<버튼이름은 각각 알맞는 텍스트 처리.
            cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, new BaseDelegate.delegateFunc(EventAutoSailPopup_No), new BaseDelegate.delegateFunc(EventAutoSailPopup_Yes));
        }
    }

    private void EventAutoSailPopup_Yes(params object[] _arglist)
    {
        // The flag goes on first, which also shows the off-button, and then the map starts
        // sailing.
        AutoSail = true;
        m_cOrdealSeaWorldMap.AutoSailStart();
    }

    private void EventAutoSailPopup_No(params object[] _arglist)
    {
        AutoSail = false;               //<<<안했기때문에 끔.
        // Only the No path closes the common popup here.
        UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
    }

    private void OnAutoSail_Off(GameObject _gObjsender)
    {
        // Ignored when auto-sail is already off, so AutoSailEnd is not called twice.
        if (AutoSail == false)
            return;

        AutoSail = false;
        m_cOrdealSeaWorldMap.AutoSailEnd();
    }
    ////////////////////////////////////////////////////////////////////////////////
    
    private void OnCenterShipView(GameObject _gObjsender)
    {
        // Centres the view on the current stage, then refreshes the ship display.
        m_cOrdealSeaWorldMap.SetCurrentView(UserInfo.getInstance().m_cCurrentOrdealStage.stage);
        m_cOrdealSeaWorldMap.SetShipInfo(true);
    }

    private void OnShowReward(GameObject _gObjsender)
    {
        m_cOrdealSeaRewardListPopup.OpenPopup();
    }

    private void OnExit(GameObject _gObjsender)
    {
        // Leaving this screen opens the main lobby view.
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_MAIN_LOBBY, false);
    }

    private void OnTouchEventBlock(GameObject _gObjsender)
    {
    }

    public override void OnDestroy()
    {
        // Releases the attached map, event object and guild popup, then the inspector-set widgets,
        // each through Common.Util.Del by reference, before base.OnDestroy runs.
        Common.Util.Del<UIOrdealSeaWorldMap>(ref m_cOrdealSeaWorldMap);
        Common.Util.Del<UIOrdealSeaEvent>(ref m_cOrdealSeaEvent);
        Common.Util.Del<UIContentsGuildMemberInfoPop>(ref m_cOrdealSeaGuildMemberInfoPop);

        Common.Util.Del<UIOrdealSeaRewardListPopup>(ref m_cOrdealSeaRewardListPopup);
        Common.Util.Del<UIPanel>(ref m_cContentsTitlePanel);
        Common.Util.Del<UISlideLabel>(ref m_cContentsTitleLabel);
        Common.Util.Del<UILabel>(ref m_lblSailPointInfo);
        Common.Util.Del<UILabel>(ref m_lblLeftChargeTime);

        base.OnDestroy();
    }

}
