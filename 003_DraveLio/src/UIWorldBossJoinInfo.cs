/*
 * Shows the world boss entry screen: the boss's attribute-tinted background, its stats, a 3D model
 * of the boss, and a scrollable list of reward items, plus buttons that create or join a room over
 * TCP. Open clears leftover room users, then, only when the boss info has changed, destroys the
 * old model and slots and queues LoadBossInfo and LoadRewards on InOrderDelegateManager, each
 * handing control on with CallNext. The reward list is built from several data tables keyed by
 * item UID, and each slot object is named by its UID so items can be matched back to slots. The
 * instance registers with TCPRecver in Awake and unregisters in OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIWorldBossJoinInfo : UIBaseInstance, IWorldBossContents {
    public UISprite m_sprBG_1;
    public UISprite m_sprBG_2;
    /// <summary>
    /// Darker background tints, indexed by the boss attribute minus one; entry order must match the
    /// attribute enum values 1 through 6.
    /// </summary>
    private static Color[] BG_1_COLOR = new Color[]
    {
        new Color( 24 / 255f, 50 / 255f, 34 / 255f ),
            new Color( 22 / 255f, 41 / 255f, 63 / 255f ),
            new Color( 48 / 255f, 27 / 255f, 23 / 255f ),
            new Color( 63 / 255f, 22 / 255f, 27 / 255f ),
            new Color( 63 / 255f, 44 / 255f, 22 / 255f ),
            new Color( 53 / 255f, 33 / 255f, 53 / 255f )
    };
    /// <summary>
    /// Lighter tints for the second background sprite, indexed the same way as BG_1_COLOR so both
    /// sprites use one attribute row.
    /// </summary>
    private static Color[] BG_2_COLOR = new Color[]
    {
        new Color( 28 / 255f, 95 / 255f, 54 / 255f ),
            new Color( 36 / 255f, 77 / 255f, 124 / 255f ),
            new Color( 97 / 255f, 51 / 255f, 42 / 255f ),
            new Color( 119 / 255f, 30 / 255f, 41 / 255f ),
            new Color( 137 / 255f, 132 / 255f, 59 / 255f ),
            new Color( 99 / 255f, 58 / 255f, 128 / 255f )
    };


    public GameObject m_gObjBossCharacterParent;
    public GameObject m_gObjOriginReward;
    public UIScrollView m_cScrollView;
    public UITable m_cTable;
    public UILabel m_lblGold;
    public UILabel m_lblTotalJoinCount;

    public UISprite m_sprElement;
    public UILabel m_lblMonsterName;
    public UILabel m_lblTimer;
    public UILabel m_lblLevel;
    public UILabel m_lblAttackValue;
    public UILabel m_lblJoinCount;
    public UILabel m_lblLimitTimer;


    /// <summary>
    /// Boss info the screen was last built for; Open compares it by reference with
    /// GlobalVariables.g_cWorldBossInfo to decide whether to rebuild.
    /// </summary>
    private WorldBossInfo m_cWorldBossInfo = null;
    /// <summary>
    /// Boss model created under m_gObjBossCharacterParent; destroyed in Open before a new one is
    /// loaded.
    /// </summary>
    private GameObject m_gObjBoss = null;

    /// <summary>
    /// Reward slots created by SetWorldBossReward; their GameObjects are destroyed and the list
    /// cleared when the boss changes.
    /// </summary>
    private List<UIRewardTypeSlot> m_cSlotList = new List<UIRewardTypeSlot>();

    public override void Awake() {
        m_eUI_InstanceType = eUI_InstanceType.EUI_WORLD_BOSS_JOIN_INFO;
        base.Awake();

        // Registers this screen so TCPRecver can reach it as the join-info contents; OnDestroy
        // removes the same key.
        SingletonTemplate<TCPRecver>.Instance.SetWorldBossContents( eWORLD_BOSS_CONTENTS.WORLDBOSS_JOININFO, this );
    }

    public override void Start() {
        base.Start();
    }

    public override void Open() {
        // Open is ignored unless the UI manager has already switched its current instance to this
        // screen.
        if( UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_WORLD_BOSS_JOIN_INFO ) {
            return;
        }

        //월드보스 방 입장했던 데이터가 지워지지 않아서 들어있었다. 새로 모두 싹 지우고 초기화 해줌.
        SingletonTemplate<GlobalGameObject>.Instance.ClearTCP_User();
        SingletonTemplate<TCPInstance>.Instance.ClearReadyUser();

        base.Open();

        // Shows the player's used join count against the default limit, e.g. 2 of 3.
        m_lblTotalJoinCount.text = string.Format( StringsManager.Instance.getStrings(112), UserInfo.getInstance().WorldBossJoinCount,Settings.DEFAULT_WORLDBOSS_JOIN_COUNT);

        // Same boss as before means the model and slots already on screen are still valid, so the
        // rebuild below is skipped entirely.
        if( this.m_cWorldBossInfo != GlobalVariables.g_cWorldBossInfo ) {
            GameObject.DestroyImmediate( this.m_gObjBoss );

            for( int i = 0; i < this.m_cSlotList.Count; i++ ) {
                GameObject.DestroyImmediate( this.m_cSlotList[i].gameObject );
            }

            this.m_cSlotList.Clear();
        }
        else {
            return;
        }

        if ( null != GlobalVariables.g_cWorldBossInfo )
        {
            // Attribute values start at 1, so an attribute of 3 selects index 2 in both colour
            // tables.
            int nIdx = (int)GlobalVariables.g_cWorldBossInfo.m_eAttr - 1;
            m_sprBG_1.color = BG_1_COLOR[nIdx];
            m_sprBG_2.color = BG_2_COLOR[nIdx];
        }

        // Boss info runs first and rewards second; each step calls CallNext itself, so the next
        // step starts only when the previous one hands on.
        SingletonTemplate<InOrderDelegateManager>.Instance.SetDelegateList( eInOrderType.WORLDBOSS_JOIN_INFO, new InOrderDelegateBase.delegateFunc[] {
            this.LoadBossInfo,
            this.LoadRewards
        } );

        // Starts the queued sequence with LoadBossInfo.
        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext( eInOrderType.WORLDBOSS_JOIN_INFO );
    }

    /// <summary>
    /// Fills the boss labels and starts loading its model, or with no boss info loads a fixed
    /// monster from MonsterManager as a placeholder, then advances the in-order sequence.
    /// </summary>
    public void LoadBossInfo( params object[] _arglist ) {
        if( null != GlobalVariables.g_cWorldBossInfo ) {
            m_sprElement.spriteName = UI_Manager.Instance.GetAttributeImageName( GlobalVariables.g_cWorldBossInfo.m_eAttr );

            m_lblMonsterName.text = GlobalVariables.g_cWorldBossInfo.m_strName;
            m_lblTimer.text = string.Format( "{0} {2}{3}", 1, StringsManager.Instance.getStrings( 206 ), 2, StringsManager.Instance.getStrings( 207 ) );
            m_lblLevel.text = GlobalVariables.g_cWorldBossInfo.m_nLevel.ToString();
            m_lblAttackValue.text = Common.Util.GetCommaString( GlobalVariables.g_cWorldBossInfo.m_nScore );
            m_lblGold.text = Common.Util.GetCommaString( GlobalVariables.g_cWorldBossInfo.m_nGameMoney );
            m_lblJoinCount.text = string.Format( StringsManager.Instance.getStrings( 208 ), GlobalVariables.g_cWorldBossInfo.m_nMaxPeople.ToString() );

            //보스 몬스터 로딩하기
            int nMin = (int)(GlobalVariables.g_cWorldBossInfo.m_nLimitPlayTime / 60.0f);
            // Splits the limit into minutes and seconds, e.g. 150 gives 2 minutes and 30 seconds.
            int nSec = (int)(GlobalVariables.g_cWorldBossInfo.m_nLimitPlayTime % 60.0f);
            m_lblLimitTimer.text = string.Format( StringsManager.Instance.getStrings( 157 ), nMin, nSec ); //최대 {0}분{1}초 동안 전투

            // The loading indicator is ended by CharacterObjectLoad after the model appears, or by
            // CloseWorldBoss when the screen is left.
            SingletonTemplate<LoadingInstance>.Instance.StartLoading( false );
            // Coroutines cannot start on an inactive object, so the model is loaded only while
            // this screen is active.
            if( this.gameObject.activeSelf ) {
                base.StartCoroutine( this.CharacterObjectLoad() );
            }
        }
        else {
            MonsterInfo cInfo = ManagerBase<MonsterManager>.getInstance().getItem<MonsterInfo>( 0, 11220523, null );

            this.m_gObjBoss = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, this.m_gObjBossCharacterParent, cInfo.getResPath( 0 ), "Boss", false );
            Common.Util.setLayerRecursively( this.m_gObjBoss, LayerMask.NameToLayer( "UI" ) );
            bool rv = Common.Util.playAnimation( this.m_gObjBoss, eANIMATIONCLIP.Idle_001 );
        }

        // Hands control to LoadRewards.
        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext( eInOrderType.WORLDBOSS_JOIN_INFO );
    }

    /// <summary>
    /// Waits a tenth of a second, then loads the boss model from the graphic asset bundle under the
    /// parent, moves it to the UI layer so the UI camera renders it, and plays its idle clip.
    /// </summary>
    IEnumerator CharacterObjectLoad() {
        // The screen may have been hidden since the coroutine was queued; stop without loading in
        // that case.
        if( !this.gameObject.activeSelf ) {
            yield break;
        }

        yield return new WaitForSeconds( 0.1f );

        this.m_gObjBoss = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, this.m_gObjBossCharacterParent, GlobalVariables.g_cWorldBossInfo.getResPath( 0 ), "Boss", false );
        Common.Util.setLayerRecursively( this.m_gObjBoss, LayerMask.NameToLayer( "UI" ) );
        bool rv = Common.Util.playAnimation( this.m_gObjBoss, eANIMATIONCLIP.Idle_001 );

        SingletonTemplate<LoadingInstance>.Instance.EndLoading( false );
    }

    /// <summary>
    /// Builds the reward list and then advances the sequence, which has no further steps queued
    /// after this one.
    /// </summary>
    public void LoadRewards( params object[] _arglist ) {
        SetWorldBossReward();

        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext( eInOrderType.WORLDBOSS_JOIN_INFO );
    }

    /// <summary>
    /// Creates one slot per distinct item UID from two sources: the boss's own reward pattern, then
    /// reward pattern groups resolved through RewardManager and back into WorldBossManager.
    /// aUsedArray holds every UID already given a slot and is later used to fetch item data.
    /// </summary>
    void SetWorldBossReward()
    {
        WorldBossRewardInfo cRewardList = ManagerBase<WorldBossManager>.getInstance().getItem<WorldBossRewardInfo>( 1, GlobalVariables.g_cWorldBossInfo.m_nRewardPatternID, null );
        List<int> aUsedArray = new List<int>();

        if ( null != cRewardList )
        {
            List<WorldBossRewardInfo.RewardElement> aReward = cRewardList.DateAllData();
            for ( int i = 0; i < aReward.Count; ++i )
            {
                // Non-positive UIDs are empty reward entries and get no slot.
                if (  aReward[i].m_nItemUID <= 0 )
                {
                    continue;
                }

                // Only entries of the default reward type are shown, and a UID listed twice gets
                // one slot.
                if( aReward[i].m_eRewardType != default( COMMONTYPE.eREWARDTYPE ) || aUsedArray.Contains( aReward[i].m_nItemUID ) ) {
                    continue;
                }

                // Copies the template slot; the copy is activated below, so the template may stay
                // hidden.
                GameObject gObjSlot = MonoBehaviour.Instantiate( this.m_gObjOriginReward ) as GameObject;

                gObjSlot.transform.parent = this.m_cTable.gameObject.transform;
                gObjSlot.transform.localScale = Vector3.one;
                gObjSlot.transform.localPosition = Vector3.zero;
                gObjSlot.SetActive( true );

                // The slot name is its item UID, which is how the item lookup at the end finds the
                // slot again.
                gObjSlot.name = aReward[i].m_nItemUID.ToString();
                aUsedArray.Add( aReward[i].m_nItemUID );

                UIRewardTypeSlot script = gObjSlot.GetComponent<UIRewardTypeSlot>();
                if( script != null ) {
                    this.m_cSlotList.Add( script );
                }

            }
        }

        // Second source: the boss's reward group UIDs, looked up in WorldBossManager table 2.
        List<int> uidList = GlobalVariables.g_cWorldBossInfo.GetRewardGroupUIDs();

        Dictionary<int, WorldBossRewardPatternGroupInfo> groupInfoDic = ManagerBase<WorldBossManager>.getInstance().getItems<int, WorldBossRewardPatternGroupInfo>( uidList, 2 );
        Dictionary<int, WorldBossRewardPatternGroupInfo>.Enumerator etorGInfoDic = groupInfoDic.GetEnumerator();
        List<int> ruidList = new List<int>();

        while( etorGInfoDic.MoveNext() ) {
            KeyValuePair<int, WorldBossRewardPatternGroupInfo> pair = etorGInfoDic.Current;

            // Collects each group's positive reward UIDs for the RewardManager lookup.
            for( int i = 0;i < pair.Value.GetAllData().Count;i++ ) {
                if( pair.Value.GetAllData()[i] <= 0 ) {
                    continue;
                }

                ruidList.Add( pair.Value.GetAllData()[i] );
            }
        }

        Dictionary<int, RewardInfo> rewardInfoDic = ManagerBase<RewardManager>.getInstance().getItems<int, RewardInfo>( ruidList, 1 );
        Dictionary<int, RewardInfo>.Enumerator etorRewTbl = rewardInfoDic.GetEnumerator();
        List<int> itemUIDList = new List<int>();

        while( etorRewTbl.MoveNext() ) {
            KeyValuePair<int, RewardInfo> pair = etorRewTbl.Current;

            // Collects the UIDs inside every reward entry, skipping non-positive ones.
            for( int i = 0;i < pair.Value.getRewardList().Count;i++ ) {
                if( pair.Value.getRewardList()[i].m_nUID <= 0 ) {
                    continue;
                }

                itemUIDList.Add( pair.Value.getRewardList()[i].m_nUID );
            }
        }

        // Those UIDs are looked up as world boss reward patterns in table 1, the same table used
        // for the boss's own pattern above.
        Dictionary<int, WorldBossRewardInfo> wordBossRewardInfoDic = ManagerBase<WorldBossManager>.getInstance().getItems<int, WorldBossRewardInfo>( itemUIDList, 1 );
        Dictionary<int, WorldBossRewardInfo>.Enumerator etorBossTbl = wordBossRewardInfoDic.GetEnumerator();

        while( etorBossTbl.MoveNext() ) {

            KeyValuePair<int, WorldBossRewardInfo> pair = etorBossTbl.Current;


            List<WorldBossRewardInfo.RewardElement> aReward = pair.Value.DateAllData();
            for( int i = 0;i < aReward.Count;++i ) {
                if( aReward[i].m_nItemUID <= 0 ) {
                    continue;
                }

                // Same filter as the first pass, and because aUsedArray is shared, items already
                // shown from the boss's own pattern are not added again.
                if( aReward[i].m_eRewardType != default( COMMONTYPE.eREWARDTYPE ) ||
                    aUsedArray.Contains( aReward[i].m_nItemUID ) ) {
                    continue;
                }

                GameObject gObjSlot = MonoBehaviour.Instantiate( this.m_gObjOriginReward ) as GameObject;

                gObjSlot.transform.parent = this.m_cTable.gameObject.transform;
                gObjSlot.transform.localScale = Vector3.one;
                gObjSlot.transform.localPosition = Vector3.zero;
                gObjSlot.SetActive( true );

                gObjSlot.name = aReward[i].m_nItemUID.ToString();
                aUsedArray.Add( aReward[i].m_nItemUID );

                UIRewardTypeSlot script = gObjSlot.GetComponent<UIRewardTypeSlot>();
                if( script != null ) {
                    this.m_cSlotList.Add( script );
                }
            }
        }

        // Fetches item data for every slotted UID and fills the slot whose name equals the item's
        // UID; items with no matching slot are left out.
        Dictionary<int, ItemBase> itemDic = ManagerBase<ItemManager>.getInstance().getItems( aUsedArray );
        Dictionary<int, ItemBase>.Enumerator etor = itemDic.GetEnumerator();

        while( etor.MoveNext() ) {
            KeyValuePair<int, ItemBase> kvp = etor.Current;
            UIRewardTypeSlot cSlot = this.m_cSlotList.Find( ( _slot ) => { return _slot.gameObject.name.Equals( kvp.Value.m_nUID.ToString() ); } );
            if( cSlot != null ) {
                cSlot.SetSlot( kvp.Value );
            }
        }

        // Lays out the new slots in the table and scrolls back to the start after the list
        // changes.
        this.m_cTable.Reposition();
        this.m_cScrollView.ResetPosition();
    }

    public override void Close() {
        base.Close();
    }

    /// <summary>
    /// Going back from this screen runs the world boss close routine instead of a plain close.
    /// </summary>
    public override void OpenPreUI() {
        this.CloseWorldBoss();
    }

    /// <summary>
    /// Hides any loading indicator still shown, returns to the previous UI, and stops the
    /// model-loading coroutine if it is still waiting.
    /// </summary>
    private void CloseWorldBoss() {
        SingletonTemplate<LoadingInstance>.Instance.EndLoading( false );
        UI_Manager.Instance.SerPrev();
        StopAllCoroutines();
    }

    public void Init() {

    }

    /// <summary>
    /// Refuses to create a room once the join count reaches the limit; otherwise shows a searching
    /// popup whose button cancels the connection and connects half a second later.
    /// </summary>
    public void OnCreateRoom( GameObject _gObjsender ) {
        if( UserInfo.getInstance().WorldBossJoinCount >= Settings.DEFAULT_WORLDBOSS_JOIN_COUNT ) {
            UIPopup_Default cDefaultPopup = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, StringsManager.Instance.getStrings( 209 ), true, StringsManager.Instance.getStrings( 210 ), true, true, false, StringsManager.Instance.getStrings( 23 ), true );
            return;
        }

        UIPopup_Searching popup = UI_Manager.Instance.OpenGoodsIconPopup( StringsManager.Instance.getStrings( 62 ), StringsManager.Instance.getStrings( 201 ), StringsManager.Instance.getStrings( 202 ), 0, COMMONTYPE.eCOSTTYPE.UNKNOWN, true );
        popup.SetButton( StringsManager.Instance.getStrings( 200 ), ConnectCancel );

        // The delay lets the searching popup appear before the connection starts.
        Invoke( "StartCreateRoom", 0.5f );
    }

    /// <summary>
    /// Connects to the game server and tells TCPInstance to create a room once connected.
    /// </summary>
    public void StartCreateRoom() {
        SingletonTemplate<TCPInstance>.Instance.Connect( TCPInstance.STR_TCP_IP, TCPInstance.USHORT_TCP_PORT, eTODO_TYPE.CONNECT_CREATEROOM );
        // Cancels any other pending calls of this method queued by repeated button presses.
        CancelInvoke( "StartCreateRoom" );
    }

    /// <summary>
    /// Same checks and popup as OnCreateRoom, but the delayed connection joins an existing room.
    /// </summary>
    public void OnEnterRoom( GameObject _gObjsender ) {
        if( UserInfo.getInstance().WorldBossJoinCount >= Settings.DEFAULT_WORLDBOSS_JOIN_COUNT ) {
            UIPopup_Default cDefaultPopup = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, StringsManager.Instance.getStrings( 209 ), true, StringsManager.Instance.getStrings( 210 ), true, true, false, StringsManager.Instance.getStrings( 23 ), true );
            return;
        }

        UIPopup_Searching popup = UI_Manager.Instance.OpenGoodsIconPopup( StringsManager.Instance.getStrings( 62 ), StringsManager.Instance.getStrings( 201 ), StringsManager.Instance.getStrings( 202 ), 0, COMMONTYPE.eCOSTTYPE.UNKNOWN, true );
        popup.SetButton( StringsManager.Instance.getStrings( 200 ), ConnectCancel );

        Invoke( "StartEnterRoom", 0.5f );
    }

    public void StartEnterRoom() {
        // Connects and tells TCPInstance to join a room once connected.
        SingletonTemplate<TCPInstance>.Instance.Connect( TCPInstance.STR_TCP_IP, TCPInstance.USHORT_TCP_PORT, eTODO_TYPE.CONNECT_JOINROOM );
        CancelInvoke( "StartEnterRoom" );
    }

    /// <summary>
    /// Bound to the searching popup's button; drops the TCP connection, whether it is still
    /// connecting or already connected.
    /// </summary>
    public void ConnectCancel( params object[] _arglist ) {
        SingletonTemplate<TCPInstance>.Instance.Disconnect();
    }

    public override void OnDestroy() {
        base.OnDestroy();

        // The receiver singleton may already be gone during shutdown, so it is checked before
        // unregistering.
        if( SingletonTemplate<TCPRecver>.Instance != null ) {
            SingletonTemplate<TCPRecver>.Instance.RemoveWorldBossContents( eWORLD_BOSS_CONTENTS.WORLDBOSS_JOININFO );
        }

    }
}
