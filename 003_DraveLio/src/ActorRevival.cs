/*
 * Runs a one-time paid revival of a fallen actor. SetActorRevival pauses the game, looks up the
 * cost and opens a confirmation popup whose buttons lead to CallBack_RevivalCancel or
 * CallBack_Revival. Confirming checks the static revival limit and the player's balance, then
 * sends a network packet. The packet's success handler logs the cost, loads the revival direction,
 * hides the revival UI, unpauses, revives the actor and raises the shared counter. RevivalState
 * finishes the flow after success. Cancel, error and finish paths end in Terminate, which destroys
 * the host GameObject.
 */
using UnityEngine;
using App.StaticHolders;

public class ActorRevival : MonoBehaviour 
{
    #region Define
    /// <summary>
    /// Compared against REVIVAL_COUNT in IsRevivalAble; with 1, the first successful revival
    /// already makes IsRevivalAble false.
    /// </summary>
    static private int LIMIT_REVIVAL_COUNT = 1;
    #endregion

    /// <summary>
    /// Static, so every instance shares it and Terminate leaves it as it is; within this class it
    /// only goes up, in RevivalSuccess.
    /// </summary>
    static public int REVIVAL_COUNT = 0;

    private ObjectActor m_cRevivalActor = null;     // 부활 대상

    /// <summary>
    /// Fetched once in SetActorRevival; when null, setup stops, and the balance check and the cost
    /// log are skipped.
    /// </summary>
    private CostInfo m_cCostInfo = null;
    /// <summary>
    /// Filled through the out parameter of the prefab load in RevivalSuccess.
    /// </summary>
    private Revival_Base m_cRevivalDirection = null;

    private GameObject m_gObjRevivalUI = null;      // 부활 성공 시 비활성화

    public ObjectActor Actor
    {
        get { return m_cRevivalActor; }
    }

    /// <summary>
    /// True only while the count is below the limit and the game mode is NORMAL; with limit 1,
    /// count 0 gives true and count 1 gives false.
    /// </summary>
    static public bool IsRevivalAble
    {
        get { return (REVIVAL_COUNT < LIMIT_REVIVAL_COUNT && GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL); }
    }

    /// <summary>
    /// Entry point: stores the actor first so the later callbacks can reach it, then sets the
    /// global pause while the popup is up.
    /// </summary>
    public void SetActorRevival( ObjectActor _cActor, GameObject _gRevivalUI )
    {
        m_cRevivalActor = _cActor;

        // 부활 알림 및 코스트 확인 - 게임일시 정지
        GlobalVariables.g_bIsPause = true;

        // The message is formatted with the actor's character name.
        string strMsg = string.Format( StringTable.Get(93757), _cActor.m_cCharInfo.m_strName );
        m_cCostInfo = CostManager.getInstance().getItem<CostInfo>( 0, 
                                                                   4, 
                                                                   null );
        // With no cost info no popup opens and the component destroys itself at once.
        if ( m_cCostInfo == null )
        {
            Terminate();
            return;
        }

        UIPopup_Searching cPopup = UI_Manager.Instance.OpenGoodsIconPopup(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(StringTable.Get(62017)),
            strMsg,
            MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(StringTable.Get(93766)),
            m_cCostInfo.m_nCost,
            m_cCostInfo.m_eCostType,
            false, true);
        // Cancel and confirm are wired to the two buttons; also assigning m_dgSetClose makes
        // closing the popup any other way act as cancel.
        cPopup.SetButton(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(StringTable.Get(47736)), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(StringTable.Get(47741)), CallBack_RevivalCancel, CallBack_Revival);
        cPopup.m_dgSetClose = CallBack_RevivalCancel;

        // Only the first UI object passed is kept; a later call with a different object leaves the
        // stored one in place. RevivalSuccess hides this object.
        if ( m_gObjRevivalUI == null )
            m_gObjRevivalUI = _gRevivalUI;
    }

    /// <summary>
    /// Shared end of every refusal: clears the pause and destroys this component; each error popup
    /// also uses it for both its button and its close.
    /// </summary>
    private void CallBack_RevivalCancel( params object[] _arglist )
    {
        GlobalVariables.g_bIsPause = false;

        Terminate();
    }

    /// <summary>
    /// Confirm handler: checks IsRevivalAble again at press time, then the balance, and only then
    /// sends the request.
    /// </summary>
    private void CallBack_Revival( params object[] _arglist )
    {
        // 부활 확인
        if ( !IsRevivalAble )
        {
            // Limit reached or mode not NORMAL: a one-button notice whose button and close both
            // lead to cancel.
            UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(
                                                UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 
                                                StringTable.Get(93789),
                                                true,
                                                string.Empty,
                                                true, true, false,
                                                StringTable.Get(93824),
                                                true );
            cPopup.SetBtnEvent( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, CallBack_RevivalCancel );
            cPopup.m_dgSetClose = CallBack_RevivalCancel;

            return;
        }

        // 재화 확인
        if ( m_cCostInfo != null && UserInfo.getInstance().m_cAccountInfo != null )
        {
            // The balance check only runs when both cost info and account info exist; otherwise
            // the request is sent unchecked. For cash, a cost of 50 against 30 cash stops here
            // with a notice.
            if(m_cCostInfo.m_eCostType == COMMONTYPE.eCOSTTYPE.CASH)
            {
                if( UserInfo.getInstance().m_cAccountInfo.cash < m_cCostInfo.m_nCost )
                {
                    // 캐쉬 부족
                    UI_Manager.Instance.LoadView( eUI_InstanceType.EUI_POPUP_LOCAL );
                    // Loads the local popup view and sets its sound key before the notice opens.
                    UIPopup_Local popupCommon = UI_Manager.Instance.GetUI_Script<UIPopup_Local>( eUI_InstanceType.EUI_POPUP_LOCAL );
                    if(popupCommon) { popupCommon.m_strSoundKey = "Common"; }

                    //캐쉬 구매 팝업
                    UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup( 
                                                  UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 
                                                  StringTable.Get(93843),
                                                  true,
                                                  string.Empty,
                                                  true, true, false,
                                                  StringTable.Get(93874),
                                                  true );
                    cPopup.SetBtnEvent( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, CallBack_RevivalCancel );
                    cPopup.m_dgSetClose = CallBack_RevivalCancel;

                    return;
                }
            }
            else if(m_cCostInfo.m_eCostType == COMMONTYPE.eCOSTTYPE.GOLD)
            {
                if( UserInfo.getInstance().m_cAccountInfo.cash < m_cCostInfo.m_nCost )
                {
                    // 골드 부족
                    UI_Manager.Instance.LoadView( eUI_InstanceType.EUI_POPUP_LOCAL );
                    UIPopup_Local popupCommon = UI_Manager.Instance.GetUI_Script<UIPopup_Local>( eUI_InstanceType.EUI_POPUP_LOCAL );
                    if(popupCommon) { popupCommon.m_strSoundKey = "Common"; }
                    
                    // Same notice pattern as the cash branch, with its own message strings; its
                    // button and close both cancel.
                    UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup( 
                                                              UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, 
                                                              StringTable.Get(93901),
                                                              true,
                                                              string.Empty,
                                                              true, true, false,
                                                              StringTable.Get(93932),
                                                              true );
                    cPopup.SetBtnEvent( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, CallBack_RevivalCancel );
                    cPopup.m_dgSetClose = CallBack_RevivalCancel;

                    return;
                }
            }
        }

        // Fail and success delegates are registered under the same key before sendPacket, so the
        // reply is routed to RevivalFail or RevivalSuccess.
        SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(StringTable.Get(41033), RevivalFail);
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(StringTable.Get(41033), RevivalSuccess);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket(StringTable.Get(41033));
    }

    /// <summary>
    /// Server failure: shows a notice whose button and close both cancel, which clears the pause
    /// and destroys this component.
    /// </summary>
    public void RevivalFail(params object[] _agrlist)
    {
        UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, StringTable.Get(93959), true,
                    string.Empty,
                    true, true, false, StringTable.Get(47438), true);
        cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, CallBack_RevivalCancel);
        cPopup.m_dgSetClose = CallBack_RevivalCancel;
    }

    /// <summary>
    /// Does nothing without a target actor. Otherwise, in order: log the cost, load the direction,
    /// hide the revival UI, unpause, raise g_bRevivalDirection, apply the actor's revival values,
    /// then count the revival.
    /// </summary>
    public void RevivalSuccess(params object[] _agrlist)
    {
        if ( m_cRevivalActor == null )
            return;

        // 부활 비용 로그 전송
        if ( m_cCostInfo != null && UserInfo.getInstance().m_cAccountInfo != null )
            SendLog.SL_InGameRevival( m_cCostInfo.m_eCostType, m_cCostInfo.m_nCost );

        // 부활 연출 생성
        GameObject cDirection = Common.Util.LoadGameObjectWithScript<Revival_Base>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_COMMON, 
                                                                                    out m_cRevivalDirection, 
                                                                                    null,
                                                                                    "Prefab/Direction/Revivel/Revival_Base",
                                                                                    "Revival_Base",
                                                                                    false);
        // Passes this instance to the direction script when the load produced one.
        if ( m_cRevivalDirection != null )
            m_cRevivalDirection.StartRevivalDirection( this );

        // Moves the loaded direction object and all its children to the named layer.
        if ( cDirection != null )
            Common.Util.setLayerRecursively( cDirection, LayerMask.NameToLayer("EditorOnly"), true );

        // 부활 버튼 및 게임 일시정지 오브젝트 비활성화
        if ( m_gObjRevivalUI != null )
            m_gObjRevivalUI.SetActive(false);

        // 게임 일시 정지 해제
        GlobalVariables.g_bIsPause = false;

        // 부활 연출 활성화
        GlobalVariables.g_bRevivalDirection = true;

        // 액터 부활 상태 적용
        m_cRevivalActor.RevivalActorValue();

        // 부활 카운트
        ++REVIVAL_COUNT;

        // 부활 가능한 카운트를 넘으면 부활 버튼 숨김 처리 요청
        if ( !IsRevivalAble )
        {
            // Once the limit is reached, every non-null skill icon is told to disable its revival
            // UI.
            for(int i = 0; i < InGameLoader.m_cInGameMain.SkillIconList.Length; ++i)
            {
                if(InGameLoader.m_cInGameMain.SkillIconList[i] != null)
                {
                    if(InGameLoader.m_cInGameMain.SkillIconList[i] != null)
                    {
                        InGameLoader.m_cInGameMain.SkillIconList[i].RevivalUIDisable();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finishes after the direction: applies the actor's revival state, clears the flag raised in
    /// RevivalSuccess, re-enables the team skill button if there is one, then destroys this
    /// component. Needs m_cRevivalActor set first, or the first call throws.
    /// </summary>
    public void RevivalState()
    {
        m_cRevivalActor.RevivalActorState();

        GlobalVariables.g_bRevivalDirection = false;

        // 팀 스킬 버튼 활성화
        if( InGameLoader.m_cInGameMain.m_cTeamSkillDirection != null )
            InGameLoader.m_cInGameMain.m_cTeamSkillDirection.EnableBtn();

        Terminate();
    }

    /// <summary>
    /// Destroys the whole GameObject that holds this component, not just the component; Unity
    /// removes it at the end of the frame.
    /// </summary>
    private void Terminate()
    {
        Destroy( gameObject );
    }
}
