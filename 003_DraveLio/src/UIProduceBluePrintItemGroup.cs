/*
 * Builds one blueprint card in a crafting list: given a CraftInfo recipe, it fills the cost label,
 * the produce or already-owned button, the region icon, the catalogue background and the material
 * slots, and it dims the card when the recipe cannot be crafted. SetBluePrintItemGroupInfo must
 * run first. It binds m_cCraftInfo, which RefreshItems, GetItemUID and OnProduce all read.
 * RefreshItems later updates cost colour, ownership state and slot contents without rebuilding the
 * layout. Several pieces of state carry over between calls: the cost in m_nCost, the region gate
 * in m_bClearRegion, the jewel flag, and the UIAddedBuff component added to the cost label.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIProduceBluePrintItemGroup : MonoBehaviour 
{
    public UILabel  m_lblCreate          	= null;
    public UILabel  m_lblAlreadyOwn          	= null;
    public UILabel  m_lblItemName           = null;
    public UILabel  m_lblCost             	= null;
    public UISprite m_sprRegion             = null;
    public UIProduceBluePrintItem               m_cProduct              = null;
    public UISprite m_sprMagicSqureOn       = null;
    /// <summary>
    /// Switched on whenever the recipe's area condition fails, and also for epic swords the player
    /// already owns or has outgrown.
    /// </summary>
    public UISprite m_sprDisableCover       = null;   // 생성 조건이 맞지 않을 때 비활성화시키는 커버
    /// <summary>
    /// The bound recipe. It is cleared by ResetAll and set again on each bind, so every public
    /// method except SetBluePrintItemGroupInfo throws if no recipe has been bound yet.
    /// </summary>
    CraftInfo       m_cCraftInfo            = null;

	public GameObject m_gObjPolishedMaterialGroup	= null;
	public GameObject m_gObjMaterialGroup			= null;
	
	public GameObject m_gObjPolishActive			= null;
	public GameObject m_gObjPolishInactive			= null;

    public UIScrollView m_cScrollView               = null;
    public GameObject   m_gObjButtonProduce         = null;
    public GameObject   m_gObjButtonAlreadyOwn      = null;

	/// <summary>
	/// Plain material slots, index-matched to the recipe's material list. m_lXMarks is indexed in
	/// the same loop, so it needs at least as many entries as this list.
	/// </summary>
	public List<UIProduceBluePrintItem> m_lMaterials		= new List<UIProduceBluePrintItem>();
	public List<GameObject> m_lXMarks						= new List<GameObject>();
    /// <summary>
    /// Slots for weapon and armour tabs, filled from the same material list by index.
    /// </summary>
    public List<UIProduceBluePrintItem> m_lPolishedMaterials = new List<UIProduceBluePrintItem>();

    /// <summary>
    /// Background sprite names picked by the item's catalogue type. Raid and arena entries also
    /// have a matching symbol sprite below.
    /// </summary>
    readonly string TITLE_NORMAL                            = "mateinfo_title_08";
    readonly string TITLE_RAID                              = "mateinfo_title_05";
    readonly string TITLE_ARENA                             = "mateinfo_title_06";

    readonly string     SYMBOL_RAID                            = "material_symbol_raid";
    readonly string     SYMBOL_ARENA                            = "material_symbol_arena";

    public UIProduce    m_cProduceRoot                          = null;
    /// <summary>
    /// Copied from IsPossibleCraft_Area on each bind. OnProduce ignores taps while it is false.
    /// </summary>
    bool m_bClearRegion                                         = false;

    /// <summary>
    /// Cost label tint. It is chosen by comparing the player's gold with the unbuffed COST.
    /// </summary>
    readonly Color      NOT_ENOUGH_MONEY    = new Color( 1.0f, 0.14117648f, 0.0f );
    readonly Color      ENOUGH_MONEY        = Color.white;

    Color               m_crBasicColor      = new Color( 0.99215686f, 0.9254902f, 0.7411765f );
    Color               m_crBasicShadow     = Color.black;
    Color               m_crInactiveColor   = new Color( 0.16470589f, 0.11764706f, 0.09411765f );
    Color               m_crInactiveShadow  = new Color( 0.44313726f, 0.2784314f, 0.18039216f );
    /// <summary>
    /// The cost shown on the label, after any epic-sword event buff has been applied.
    /// </summary>
    int                 m_nCost             = 0;

    public GameObject   m_gObjLinkLines;

    /// <summary>
    /// True when the first material's default item is jewellery. This switches the card to the gold
    /// frame and hides unused slots.
    /// </summary>
    bool                m_bJewelCraft       = false;

    public UISprite m_sprBackground         = null;
    public UISprite m_sprSpecialSymbol      = null;
    public UISprite m_sprJelwelCraftBg      = null;

    public UIGrid   m_cGridMaterials        = null;

    /// <summary>
    /// Throws NullReferenceException when no recipe is bound.
    /// </summary>
    public int GetItemUID()
    {
        return m_cCraftInfo.m_nUID;
    }

	/// <summary>
	/// Rebuilds the whole card for a recipe. A null recipe is ignored. Later failures, such as a
	/// bad UID, a missing table item or a missing checker entry, log an error and return part-way.
	/// What was already set stays in place, and ResetAll has already hidden the slots and blanked
	/// the name.
	/// </summary>
	public void SetBluePrintItemGroupInfo( CraftInfo _cCraftInfo )
	{
        if( _cCraftInfo == null )
            return;

        if( m_cScrollView != null )
        {
            // The drag component must sit on this same object so that dragging the card scrolls
            // m_cScrollView. If it is absent, only an error is logged and binding continues.
            UIDragScrollView cDSV = GetComponent<UIDragScrollView>();
            if( cDSV == null )
            {
                Debug.LogError( "DragScrollView 컴포넌트가 달려있지 않습니다." );
            }
            else
                cDSV.scrollView = m_cScrollView;
        }

        // ResetAll hides every material slot and clears the cost, so slots left over from a
        // previously bound recipe never show. The early return above leaves the previous binding
        // and display untouched.
        ResetAll();
		// Assigned before the validity checks, so GetItemUID works even when a check below returns
		// early.
		m_cCraftInfo = _cCraftInfo;

        int nMaxGradeItemUID = m_cCraftInfo.m_nMaxGradeItemUID;
        if( nMaxGradeItemUID < 0 )
        {
            Debug.LogError( "제조물의 아이템 UID가 잘못되었습니다." );
            return;
        }
        ItemBase cItemBase = ItemManager.getInstance().getItem<ItemBase>( nMaxGradeItemUID );
        if( cItemBase == null )
        {
            Debug.LogError( "제조하려는 무기가 ItemTable에 없습니다." );
            return;
        }

        // Material sufficiency alone decides the button's enabled state and the magic circle. Area
        // and ownership checks further down may turn the circle off again.
        bool bIsPossible                = false;
        if( m_cCraftInfo.IsEnoughMaterial() )
        {
            bIsPossible             = true;
            m_sprMagicSqureOn.enabled   = true;
        }
        else
        {
            m_sprMagicSqureOn.enabled   = false;
        }

        // Compared against the base COST. Any buff is applied to m_nCost only after this.
        if( UserInfo.getInstance().m_cAccountInfo.gold >= m_cCraftInfo.COST )
            m_lblCost.color = ENOUGH_MONEY;
        else
            m_lblCost.color = NOT_ENOUGH_MONEY;

        // Holds the unbuffed cost at this point. The zero check on the buff marker below relies on
        // that.
        m_nCost = m_cCraftInfo.COST;
        
        // 에픽무기, 혹은 이벤트버프 그룹 중 에픽 제조 버프가 있다면...
        if( m_cCraftInfo.m_eCraftType == CRAFT.eCRAFTTYPE.EPICSWORD )
        {
            int nBuffValue = 0;

            // Buff values are refreshed before reading, so the card reflects the event buffs
            // active right now.
            BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().RefreshBuffValues( eEVENT_PACKETTYPE.EVENT_GAME );
            var listBuffCraft = BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().GetInGameBuffValue( eEventBuffType.CRAFT );
            if( listBuffCraft != null )
            {
                // Only DEC_COST entries are summed, and other categories are ignored. Two DEC_COST
                // buffs of -10 and -5 would sum to -15.
                for( int i = 0; i < listBuffCraft.Count; ++i )
                {
                    switch( listBuffCraft[i].m_eCategory )
                    {
                        case eEventBuffCategory.DEC_COST:
                            nBuffValue += listBuffCraft[i].m_nBuffCost;
                        break;
                    }
                }
            }

            // The buff marker component is added on first use and reused on later binds of this
            // card.
            UIAddedBuff cBuff = m_lblCost.gameObject.GetComponent<UIAddedBuff>();
            if( cBuff == null )
                cBuff = m_lblCost.gameObject.AddComponent<UIAddedBuff>();

            GameObject gObjInstance = cBuff.Init( nBuffValue );
            if( gObjInstance != null )
            {
                // A free recipe shows no buff marker.
                if( m_nCost <= 0 )
                    gObjInstance.SetActive( false );
                else
                    gObjInstance.transform.localPosition = new Vector3( 195, 18, gObjInstance.transform.localPosition.z );
            }

            // Treats the summed buff as a percentage change. COST 1000 with a sum of -10 gives
            // 1000 * 0.90, about 900. The (int) cast truncates any fraction rather than rounding.
            float fCost = (m_cCraftInfo.COST * ((100 + nBuffValue) * 0.01f));
            m_nCost = (int)fCost;
        }
        else
        {
            // Other craft types add no marker. An existing one from an earlier epic-sword binding
            // is re-initialised with 0.
            UIAddedBuff cBuff = m_lblCost.gameObject.GetComponent<UIAddedBuff>();
            if( cBuff != null )
            {
                GameObject gObjInstance = cBuff.Init( 0 );
            }
        }

        string strTmp = string.Empty;
        // Formats with group separators, so 1234567 shows as 1,234,567 under a culture such as
        // en-US.
        strTmp = string.Format( "{0:#,0}", m_nCost );
        m_lblCost.text = strTmp;

        if( bIsPossible )
        {
            // Both the UIOneButtonInstance behaviour and the NGUI UIButton are switched together.
            // Either one may be absent from the button object.
            UIOneButtonInstance cOneButtonInstance = m_gObjButtonProduce.GetComponent<UIOneButtonInstance>();
            if( cOneButtonInstance != null )
                cOneButtonInstance.enabled = true;
            UIButton cButton = m_gObjButtonProduce.GetComponent<UIButton>();
            if( cButton != null )
                cButton.isEnabled = true;
            m_lblCreate.color = m_crBasicColor;
            m_lblCreate.effectColor = m_crBasicShadow;
        }
        else
        {
            UIOneButtonInstance cOneButtonInstance = m_gObjButtonProduce.GetComponent<UIOneButtonInstance>();
            if( cOneButtonInstance != null )
                cOneButtonInstance.enabled = false;
            UIButton cButton = m_gObjButtonProduce.GetComponent<UIButton>();
            if( cButton != null )
                cButton.isEnabled = false;
            m_lblCreate.color = m_crInactiveColor;
            m_lblCreate.effectColor = m_crInactiveShadow;
        }
        
        // Restores the default button pair, because a previous binding on this reused card may
        // have swapped in the already-owned button.
        m_gObjButtonProduce.SetActive( true );       
        m_gObjButtonAlreadyOwn.SetActive( false );

        // The area check sets both the produce gate and the grey cover.
        if( m_cCraftInfo.IsPossibleCraft_Area() )
        {
            m_bClearRegion              = true;
            m_sprDisableCover.enabled   = false;
        }
        else
        {
            m_bClearRegion              = false;
            m_sprDisableCover.enabled   = true;
        }

        bool bNeedForceDisable          = false;
        int  nForceDisableType          = 0;
        // The checker is queried with the craft type and the recipe UID. With no entry the method
        // stops here, leaving the name and slots blank.
        UIProduceCheckerElement cCheckerElement = m_cProduceRoot.CHECKER.GetElement( m_cCraftInfo.m_eCraftType, m_cCraftInfo.m_nUID );
        if( cCheckerElement == null )
        {
            Debug.LogError( "제조물 보유 조사기에 아무런 정보가 없습니다. 새로고침을 신청하십시오. UID: " + m_cCraftInfo.m_nUID );
            return;
        }

        // Only epic swords have ownership states. An upper-grade sword owned (type 2) takes
        // priority over this sword owned (type 1).
        if( cItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD )
        {
            if( cCheckerElement.m_bHasUpperOwn )
            {
                bNeedForceDisable           = true;
                nForceDisableType           = 2;
            }
            else if( cCheckerElement.m_bHasAlreadyOwn )
            {
                bNeedForceDisable           = true;
                nForceDisableType           = 1;
            }
        }

        // A failed area check forces disabling but leaves the type at 0. The produce button then
        // stays in place and only the circle and the slot flags change.
        if( !m_bClearRegion )
        {
            bNeedForceDisable               = true;
        }

        if( bNeedForceDisable )
        {
            m_sprMagicSqureOn.enabled       = false;
            if( cItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD )
            {
                if( nForceDisableType != 0 )
                {
                    // For an owned epic sword, the produce button is replaced by the already-owned
                    // button, the card is covered, and a reason text is set.
                    m_gObjButtonAlreadyOwn.SetActive    ( true );
                    m_gObjButtonProduce.SetActive       ( false );
                    m_sprDisableCover.enabled           = true;
                }

                if( nForceDisableType == 1 )
                    m_lblAlreadyOwn.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( "IDS_ERROR_INVINCIBLESWORD" );
                else if( nForceDisableType == 2 )
                    m_lblAlreadyOwn.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( "IDS_ERROR_ENCHANTRING" );
            }
        }

        // Epic swords show no region icon. Other items use the atlas sprite named after their gain
        // area, so area 3 looks up "total_mate_3". The icon is hidden if the atlas or that sprite
        // is missing.
        if( cItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD )
        {
            m_sprRegion.gameObject.SetActive( false );
        }
        else
        {
            int nGainArea = cItemBase.m_nGainArea;
            string strSrpiteName = string.Format( "total_mate_{0}", nGainArea );
            UIAtlas cAtlas = m_sprRegion.atlas;
            if( cAtlas == null )
            {
                m_sprRegion.gameObject.SetActive( false );
            }
            else if( cAtlas.GetSprite( strSrpiteName ) == null )
            {
                m_sprRegion.gameObject.SetActive( false );
            }
            else
            {
                m_sprRegion.spriteName = strSrpiteName;
                m_sprRegion.gameObject.SetActive( true );
            }
        }

        // The displayed name comes from the item with the recipe's own UID, not from
        // m_nMaxGradeItemUID.
        ItemBase cMaxItemBase = ItemManager.getInstance().getItem<ItemBase>( m_cCraftInfo.m_nUID );
        if( cMaxItemBase == null )
        {
            Debug.LogError( "최고급템이 ItemTable에서 존재하지 않습니다." );
            return;
        }
		m_lblItemName.text = cMaxItemBase.m_strName;
        Color crItemNameColor = new Color( 0.15686275f, 0.09019608f, 0.05882353f );
        m_lblItemName.color = crItemNameColor;

        // Unlisted catalogue types fall to default, which uses the normal title and hides the
        // special symbol. The three raid difficulties share one style.
        if( m_sprBackground != null && m_sprSpecialSymbol != null )
        {
            m_sprSpecialSymbol.gameObject.SetActive( true );

            switch( (eCatalogueType)cMaxItemBase.m_shCatalogueType )
            {
                default:
                    m_sprBackground.spriteName          = TITLE_NORMAL;
                    m_sprSpecialSymbol.gameObject.SetActive( false );
                break;

                case eCatalogueType.ARENA:
                    m_sprSpecialSymbol.spriteName       = SYMBOL_ARENA;
                    m_sprBackground.spriteName          = TITLE_ARENA;
                break;

                case eCatalogueType.RAID_EASY:
                case eCatalogueType.RAID_NORMAL:
                case eCatalogueType.RAID_HARD:
                    m_sprSpecialSymbol.spriteName       = SYMBOL_RAID;
                    m_sprBackground.spriteName          = TITLE_RAID;
                break;
            }
        }

        // The product slot receives the recipe, a null second argument, and the force-disable
        // flag, so it can grey itself out.
        m_cProduct.SetInfoIfCraft( m_cCraftInfo, null, bNeedForceDisable );

		// The material list is read here and drives both the jewel check and every slot below.
		List<CraftMaterial> listCraftMaterial = m_cCraftInfo.getCraftMaterialList();
        
        m_bJewelCraft = false;
        if( listCraftMaterial.Count > 0 )
        {
            // Only the first material's default item is inspected to classify the recipe as a
            // jewel craft. An empty list keeps the flag false.
            ItemBase cDefaultMaterial           = ItemManager.getInstance().getItem<ItemBase>( listCraftMaterial[0].m_nDefaultMaterialUID );
            if( cDefaultMaterial != null && cDefaultMaterial.m_eBaseType == ITEMTYPE.eBASE.JEWELRY )
                m_bJewelCraft = true;
        }

        if( m_bJewelCraft )
        {
            m_sprJelwelCraftBg.enabled  = true;
            // The gold frame sprite reflects whether the materials are sufficient.
            if( bIsPossible )
                m_sprJelwelCraftBg.spriteName	= "mdn_mate_gold_true01";
            else
                m_sprJelwelCraftBg.spriteName	= "mdn_mate_gold_frame";

            if( m_gObjLinkLines )
                m_gObjLinkLines.SetActive( false );

            m_lblCreate.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( "IDS_CRAFT_JEWERY" );
        }
        else
        {
            if( m_sprJelwelCraftBg )
                m_sprJelwelCraftBg.enabled  = false;

            if( m_gObjLinkLines )
                m_gObjLinkLines.SetActive( true );

            // UIProduceRoot.m_eSubType is read statically for the current tab. It picks the button
            // caption and, below, which slot group is filled.
            if( UIProduceRoot.m_eSubType == UIProduce.eMainTitleItemType.EPIC )
                m_lblCreate.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( "IDS_CRAFT_EPIC" );
            else
                m_lblCreate.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( "IDS_CRAFT_ITEM" );
        }

        // Runs before filling the slots, so only the group for this tab is visible.
        ShowPolishedMaterialGroup( UIProduceRoot.m_eSubType );

        if( UIProduceRoot.m_eSubType == UIProduce.eMainTitleItemType.WEAPON || 
            UIProduceRoot.m_eSubType == UIProduce.eMainTitleItemType.ARMOR )
        {
            // 제조물 재료(에픽, 액세서리, 보물로 제조한 결과물) 셋팅
            for( int i = 0; i < m_lPolishedMaterials.Count; ++i )
            {
                // If the recipe has fewer materials than there are polished slots, the extra slots
                // stay hidden from ResetAll and each one logs an error.
                if( i < listCraftMaterial.Count )
                {
                    UIProduceBluePrintItem cProduceItem = m_lPolishedMaterials[i];
                    cProduceItem.gameObject.SetActive( true );
                    cProduceItem.SetInfoIfMaterial( listCraftMaterial[i].m_MaterialUidList, listCraftMaterial[i].m_nMaterialAmount, bNeedForceDisable );
                }
                else
                {
                    Debug.LogError( "i:" + i + " listCraftMarterial cnt:" + listCraftMaterial.Count);
                }
            }
			
			// The polish effect objects mirror material sufficiency, with exactly one of the two
			// active.
			m_gObjPolishActive.SetActive( bIsPossible );
			m_gObjPolishInactive.SetActive( !bIsPossible );
		}
        else
        {
            // 일반 제조물 재료(광물, 에센스, 재료, 보석) 셋팅
            for( int i = 0; i < m_lMaterials.Count; ++i )
            {
		        // The slot's parent is re-shown on every bind, because a jewel-craft binding may
		        // have hidden it.
		        m_lMaterials[i].transform.parent.gameObject.SetActive( true );

                if( i < listCraftMaterial.Count )
                {
                    UIProduceBluePrintItem cProduceItem = m_lMaterials[i];
                    cProduceItem.gameObject.SetActive( true );
                    cProduceItem.SetInfoIfMaterial( listCraftMaterial[i].m_MaterialUidList, listCraftMaterial[i].m_nMaterialAmount, bNeedForceDisable );
				    m_lXMarks[i].SetActive( false );
                }
                else
                {
				    // Unused slots show an X mark. For a jewel craft the whole parent is hidden
				    // instead. With 4 slots and 2 materials, slots 2 and 3 get X marks, or
				    // disappear for a jewel craft.
				    m_lXMarks[i].SetActive( true );

                    if( m_sprJelwelCraftBg )
                        if( m_sprJelwelCraftBg.enabled )
							m_lMaterials [i].transform.parent.gameObject.SetActive( false );
                    continue;
                }
            }
        }

		// NGUI grids only lay out active children, so the grid is repositioned after slot
		// visibility changes.
		if( m_cGridMaterials )
			m_cGridMaterials.Reposition();

        // Resizes the region sprite to its atlas dimensions after the sprite name may have
        // changed.
        m_sprRegion.MakePixelPerfect();
	}

	/// <summary>
	/// Weapon and armour tabs show the polished-material group, and every other tab shows the plain
	/// one. Either object may be unassigned.
	/// </summary>
	void ShowPolishedMaterialGroup( UIProduce.eMainTitleItemType _eSubType )
	{
        bool bIsPolishType = ( _eSubType == UIProduce.eMainTitleItemType.WEAPON ||
                               _eSubType == UIProduce.eMainTitleItemType.ARMOR );

		// 일반제조물이면 연마된 재료 그룹을 꺼준다.
		if( m_gObjPolishedMaterialGroup != null )
			m_gObjPolishedMaterialGroup.SetActive( bIsPolishType );

		// 연마 제조물이면 재료 그룹을 꺼준다.
		if( m_gObjMaterialGroup != null )
			m_gObjMaterialGroup.SetActive( !bIsPolishType );
	}

	/// <summary>
	/// Hides both slot lists' item objects and clears the name, recipe and cost. Slot parents and X
	/// marks are left for the bind loop to set.
	/// </summary>
	void ResetAll()
    {
		for( int i = 0; i < m_lMaterials.Count; ++i )
		{
            m_lMaterials[i].gameObject.SetActive(false);
        }

        for( int i = 0; i < m_lPolishedMaterials.Count; ++i )
        {
            m_lPolishedMaterials[i].gameObject.SetActive( false );
        }

        m_lblItemName.text = string.Empty;
        m_cCraftInfo = null;
        m_nCost = 0;
    }

    /// <summary>
    /// Re-evaluates a bound card in place, for example after inventory changes. It does not
    /// re-check the region or re-read the recipe's material list. It only refreshes slots that are
    /// currently active.
    /// </summary>
    public void RefreshItems()
    {
        // The same UID and table checks as binding. A failure logs an error and leaves the card
        // unchanged.
        int nMaxGradeItemUID = m_cCraftInfo.m_nMaxGradeItemUID;
        if( nMaxGradeItemUID < 0 )
        {
            Debug.LogError( "제조물의 아이템 UID가 잘못되었습니다." );
            return;
        }
        ItemBase cItemBase = ItemManager.getInstance().getItem<ItemBase>( nMaxGradeItemUID );
        if( cItemBase == null )
        {
            Debug.LogError( "제조하려는 무기가 ItemTable에 없습니다." );
            return;
        }

        bool bNeedDisable = false;
        int  nSpecialCase = 0;

        // The cost colour is updated before any early return, so it tracks the player's current
        // gold.
        if( UserInfo.getInstance().m_cAccountInfo.gold >= m_cCraftInfo.COST )
            m_lblCost.color = ENOUGH_MONEY;
        else
            m_lblCost.color = NOT_ENOUGH_MONEY;

        // The checker is only consulted for epic swords. For other items bNeedDisable stays false,
        // and the else branch below always runs.
        if( cItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD )
        {
            UIProduceCheckerElement cCheckerElement = m_cProduceRoot.CHECKER.GetElement( m_cCraftInfo.m_eCraftType, m_cCraftInfo.m_nUID );
            if( cCheckerElement == null )
            {
                Debug.LogError( "제조물 보유 조사기에 아무런 정보가 없습니다. 새로고침을 신청하십시오. UID: " + m_cCraftInfo.m_nUID );
                return;
            }

            if( cCheckerElement.m_bHasUpperOwn )
            {
                bNeedDisable    = true;
                nSpecialCase    = 2;    // 상위 필멸검 보유
            }
            else if( cCheckerElement.m_bHasAlreadyOwn )
            {
                bNeedDisable    = true;
                nSpecialCase    = 1;    // 필멸검 보유
            }
            else if( !cCheckerElement.m_bHasMaterial )
            {
                bNeedDisable    = true;
                nSpecialCase    = 0;    // 재료부족

                for( int i = 0; i < m_lMaterials.Count; ++i )
                {
                    if( m_lMaterials[i].gameObject.activeSelf )
                    {
                        m_lMaterials[i].RefreshItem();
                    }
                }
            }
        }
        
        if( bNeedDisable )
        {
            m_sprMagicSqureOn.enabled       = false;
            if( cItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD )
            {
                // For an owned sword, the product and every plain slot are disabled as well,
                // whether or not the slot is active.
                if( nSpecialCase != 0 )
                {
                    m_gObjButtonAlreadyOwn.SetActive    ( true );
                    m_gObjButtonProduce.SetActive       ( false );
                    m_sprDisableCover.enabled           = true;

                    m_cProduct.DisableItem();
                    for( int i = 0; i < m_lMaterials.Count; ++i )
                    {
                        m_lMaterials[i].DisableItem();
                    }
                }

                if( nSpecialCase == 1 )
                    m_lblAlreadyOwn.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( "IDS_ERROR_INVINCIBLESWORD" );
                else if( nSpecialCase == 2 )
                    m_lblAlreadyOwn.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings( "IDS_ERROR_ENCHANTRING" );
            }
        }
        else
        {
            // Undoes any earlier swap to the already-owned button before refreshing the product.
            m_gObjButtonAlreadyOwn.SetActive    ( false );
            m_gObjButtonProduce.SetActive       ( true );
            m_cProduct.RefreshItem();

            bool bIsPossible = false;
            if( m_cCraftInfo.IsEnoughMaterial() )
            {
                bIsPossible             = true;
                m_sprMagicSqureOn.enabled   = true;
            }
            else
            {
                m_sprMagicSqureOn.enabled   = false;
            }

			// The tab may have changed since binding, so the visible slot group is chosen again.
			ShowPolishedMaterialGroup( UIProduceRoot.m_eSubType );

            // 재료 아이템 갱신
            if( UIProduceRoot.m_eSubType == UIProduce.eMainTitleItemType.WEAPON || 
                UIProduceRoot.m_eSubType == UIProduce.eMainTitleItemType.ARMOR )
            {
                for( int i = 0; i < m_lPolishedMaterials.Count; ++i )
                {
                    if( m_lPolishedMaterials[i].gameObject.activeSelf )
                    {
                        m_lPolishedMaterials[i].RefreshItem();
                    }
                }
			    
			    m_gObjPolishActive.SetActive( bIsPossible );
			    m_gObjPolishInactive.SetActive( !bIsPossible );
		    }
            else
            {
                for( int i = 0; i < m_lMaterials.Count; ++i )
                {
                    if( m_lMaterials[i].gameObject.activeSelf )
                    {
                        m_lMaterials[i].RefreshItem();
                    }
                }
            }

            // Unlike binding, m_nCost is recomputed from COST in both branches here.
            int nBuffValue = 0;
            BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().RefreshBuffValues( eEVENT_PACKETTYPE.EVENT_GAME );

            // 에픽당 재료 값 셋팅 - 보석 버프는 CraftInfo에서 처리되고 있다.
            if( cItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD )
            {
                var listBuffCraft = BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().GetInGameBuffValue( eEventBuffType.CRAFT );
                if( listBuffCraft != null )
                {
                    for( int i = 0; i < listBuffCraft.Count; ++i )
                    {
                        switch( listBuffCraft[i].m_eCategory )
                        {
                            case eEventBuffCategory.DEC_COST:
                                nBuffValue += listBuffCraft[i].m_nBuffCost;
                            break;
                        }
                    }
                }

                UIAddedBuff cBuff = m_lblCost.gameObject.GetComponent<UIAddedBuff>();
                if( cBuff == null )
                    cBuff = m_lblCost.gameObject.AddComponent<UIAddedBuff>();

                GameObject gObjInstance = cBuff.Init( nBuffValue );
                if( gObjInstance != null )
                {
                    // m_nCost still holds the value from the previous bind or refresh, so the
                    // free-recipe check uses that figure.
                    if( m_nCost <= 0 )
                        gObjInstance.SetActive( false );
                    else
                        gObjInstance.transform.localPosition = new Vector3( 200, gObjInstance.transform.localPosition.y, gObjInstance.transform.localPosition.z );
                }

                // The same percentage formula as binding: COST 1000 with a sum of -10 gives about
                // 900, truncated.
                float fCost = (m_cCraftInfo.COST * ((100 + nBuffValue) * 0.01f));
                m_nCost = (int)fCost;
            }
            else
            {
                m_nCost = m_cCraftInfo.COST;
            }

            string strTmp = string.Empty;
            strTmp = string.Format( "{0:#,0}", m_nCost );
            m_lblCost.text = strTmp;

            if( bIsPossible )
            {
                UIOneButtonInstance cOneButtonInstance = m_gObjButtonProduce.GetComponent<UIOneButtonInstance>();
                if( cOneButtonInstance != null )
                    cOneButtonInstance.enabled = true;
                UIButton cButton = m_gObjButtonProduce.GetComponent<UIButton>();
                if( cButton != null )
                    cButton.isEnabled = true;
                m_lblCreate.color = m_crBasicColor;
                m_lblCreate.effectColor = m_crBasicShadow;
            }
            else
            {
                UIOneButtonInstance cOneButtonInstance = m_gObjButtonProduce.GetComponent<UIOneButtonInstance>();
                if( cOneButtonInstance != null )
                    cOneButtonInstance.enabled = false;
                UIButton cButton = m_gObjButtonProduce.GetComponent<UIButton>();
                if( cButton != null )
                    cButton.isEnabled = false;
                m_lblCreate.color = m_crInactiveColor;
                m_lblCreate.effectColor = m_crInactiveShadow;
            }

            m_gObjButtonProduce.SetActive( true );
        }
    }

    /// <summary>
    /// The button callback. Taps are dropped while the area condition fails. Otherwise the bound
    /// recipe goes to the root screen's handler.
    /// </summary>
    public void OnProduce( GameObject _gObjSender )
    {
        if( !m_bClearRegion )
            return;

        m_cProduceRoot.OnProudceTouched( m_cCraftInfo );
    }

	/// <summary>
	/// Passes each serialized reference, the bound CraftInfo and two of the lists by ref to
	/// Common.Util.Del.
	/// </summary>
	public void OnDestroy()
	{
		Common.Util.Del<UILabel>( ref m_lblCreate );
		Common.Util.Del<UILabel>( ref m_lblAlreadyOwn );
		Common.Util.Del<UILabel>( ref m_lblItemName );
		Common.Util.Del<UILabel>( ref m_lblCost );
		Common.Util.Del<UISprite>( ref m_sprRegion );
		Common.Util.Del<UIProduceBluePrintItem>( ref m_cProduct );
		Common.Util.Del<UISprite>( ref m_sprMagicSqureOn );
		Common.Util.Del<UISprite>( ref m_sprDisableCover );
		Common.Util.Del<CraftInfo>( ref m_cCraftInfo );
		Common.Util.Del<UIProduceBluePrintItem>( ref m_lMaterials );
		Common.Util.Del<GameObject>( ref m_lXMarks );
		Common.Util.Del<UIScrollView>( ref m_cScrollView );
		Common.Util.Del<GameObject>( ref m_gObjButtonProduce );
		Common.Util.Del<GameObject>( ref m_gObjButtonAlreadyOwn );
		Common.Util.Del<UIProduce>( ref m_cProduceRoot );
	}
}
