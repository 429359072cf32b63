/*
 * Drives the item sell popup through the modes held in m_eItemSellType. SetSellEnv loads one
 * inventory item: equipment and single items go straight to the final price view, while larger
 * stacks first show a count chooser driven by OnSetSellCount. OnSell moves from count to final,
 * then builds m_SellItemList of sequence/count pairs and sends the sell packet, first asking for
 * confirmation if the item is in a deck. DelegateSell applies the sale to the local inventory from
 * that list, logs it, refreshes the open inventory screen and closes. SetChoiceSellFinalType shows
 * a multi-item total whose sale is handed to the hero manage inventory bag.
 */
using UnityEngine;
using Common;
using System.Collections.Generic;
public class UIPopup_ItemSell : UIPopupBase
{
    enum eItemSellType
    {
        EIST_NONE,			//기본

		EIST_SELL_COUNT,	//소유수량중 2개이상 팔기 때문에 판매개수를 선택해야함
		EIST_SELL_FINAL,	//최종판매컨트롤
		/// <summary>
		/// Set only by SetChoiceSellFinalType; OnSell passes this mode to the inventory bag instead
		/// of sending its own packet.
		/// </summary>
		EIST_CHOICE_SELL_FINAL,
	};

    private eItemSellType m_eItemSellType = eItemSellType.EIST_NONE;
    private long m_lTargetSeqID;

    public GameObject m_gObjSellCountType;
    public GameObject m_gObjSellFinal;
    public GameObject m_gObjItemSlotDM;
    UIItemSlot m_cItemSlot;
    ItemBase m_cItemBase;

    public UILabel m_lblItemName_Nomal;
    public UILabel m_lblItemCount_Value;
    public UILabel m_lblSellCountCost_Value;

    /// <summary>
    /// Init sets -1 as the unset value; SetSellEnv replaces both with the unit sell price and a
    /// count of 1 before any price label is written.
    /// </summary>
    private int m_nOnlyOneCost = -1;
    private int m_nCurrentCount = -1;
    /// <summary>
    /// Sum of all stacks sharing the item's UID, or 1 for equipment; it is the upper bound for the
    /// chosen count.
    /// </summary>
    private int m_nMaxCount = 0;

    /// <summary>
    /// Set while a sell packet is outstanding so a repeated press in the final state does not send
    /// again; cleared at the end of DelegateSell.
    /// </summary>
    private bool m_bWorking_Sell = false;

    /// <summary>
    /// Built by OnSell and read back by DelegateSell to update local counts; each entry holds a
    /// "seq" and a "count" key.
    /// </summary>
    private List<Dictionary<string, object>> m_SellItemList = new List<Dictionary<string, object>>();

    public override void Awake()
    {
        base.Awake();

        // The slot sits under a dummy object; the dummy is initialized before its child UIItemSlot
        // is fetched and initialized.
        if (m_gObjItemSlotDM != null)
        {
            UIItemSlotAttachDummy cDM = m_gObjItemSlotDM.GetComponent<UIItemSlotAttachDummy>();
            if (cDM != null)
                cDM.Init();

            m_cItemSlot = m_gObjItemSlotDM.GetComponentInChildren<UIItemSlot>();
            if (m_cItemSlot != null)
            {
                m_cItemSlot.Init();
                m_cItemSlot.IsDefaultEventSlot = false;
            }
        }
    }
    public override void OpenPopup()
    {
        base.OpenPopup();
    }
    public override void ClosePopup()
    {
        base.ClosePopup();
    }
    public override void Init()
    {
        // Resets to the blank state with both panels hidden; SetSellEnv and SetChoiceSellFinalType
        // call this first so only the chosen mode's panel ends up active.
        m_eItemSellType = eItemSellType.EIST_NONE;
        m_gObjSellCountType.SetActive( false );
        m_gObjSellFinal.SetActive( false );
        m_lTargetSeqID = 0;
        m_cItemSlot.Init();
        m_nOnlyOneCost = -1;
        m_nCurrentCount = -1;
        m_nMaxCount = 0;
        m_bWorking_Sell = false;
    }

    // _cInvenItemInfo == 아이템 장비 Sequencd, 아이템 최종 컨트롤에 들어가는 정보는 각각 틀림 그리고 장비는 override되어있는 getItemName을 쓰고 스크롤은 그냥 Base 정보를 사용함
    public void SetSellEnv( long _lItemSeqID, ITEMTYPE.eBASE _eItemType )
    {
        // A non-positive sequence ID returns before Init, so the popup keeps whatever it showed
        // before.
        if( _lItemSeqID <= 0 )
        {
            return;
        }

        Init();

        InvenItemManager cInvenMng = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance();

        InvenItemInfo cInvenItem = cInvenMng.getValueWithKey( _lItemSeqID );
        if( cInvenItem == null )
        {
            return;
        }

        m_cItemBase = cInvenItem.getItemInfo( (ITEMTYPE.eBASE)cInvenItem.cItem.type, false );
        if(  m_cItemBase == null )
        {
            return;
        }

        // Recorded only after the item and its data resolve; any earlier return leaves it at 0
        // from Init.
        m_lTargetSeqID = _lItemSeqID;
        // 아이템 이름을 정상적으로 읽어주기 위해서 처리함 아이템의 타입이 아래와 같으면 그냥 Base정보를 넣는다
        if( m_cItemBase.m_eBaseType == ITEMTYPE.eBASE.EQUIPMENT )
        {
            m_lblItemName_Nomal.text = cInvenItem.getItemName();
        }
        else
        {
            m_lblItemName_Nomal.text = m_cItemBase.m_strName;
        }

        m_nOnlyOneCost = m_cItemBase.m_nSellPrice;
        m_nCurrentCount = 1; //무조건 1번 부터 개산이 들어감

        // The slot is filled before the type split, and each branch then adds its equipment or
        // stack details.
        m_cItemSlot.SetItemSlot( ref cInvenItem, true );

        if( cInvenItem.IsEquipment() ) // Equipment Type
        {
            // Equipment is sold one piece at a time, so it skips the count chooser.
            m_nMaxCount = 1;
            m_cItemSlot.SetItem_Equipment( ref m_cItemBase );
            SetSellFinalType();

            m_cItemSlot.m_cEquipmentType.SetEquipTeamInfo( cInvenItem );
        }
        else // Stackable Type
        {
            List<long> lSeqIDList = new List<long>();
            // Every stack with the same UID is summed, e.g. stacks of 3 and 5 give a maximum of 8;
            // sequence IDs no longer in the manager add nothing.
            cInvenMng.GetItemSequenceListWithUID( cInvenItem.m_nUID, ref lSeqIDList );

            foreach( long seqID in lSeqIDList )
            {
                cInvenItem = cInvenMng.getValueWithKey( seqID );
                if( cInvenItem != null )
                {
                    m_nMaxCount += cInvenItem.cItem.count;
                }
            }

            m_cItemSlot.SetItem_Stackable( m_nMaxCount );

            //개수가 1개인 경우 최종가격으로 바로 내림
            if( m_nMaxCount <= 1 )
            {
                SetSellFinalType();
            }
            else // 개수가 2개 이상 부터 소수를 선택 받아야 함, Set정보 추가 (UIOneButtonInstance 참조)
            {
                SetSellCountType();
            }
        }
    }

    private void SetSellCountType()
    {
        m_gObjSellCountType.SetActive( true );
        m_eItemSellType = eItemSellType.EIST_SELL_COUNT;

        // Opens at the current count of 1, so the cost label starts at one unit price, e.g. 50.
        m_lblItemCount_Value.text = string.Format( "{0}", m_nCurrentCount );
        m_lblSellCountCost_Value.text = string.Format( "{0}", m_nOnlyOneCost * m_nCurrentCount );
    }
    private void SetSellFinalType()
    {
        m_gObjSellFinal.SetActive( true );
        m_eItemSellType = eItemSellType.EIST_SELL_FINAL;
        // The price is unit price times the chosen count, e.g. 3 chosen at 50 each shows 150.
        m_lblSellCountCost_Value.text = string.Format( "{0}", m_nOnlyOneCost * m_nCurrentCount );
    }

    public void SetChoiceSellFinalType( InvenItemInfo _cRepresentInvenItem, int _nTotalCount, int _nTotalCost )
    {
        // Init leaves m_lTargetSeqID, m_nCurrentCount and m_nMaxCount at their reset values, since
        // this mode is sold by the inventory bag rather than from those fields.
        Init();

        m_gObjSellFinal.SetActive( true );

        ItemBase cItemBase = _cRepresentInvenItem.getItemInfo( ( ITEMTYPE.eBASE )_cRepresentInvenItem.cItem.type, false );

        m_cItemSlot.SetItemSlot_Base( ref cItemBase, false );
        // The localized name string is formatted with one less than _nTotalCount, and the cost
        // label shows _nTotalCost exactly as given.
        string strNumber = string.Format( StringsManager.getInstance().getStrings( "selection_equip_sell_name" ), ( _nTotalCount - 1 ) );
        m_lblItemName_Nomal.text = string.Format( "{0}\n{1}", cItemBase.m_strName, strNumber );
        m_eItemSellType = eItemSellType.EIST_CHOICE_SELL_FINAL;
        m_lblSellCountCost_Value.text = string.Format( "{0}", _nTotalCost );

        m_cItemSlot.m_cEquipmentType.SetEquipTeamInfo( _cRepresentInvenItem );
    }

    public void SetSellCostCalc( int _nCount )
    {
        // Counts at or above the maximum are clamped, e.g. 10 with a max of 8 becomes 8; lower
        // values are used as given.
        if( _nCount >= m_nMaxCount )
        {
            m_nCurrentCount = m_nMaxCount;
        }
        else
        {
            m_nCurrentCount = _nCount;
        }

        m_lblItemCount_Value.text = string.Format( "{0}", m_nCurrentCount );
        m_lblSellCountCost_Value.text = string.Format( "{0}", m_nCurrentCount * m_nOnlyOneCost );
    }

    void OnSetSellCount( GameObject _gObjsender )
    {
        UIOneButtonInstance cButtonInsance = _gObjsender.GetComponent<UIOneButtonInstance>();
        if( cButtonInsance != null )
        {
            int nNewCount = 0;
            // Index 1 sets 1, index 4 sets the maximum, and 2 and 3 step down or up by one,
            // returning without change when already at 1 or at the maximum.
            switch( cButtonInsance.m_nBtnIndex )
            {
                case 1://최소개수
                    nNewCount = 1;
                    break;
                case 2://감소
                    if( m_nCurrentCount <= 1 )
                        return;

                    nNewCount = m_nCurrentCount - 1;
                    break;
                case 3://증가
                    if( m_nCurrentCount >= m_nMaxCount )
                        return;

                    nNewCount = m_nCurrentCount + 1;
                    break;
                case 4://최대개수
                    nNewCount = m_nMaxCount;
                    break;
                default:
                    break;
            }

            SetSellCostCalc( nNewCount );
        }
    }

    // 팔기 버튼을 구분하여 처리함 SellCount -> SellFinal -> SellFinal(DelegateSell)
    void OnSell( GameObject _gObjsender )
    {
        switch( m_eItemSellType )
        {
            case eItemSellType.EIST_SELL_COUNT:
                // First press leaves the count chooser; the chosen count is kept and priced in the
                // final view.
                m_gObjSellCountType.SetActive( false );
                m_gObjSellFinal.SetActive( true );
                SetSellFinalType();
                break;
            case eItemSellType.EIST_SELL_FINAL:
				if( m_bWorking_Sell )
				{
					return;
				}
                // The list is rebuilt on each attempt so repeated sends do not accumulate entries.
                m_SellItemList.Clear();
                List<long> lSeqIDList = new List<long>();
                InvenItemManager cInvenMng = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance();
                Dictionary<string, object> cSellItemInfo = new Dictionary<string, object>();

                // 장비 일다면
                if( m_cItemBase.IsEquipmentType() )
                {
                    // Equipment is a single entry: its own sequence ID with a count of 1.
                    cSellItemInfo.Add( "seq", m_lTargetSeqID );
                    cSellItemInfo.Add( "count", 1 );
                    m_SellItemList.Add( cSellItemInfo );
                }
                else // 개수형 이라며
                {
                    cInvenMng.GetItemSequenceListWithUID( m_cItemBase.m_nUID, ref lSeqIDList );
                    InvenItemInfo cInvenItem = null;
                    // Stacks are ordered by sequence ID, highest first, and drained in that order.
                    lSeqIDList.Sort( delegate ( long a, long b )
                    {
                        return b.CompareTo( a );
                    } );
                    foreach( long seqID in lSeqIDList )
                    {
                        cSellItemInfo = new Dictionary<string, object>();
                        cInvenItem = cInvenMng.getValueWithKey( seqID );
                        // A stack that can cover the remainder takes all of it and ends the loop;
                        // a smaller stack is sold whole and its size subtracted from
                        // m_nCurrentCount. Example: seq 20 holding 3 and seq 10 holding 5, selling
                        // 4, gives (20, 3) then (10, 1), leaving m_nCurrentCount at 1.
                        if( ( cInvenItem.cItem.count - m_nCurrentCount ) >= 0 )
                        {
                            cSellItemInfo.Add( "seq", seqID );
                            cSellItemInfo.Add( "count", m_nCurrentCount );
                            m_SellItemList.Add( cSellItemInfo );
                            break;
                        }
                        else
                        {
							m_nCurrentCount -= cInvenItem.cItem.count;
							cSellItemInfo.Add( "seq", seqID );
                            cSellItemInfo.Add( "count", cInvenItem.cItem.count );
                            m_SellItemList.Add( cSellItemInfo );
                        }
                    }
                }

                // With nothing to sell, the popup closes without a packet.
                if( m_SellItemList.Count <= 0 )
                {
					OnClose(null);
					return;
				}

                // 덱보유중인 무기라면 한번더 팔것인지 물어본다
                DeckInfoMgr deckInfoMgr = SingletonTemplate<DeckInfoMgr>.Instance;
                // Only m_lTargetSeqID is checked against decks; confirming runs DoSellDeckItem,
                // which sends the list already prepared here.
                if( deckInfoMgr.IsDeckItem( m_lTargetSeqID ) )
                {
                    UIPopup_Default cPopup = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "popup_title_check_deckitem_sell", true, "selection_equip_sell_title_01", true, true, false, "yes", true );
                    if( cPopup != null )
                    {
                        cPopup.SetBtnName( UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "no", "yes", null, null );
                        cPopup.SetBtnEvent( UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, PopupCancel, DoSellDeckItem, null, null );
                    }
                }
                else
                {
                    // DelegateSell is registered as the success handler before sending so the
                    // reply reaches it; the busy flag then blocks repeat presses.
                    SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate( PacketSpec.eRECV_ITEM_SELL_V110, DelegateSell );
                    SingletonTemplate<NetworkInstance>.Instance.sendPacket( PacketSpec.eRECV_ITEM_SELL_V110, m_SellItemList );
                    m_bWorking_Sell = true;
                }
                break;
            case eItemSellType.EIST_CHOICE_SELL_FINAL:
                UIHeroManage uIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>( eUI_InstanceType.EUI_HERO_MANAGE );
                if( uIHeroManage != null )
                {
                    // The multi-item sale is completed by the hero manage inventory bag, not by a
                    // packet from this popup.
                    uIHeroManage.m_cInventoryBag.ChoiceSell();
                }
                break;
        }
    }

    void PopupCancel( params object[] _arglist )
    {
        // Closes only the confirmation popup; the sell popup stays open and can be pressed again.
        UI_Manager.Instance.CloseView( eUI_InstanceType.EUI_POPUP_LOCAL );
    }

    void DoSellDeckItem( params object[] _arglist )
    {
        // Same send as the non-deck path, followed by closing the confirmation popup.
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate( PacketSpec.eRECV_ITEM_SELL_V110, DelegateSell );
        SingletonTemplate<NetworkInstance>.Instance.sendPacket( PacketSpec.eRECV_ITEM_SELL_V110, m_SellItemList );
        m_bWorking_Sell = true;
        UI_Manager.Instance.CloseView( eUI_InstanceType.EUI_POPUP_LOCAL );
    }

    /// <summary>
    /// Runs after a successful sell reply. It ignores the packet arguments and mirrors the sale
    /// locally from m_SellItemList and the stored item data.
    /// </summary>
    void DelegateSell( params object[] _arglist )
    {
        int nCost = 0;
        AudioSource _audio = sAudioManager.getInstance().EffectSoundPlay( "SE_GUI_ITEM_COIN_GET", true );

        InvenItemInfo cItem = null;
        if( !m_cItemBase.IsEquipmentType() ) // 개수형 이라면
        {
            cItem = null;
            short nNeedCount = 0;
            foreach( Dictionary<string, object> cDic in m_SellItemList )
            {
                foreach( KeyValuePair<string, object> cPair in cDic )
                {
                    switch( cPair.Key )
                    {
                        case "seq":
                            // Values are read back through their string form because the
                            // dictionaries store them as object.
                            cItem = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey( long.Parse( cPair.Value.ToString() ) );
                            break;
                        case "count":
                            nNeedCount = short.Parse( cPair.Value.ToString() );
                            break;
                    }
                }

                // Entries whose item is gone or whose count is zero are skipped.
                if( cItem == null || nNeedCount == 0 )
                    continue;

                //nNeedCount보다 적으면 중간에 m_SellItemList에 explicit되어있기때문에 재귀호출됨.
                cItem.cItem.count -= nNeedCount;
                // A stack emptied by the sale is removed from the manager, e.g. a stack of 3
                // selling 3 is removed while a stack of 5 selling 1 keeps 4.
                if( cItem.cItem.count <= 0 )
                {
                    BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().removeValue( cItem.m_lSequence );
                }

                // Assigned per entry, so after the loop nCost holds the last entry's unit price
                // times its count.
                nCost = cItem.getItemInfo( ( ITEMTYPE.eBASE )cItem.cItem.type, false ).m_nSellPrice * nNeedCount;
            }
        }
        else // 장비형
        {
            cItem = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey( m_lTargetSeqID );
            if( cItem != null )
            {
                // When sold from the hero manage screen, an equipped item is first taken off its
                // hero so that the parts view, weapon display and battle power reflect the
                // removal.
                if( UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_HERO_MANAGE )  //장착해지해줌.
                {
                    UIHeroManage cUI = UI_Manager.Instance.GetUI_Script<UIHeroManage>( eUI_InstanceType.EUI_HERO_MANAGE );
                    if( cUI != null )
                    {
                        cUI.ShowItemInfo( 0, UIEquipmentInfoPop.eItemInfoPopType.IIPT_INVEN_ITEM, false, ITEMTYPE.eBASE.UNKNOWN, EQUIPMENTTYPE.eEQUIP.UNKNOWN, true );

                        if( cItem.m_bIsEquip )
                        {
                            cItem.m_bIsEquip = false;
                            InvenHeroInfo cInvenHero = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey( cItem.cItem.characterCode );
                            if( cInvenHero != null )
                            {
                                EquipmentInfo cEquip = cItem.getItemInfo( ( ITEMTYPE.eBASE )cItem.cItem.type, false ) as EquipmentInfo;
                                if( cEquip != null )
                                {
                                    // Clears this equipment type's slot on the hero whose key is
                                    // the item's characterCode.
                                    cInvenHero.setEquipItem( cEquip.m_eEquipType, 0, true );
                                    bool bTwoHand = ( cEquip.m_eWeaponHand == EQUIPMENTTYPE.eWEAPONHAND.TWO_HANDED && true );
                                    if( bTwoHand == true )
                                    {
                                        // A two-handed item also refreshes the left-hand part
                                        // before its own slot.
                                        cUI.m_cPartsView.SetPartItemInfo( EQUIPMENTTYPE.eEQUIP.LEFT_HAND, cItem, bTwoHand );
                                    }
                                    cUI.m_cPartsView.SetPartItemInfo( cEquip.m_eEquipType, cItem, bTwoHand );
                                    if( cEquip.m_eBaseType == ITEMTYPE.eBASE.AVATAR )
                                    {
                                        // Avatar changes flag the world map to update the shown
                                        // character.
                                        UIDungeon_WorldMap _UI = UI_Manager.Instance.GetUI_Script<UIDungeon_WorldMap>( eUI_InstanceType.EUI_ADVENTURE_STAGE );

                                        if( _UI != null )
                                            _UI.m_bNeedUpdateCharater = true;
                                    }
                                    if( cEquip.m_eEquipmentType == EQUIPMENTTYPE.eBASE.WEAPON || cEquip.m_eEquipmentType == EQUIPMENTTYPE.eBASE.EPIC_SWORD )
                                    {
                                        cUI.UpdateCharacterWeapon();
                                    }

                                    cUI.m_cPartsView.RefreshBattlePower();
                                }
                            }
                        }
                    }
                }
                // Removal happens on any screen; the local cItem still references the removed
                // entry, so its price can be read on the next line.
                BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().removeValue( m_lTargetSeqID );
                nCost = cItem.getItemInfo( ( ITEMTYPE.eBASE )cItem.cItem.type, false ).m_nSellPrice;
            }
        }

        // Uses cItem as left by whichever branch ran, which for stacks is the last entry
        // processed.
        int nType = cItem.m_nUID;
        SendLog.SL_ItemSell( nType.ToString(), nCost );

        ITEMTYPE.eBASE eType = ( ITEMTYPE.eBASE )cItem.cItem.type;
        // Jewelry logs an analytics event with its gain stage and jewel type; every other type
        // uses the generic item-sell event.
        if( eType == ITEMTYPE.eBASE.JEWELRY )
        {
            StackableItemInfo cJewelInfo = m_cItemBase as StackableItemInfo;
            if( cJewelInfo != null )
            {
                SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent( eType.ToString(), string.Format( "Stage_{0}", m_cItemBase.m_nGainArea ), cJewelInfo.m_eJewelType.ToString(), nCost, false );
            }
        }
        else
        {
            SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_ItemSell( eType, nCost );
        }
        //판매성공후 인벤토리 연출처리.

        if( UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_JEWEL )
        {
            UIJewelManage cUIJewel = UI_Manager.Instance.GetUI_Script<UIJewelManage>( eUI_InstanceType.EUI_JEWEL );

            if( cUIJewel != null )
                cUIJewel.Refresh();
        }
        else
        {
            UIHeroManage uIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>( eUI_InstanceType.EUI_HERO_MANAGE );
            if( uIHeroManage != null )
            {
                uIHeroManage.m_cInventoryBag.m_cItemList.ActiveSlotEffect( true );
                uIHeroManage.m_cInventoryBag.m_cItemList.Refresh();
            }
        }
        // The busy flag is cleared before OnOK so a later sell from this popup is not blocked.
        m_bWorking_Sell = false;
        OnOK();
    }

    protected void OnClose( GameObject _gObjsender )
    {
        // Closing and a finished sale both end through OnOK.
        OnOK();
    }
    public override void OnDestroy()
    {
        // Releases each held reference through Common.Util.Del before the base teardown runs.
        Common.Util.Del<GameObject>( ref m_gObjSellCountType );
        Common.Util.Del<GameObject>( ref m_gObjSellFinal );
        Common.Util.Del<GameObject>( ref m_gObjItemSlotDM );
        Common.Util.Del<UIItemSlot>( ref m_cItemSlot );
        Common.Util.Del<ItemBase>( ref m_cItemBase );
        Common.Util.Del<UILabel>( ref m_lblItemName_Nomal );
        Common.Util.Del<UILabel>( ref m_lblItemCount_Value );
        Common.Util.Del<UILabel>( ref m_lblSellCountCost_Value );
        Common.Util.Del<Dictionary<string, object>>( ref m_SellItemList );
        Common.Util.Del<BoxCollider>( ref m_colBack );
        Common.Util.Del<BaseDelegate.delegateFunc>( ref m_dgSetAfterOpen );
        base.OnDestroy();
    }
}
