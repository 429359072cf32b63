/*
 * Fills a polishing-info panel for one inventory item. SetInfo resolves the item, picks an
 * epic-sword or regular-equipment layout, fills the option list, the cost label and the stat
 * labels, then calls SetDifferValueOfBattlePower. That method finds the equipped item in the same
 * slot and feeds both scores to the compare widget. The cost is kept in m_nRawCost so that
 * OnEnable can recolor it against current cash whenever the panel is shown again. Until SetInfo
 * has run, the cost shown is 0.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Producing polish 에서 메인 타이틀 및 옵션들을 셋팅 해주는 클래스
/// </summary>
public class UIProducePolishInfo : MonoBehaviour
{
    /// <summary>
    /// Option list; SetInfo also resizes its scroll view's clip region per layout.
    /// </summary>
    public PopupOptionListChunk m_cListChunk;
    public UILabel m_lblMainTitle;
    
    public UILabel m_lblBattlePowerValue;

    /// <summary>
    /// (장비에 따른 명칭) 공격력
    /// </summary>
    public UILabel m_lblTitleA;

    /// <summary>
    /// (장비에 따른 명칭) 공격력 Value
    /// </summary>
    public UILabel m_lblAValue;

    /// <summary>
    /// (장비에 따른 명칭) 마법 공격력
    /// </summary>
    public UILabel m_lblTitleB;

    /// <summary>
    /// (장비에 따른 명칭) 마법 공격력 Value
    /// </summary>
    public UILabel m_lblBValue;

    /// <summary>
    /// 방어력
    /// </summary>
    public UILabel m_lblTitleC;

    /// <summary>
    /// 방어력 Value
    /// </summary>
    public UILabel m_lblCValue;

    /// <summary>
    /// 마법 방어력
    /// </summary>
    public UILabel m_lblTitleD;

    /// <summary>
    /// 마법 방어력 Value
    /// </summary>
    public UILabel m_lblDValue;

    /// <summary>
    /// 다듬기 비용
    /// </summary>
    public UILabel m_lblCost;
	/// <summary>
	/// Shows the equipped item's score against this item's score; it is hidden when the two are
	/// equal.
	/// </summary>
	public UICompareValue m_cCompareValue;

    /// <summary>
    /// 다듬기 버튼
    /// </summary>
    public GameObject m_gObjPolishButton;

    /// <summary>
    /// Epic 검일 경우 필요한 버튼
    /// </summary>
    public GameObject m_gObjEpicButton;

    /// <summary>
    /// Set only in SetInfo, so RefreshCost can be re-run from OnEnable without the craft info.
    /// </summary>
    private int m_nRawCost;

    /// <summary>
    /// 일반 장비일 경우만 다듬질하는 값 표시
    /// </summary>
    public GameObject m_gObjPolishingView;

    /// <summary>
    /// Shifted down 30 units for epic swords and reset to zero otherwise.
    /// </summary>
    public Transform m_trTopInfo;
    public UISprite m_sprInnerBackground;
    public UISprite m_sprSetMark;

    /// <summary>
    /// Re-checks affordability against current cash every time the panel becomes active.
    /// </summary>
    void OnEnable()
    {
        RefreshCost();  
    }

    /// <summary>
    /// Affordable (white) when cost is less than or equal to cash, so exactly matching cash still
    /// shows white.
    /// </summary>
    void RefreshCost()
    {
        m_lblCost.text = Common.Util.GetCommaString(m_nRawCost);
        if (m_nRawCost <= UserInfo.getInstance().m_cAccountInfo.cash)
            m_lblCost.color = Color.white;
        else
            m_lblCost.color = Color.red;
    }
    
    /// <summary>
    /// 다듬기에 대한 Info 입력
    /// </summary>
    /// <param name="_cCraft">Craft info</param>
    /// <param name="_cInvenItem">Item info</param>
    public void SetInfo(CraftInfo _cCraft, InvenItemInfo _cInvenItem)
    {
        // A null item is ignored and the panel keeps whatever it showed before.
        if (_cInvenItem == null)
            return;
        ItemBase cItem = ItemManager.getInstance().getItem<ItemBase>(_cInvenItem.m_nUID);
        if (cItem == null)
        {
            Debug.LogError("Not exist item UID=" + _cInvenItem.m_nUID);
            return;
        }

        m_trTopInfo.localPosition = cItem.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD ? new Vector3(0f, -30f, 0f) : Vector3.zero;
        m_sprInnerBackground.height = cItem.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD ? 170 : 200;
        // NGUI clip region is (center x, center y, width, height): epic swords get height 170
        // centered at -112, other items height 192 centered at -100.
        m_cListChunk.m_ScrollView.panel.baseClipRegion = cItem.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD ? new Vector4(290f, -112f, 576f, 170f) : new Vector4(290f, -100f, 576f, 192f);

        if (cItem.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD)
        {
            m_gObjPolishingView.SetActive(false);
            m_gObjPolishButton.SetActive(false);
            
            m_gObjEpicButton.SetActive(true);
            m_lblMainTitle.gameObject.SetActive(true);
            m_lblMainTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("mag_ing_epicuser0");
            m_sprSetMark.gameObject.SetActive(false);
            // Epic swords pass no rewards and the OpType_None category to the option list.
            m_cListChunk.SetTotalOptionInfo(_cInvenItem, null, ItemOptionInfo.eOptionCategoryType.OpType_None);
        }
        else if (cItem.m_eBaseType == ITEMTYPE.eBASE.EQUIPMENT)
        {
            // Only this branch empties the result slot list before refilling; the epic-sword
            // branch leaves it untouched.
            m_cListChunk.m_cResultOptionSlotList.Clear();
            m_gObjPolishingView.SetActive(true);
            m_gObjPolishButton.SetActive(true);
            m_gObjEpicButton.SetActive(false);
            m_lblMainTitle.gameObject.SetActive(false);
            if (_cInvenItem.m_nSetOptionUID > 0)
            {
                m_sprSetMark.gameObject.SetActive(true);

                // Every tween on the set mark and its children restarts from the beginning, so the
                // mark animates again on each SetInfo call.
                UITweener[] tweens = m_sprSetMark.GetComponentsInChildren<UITweener>();

                if (tweens != null)
                {
                    for (int i = 0; i < tweens.Length; i++)
                    {
                        tweens[i].ResetToBeginning();
                        tweens[i].Play(true);
                    }
                }
            }
            else
            {
                m_sprSetMark.gameObject.SetActive(false);
            }

            // _cCraft is dereferenced here and again for the cost, so it must be non-null whenever
            // the item type is supported.
            m_cListChunk.SetTotalOptionInfo(_cInvenItem, _cCraft.GetRewards(), ItemOptionInfo.eOptionCategoryType.OpType_Fixed);
        }
        else
        {
            Debug.LogError("Not support item type");
            return;
        }

        // Items of either supported base type must also be EquipmentInfo; if not, the layout has
        // changed but cost, stats and comparison keep their previous values.
        EquipmentInfo cEquip = cItem as EquipmentInfo;
        if (cEquip == null)
        {
            Debug.LogError("Not equipment type info");
            return;
        }

        // Integer cast truncates, then one is added: COST 1700 gives 1700/850 = 2, so 3; COST 849
        // gives 1; COST 0 gives 1.
        m_nRawCost = 1 + (int)(_cCraft.COST / 850f);
        Debug.Log(_cCraft.COST);
        // Called directly because OnEnable only refreshes on activation, and the panel may already
        // be active.
        RefreshCost();

        m_lblBattlePowerValue.text = Common.Util.GetCommaString(_cInvenItem.getTotalItemScore());

        // Rows C and D start hidden and only the accessory case re-enables them, so leftover
        // defence rows from an earlier accessory disappear.
        m_lblTitleC.enabled = false;
        m_lblTitleD.enabled = false;
        m_lblCValue.enabled = false;
        m_lblDValue.enabled = false;

        // Equipment types not listed here leave the A and B labels as the previous call set them.
        switch (cEquip.m_eEquipmentType)
        {
            case EQUIPMENTTYPE.eBASE.WEAPON:
            case EQUIPMENTTYPE.eBASE.EPIC_SWORD:
			{
				float fMinPhysicalPower = cEquip.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN);
				float fMaxPhysicalPower = cEquip.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX);
				float fMinMagicPower = cEquip.getStatValue(ITEMTYPE.eOPTION.MAGIC_POWER_MIN);
				float fMaxMagicPower = cEquip.getStatValue(ITEMTYPE.eOPTION.MAGIC_POWER_MAX);

                // A row is blanked only when both min and max are at most 0: a magic-only weapon
                // with physical 0~0 gets an empty attack title and value, while 0~15 is still
                // shown.
                m_lblTitleA.text = (fMinPhysicalPower <= 0 && fMaxPhysicalPower <= 0) ? string.Empty : MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("com_info_attack");
				m_lblTitleB.text = (fMinMagicPower <= 0 && fMaxMagicPower <= 0) ? string.Empty : MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("com_info_mattack");
                
				m_lblAValue.text = (fMinPhysicalPower <= 0 && fMaxPhysicalPower <= 0) ? string.Empty : string.Format("{0}~{1}", fMinPhysicalPower, fMaxPhysicalPower);
				m_lblBValue.text = (fMinMagicPower <= 0 && fMaxMagicPower <= 0) ? string.Empty : string.Format("{0}~{1}", fMinMagicPower, fMaxMagicPower);
                
                break;
			}
            // Armor reuses rows A and B for physical and magic defence.
            case EQUIPMENTTYPE.eBASE.ARMOR:
                m_lblTitleA.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("com_info_deffence");
                m_lblTitleB.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("com_info_mdeffence");

                m_lblAValue.text = cEquip.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE).ToString();
                m_lblBValue.text = cEquip.getStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE).ToString();
                break;
            // Accessories always show all four rows, including 0~0 ranges and zero defence.
            case EQUIPMENTTYPE.eBASE.ACCESSORY:
                m_lblTitleC.enabled = true;
                m_lblTitleD.enabled = true;
                m_lblCValue.enabled = true;
                m_lblDValue.enabled = true;

                m_lblTitleA.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("com_info_attack");
                m_lblTitleB.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("com_info_mattack");
                m_lblTitleC.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("com_info_deffence");
                m_lblTitleD.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("com_info_mdeffence");

                m_lblAValue.text = string.Format("{0}~{1}", cEquip.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN), cEquip.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX));
                m_lblBValue.text = string.Format("{0}~{1}", cEquip.getStatValue(ITEMTYPE.eOPTION.MAGIC_POWER_MIN), cEquip.getStatValue(ITEMTYPE.eOPTION.MAGIC_POWER_MAX));
                m_lblCValue.text = cEquip.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE).ToString();
                m_lblDValue.text = cEquip.getStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE).ToString();

                break;
        }

        SetDifferValueOfBattlePower(cItem, _cInvenItem.getTotalItemScore());
    }

    /// <summary>
    /// 전투력 차이
    /// </summary>
    void SetDifferValueOfBattlePower(ItemBase _cInfo, int _nItemScore)
    {
        // Stays true unless the equipped item's score equals this item's score.
        bool bActive = true;
        // Initialized before any early return; those returns leave the widget's active state
        // untouched.
        m_cCompareValue.Init();

        EquipmentInfo cInfo = _cInfo as EquipmentInfo;
        // cInfo comes from an as-cast; SetInfo only calls this after its own EquipmentInfo check
        // has passed.
        EQUIPMENTTYPE.eEQUIP ePart = cInfo.m_eEquipType;

        InvenItemInfo cItem = null;

        switch (ePart)
        {
            case EQUIPMENTTYPE.eEQUIP.LEFT_HAND:
            case EQUIPMENTTYPE.eEQUIP.RIGHT_HAND:
            case EQUIPMENTTYPE.eEQUIP.AVATAR:
            case EQUIPMENTTYPE.eEQUIP.EPIC_SWORD:            
                {
                    // Hand, avatar and epic-sword items must be restricted to one class, because
                    // that class value, cast to long, is the hero key.
                    if (cInfo.m_eLimitClass == COMMONTYPE.eCLASS.ALL)
                    {
                        Debug.LogError("Wrong Associated Archer Item");
                        return;
                    }

                    // Caution : Archer와 Mage의 EQUIP ITEM은 구별이 된다.
                    InvenHeroInfo cHero = InvenHeroManager.getInstance().getValueWithKey((long)cInfo.m_eLimitClass);
                    if (cHero == null)
                    {
                        // No hero for that class yet; the comparison is abandoned.
                        Debug.LogError("게임에 들어와 지 않은 상황 - tutorial 도중 다듬기를 발생되면 싶을 수 있음");
                        return;
                    }


                    // May be null when the hero has nothing in this slot, which leads to the (0,
                    // score) comparison below.
                    cItem = cHero.getEquipItemInfo(ePart);
                    break;
                }
            default:
                {
                    // Associated Accessory
                    if (cInfo.m_eLimitClass != COMMONTYPE.eCLASS.ALL)
                    {
                        Debug.LogError("Wrong Associated Accessory Item");
                        return;
                    }

                    Dictionary<long, InvenHeroInfo> cHeroList = InvenHeroManager.getInstance().getList();
                    Dictionary<long, InvenHeroInfo>.Enumerator cHeroEnu = cHeroList.GetEnumerator();

                    // -1 marks that no candidate has been found yet.
                    int nBiggestAccessorieScore = -1;

                    InvenItemInfo cFindItem = null;

                    while (cHeroEnu.MoveNext())
                    {
                        KeyValuePair<long, InvenHeroInfo> pairHero = cHeroEnu.Current; ;
                        InvenHeroInfo cHero = pairHero.Value;

                        // Slot lookup uses this item's equip part on every hero.
                        cFindItem = cHero.getEquipItemInfo(ePart);
                        if (cFindItem == null)
                            continue;


                        // 현재가 가장 강력한 액세서리를 찾아야 되므로 EquipItem을 찾아서 score을 비교 해야 된다. 
                        // EquipItem은 보유 장비를 셋팅 해 주기 때문에.

                        ItemBase cAccessorieInfo = ItemManager.getInstance().getItem<ItemBase>(cFindItem.m_nUID);
                        if (cAccessorieInfo == null)
                        {
                            Debug.LogError("Not exist item Info : UID=" + cFindItem.m_nUID);
                            // One missing item record aborts the whole comparison, even if other
                            // heroes were already checked.
                            return;
                        }

                        // Picks by ItemBase.m_nItemScore, while the comparison later uses
                        // getTotalItemScore. Because of <=, ties go to the hero enumerated later,
                        // and Dictionary enumeration order is not specified.
                        if (nBiggestAccessorieScore < 0 || nBiggestAccessorieScore <= cAccessorieInfo.m_nItemScore)
                        {
                            nBiggestAccessorieScore = cAccessorieInfo.m_nItemScore;
                            cItem = cFindItem;
                        }
                    }

                    break;
                }
        }

        if (cItem != null)
        {
            // Only checked for existence; none of its fields are read.
            ItemBase cBefourItem = ItemManager.getInstance().getItem<ItemBase>(cItem.m_nUID);

            if (cBefourItem == null)
            {
                Debug.LogError("Not exist item Info");
                return;
            }

            // Holds the equipped item's total score, not a difference: for example, equipped 1200
            // and this item 1350 pass (1200, 1350) to SetCompareValue.
            int nDiffer = cItem.getTotalItemScore();
            if (nDiffer == _nItemScore)
                bActive = false;
            else
                bActive = true;
            m_cCompareValue.SetCompareValue(nDiffer, _nItemScore);
        }
        else
            m_cCompareValue.SetCompareValue(0, _nItemScore);

        m_cCompareValue.gameObject.SetActive(bActive);
    }
}
