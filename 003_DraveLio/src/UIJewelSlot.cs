/*
 * Shows one jewel or gemstone inventory item in a slot of the jewel screen and passes clicks on it
 * to that screen. SetInfo always clears the slot through ResetInfo first. It then fills the
 * background frame, icon, count, new mark and, for non-epic jewels, a region badge, and last
 * decides whether the recommend icon shows for the given hero class. OnClick uses the stored
 * sequence ID to clear the item's new state in the inventory and in the user's identified-jewel
 * list before handing the slot's GameObject to UIJewelManage.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class UIJewelSlot : MonoBehaviour {

    /// <summary>
    /// Inventory sequence of the shown item; ResetInfo sets it to -1 and OnClick ignores any value
    /// of zero or below, so clicking an empty slot does nothing.
    /// </summary>
    [HideInInspector]
    public long m_lJewelSeqID;
    [HideInInspector]
    public int m_nJewelUID;
    /// <summary>
    /// Set only when a jewel or gemstone is shown; ResetInfo leaves it unchanged.
    /// </summary>
    [HideInInspector]
    public int m_nSlotIndex;
    [HideInInspector]
    public ItemBase m_cItemBase;

	public UISprite	m_sprJewelBackground;
	public UISprite	m_sprJewelIcon;
	public UISprite	m_sprSelectionFrame;
    public UISprite m_sprNewMark;

	public UILabel	m_lblCount;

    public UISprite m_sprRegion;

    public GameObject m_gObjRecommandIcon;

    bool m_bSelected;

    public bool SELECT
    {
        get { return m_bSelected; }
        // Keeps the flag and the selection frame's visibility in step; if the frame is not
        // assigned, the flag is still stored.
        set
        {
            m_bSelected = value;
            if(m_sprSelectionFrame != null)
                m_sprSelectionFrame.gameObject.SetActive(m_bSelected);
        }
    }

	/// <summary>
	/// Returns the slot to its empty state; every sprite, the label and the recommend icon must be
	/// assigned, since only the selection frame is null-checked.
	/// </summary>
	public void ResetInfo()
	{
        m_cItemBase             = null;
        m_lJewelSeqID           = -1;
        m_nJewelUID             = -1;
        this.SELECT             = false;
        
        m_sprJewelIcon.gameObject.SetActive(false);
		m_lblCount.gameObject.SetActive(false);
		m_sprNewMark.gameObject.SetActive(false);
		m_sprJewelBackground.gameObject.SetActive(false);

        m_sprRegion.gameObject.SetActive(false);

        m_gObjRecommandIcon.SetActive(false);
    }


	public void SetInfo(int _nIdx, InvenItemInfo _cInvenItem, bool _bNew = false, COMMONTYPE.eCLASS _eClass = COMMONTYPE.eCLASS.UNKNOWN)
	{    
		// Clearing first means an early return below leaves a blank slot rather than the previous
		// item.
		ResetInfo();

        if(_cInvenItem == null)
            return;
        
        ItemBase cBase = _cInvenItem.getItemInfo((ITEMTYPE.eBASE)_cInvenItem.cItem.type);
        // Stored even when null, so m_cItemBase always reflects the last call.
        m_cItemBase = cBase;

        if (cBase == null)
       		return;

        bool bCheckCriteria = false;

        // Only these two base types fill the visible parts; any other type keeps the slot blank,
        // though the recommend check below still runs for it.
        if (cBase.m_eBaseType == ITEMTYPE.eBASE.JEWELRY || cBase.m_eBaseType == ITEMTYPE.eBASE.GEMSTONE)
		{
            bool bActivatePath = false;
        	m_nSlotIndex 		= _nIdx;
        	m_lJewelSeqID		= _cInvenItem.m_lSequence;
        	m_nJewelUID  		= _cInvenItem.m_nUID;
			
			m_sprJewelIcon.gameObject.SetActive(true);
			m_lblCount.gameObject.SetActive(true);

        	string strAtlasName = string.Empty;
        	string strSpriteName = string.Empty;
        	if (cBase.m_eBaseType == ITEMTYPE.eBASE.JEWELRY)
        	{
				StackableItemInfo cSItem = cBase as StackableItemInfo;

				if (cSItem.m_eJewelType == COMMONTYPE.eJEWELTYPE.SAPPHIRE)
				{
					// A sapphire counts as recommended for these three classes without looking at
					// its options.
					if (_eClass == COMMONTYPE.eCLASS.KNIGHT ||
						_eClass == COMMONTYPE.eCLASS.ROGUE || 
						_eClass == COMMONTYPE.eCLASS.ARCHER  )
					{
						bCheckCriteria = true;
					}
				}

       			// Epic jewels get the epic frame and no region badge; every other jewel uses the
       			// normal frame and shows the badge.
       			if (cSItem.m_eJewelType == COMMONTYPE.eJEWELTYPE.EPIC_JEWEL)
       			{
                    strAtlasName = StringsManager.getAtlasName(eATLAS.ATLAS_UI_NORMAL_5);
                    strSpriteName = StringsManager.getAtlasSP(eATLAS_SP.SEQUENCE_JEWEL_SLOT_FRAME_EPIC);
       			}
				else
				{
					strAtlasName = StringsManager.getAtlasName(eATLAS.ATLAS_UI_NORMAL_5);
					strSpriteName = StringsManager.getAtlasSP(eATLAS_SP.SEQUENCE_JEWEL_SLOT_FRAME_NOMAL);
					bActivatePath = true;
				}
       		}
			else
			{
				// Gemstones use the book slot frame and never show the region badge.
				strAtlasName = StringsManager.getAtlasName(eATLAS.ATLAS_UI_NORMAL_5);
    			strSpriteName = StringsManager.getAtlasSP(eATLAS_SP.SEQUENCE_SP_BOOK_SLOT_NORMAL);
			}

			Util.SetAtlasImg(ref m_sprJewelBackground, strAtlasName, strSpriteName);

			m_sprJewelBackground.gameObject.SetActive(true);

        	m_lblCount.text = string.Format("{0}", _cInvenItem.cItem.count.ToString());
        	// The new mark follows the user's identified-jewel list, not the inventory item's
        	// m_bNew flag.
        	m_sprNewMark.gameObject.SetActive( UserInfo.getInstance().m_Identified_Jewel_List.Contains(_cInvenItem.m_lSequence) );

            Util.SetAtlasImg(ref m_sprJewelIcon, cBase.getResPath(9), cBase.getResPath(10));

			if(bActivatePath == true)
			{
	            int nRegion = cBase.m_nGainArea;

	            // The badge sprite is named after the gain area, e.g. area 3 gives UI_region_3; if
	            // the atlas or that sprite is missing, the badge stays hidden.
	            string sprName = string.Format("UI_region_{0}", nRegion);

	            UIAtlas atlas = m_sprRegion.atlas;
	            if(atlas == null)
	                m_sprRegion.gameObject.SetActive(false);
	            else
	            {
	                UISpriteData spriteData = atlas.GetSprite(sprName);

	                if(spriteData == null)
	                    m_sprRegion.gameObject.SetActive(false);
	                else
	                {
	                    m_sprRegion.spriteName = sprName;
	                    m_sprRegion.gameObject.SetActive(true);
	                }
	            }
			}
		}

		// Otherwise the item is recommended when any of its fixed options is a base stat of the
		// class.
		if(bCheckCriteria == false)
		{
			List<ItemOptionInfo> optionInfoList = cBase.getFixedOptionInfoList();
			for(int i = 0; i < optionInfoList.Count; ++i)
			{
				if(HeroManager.getInstance().IsHeroBaseStat(_eClass, optionInfoList[i].m_eType) == true)
				{
					bCheckCriteria = true;
				}
			}
		}

		m_gObjRecommandIcon.SetActive(bCheckCriteria);

	}


    void OnClick()
    {
        if(m_lJewelSeqID <= 0)
            return;

		AudioSource source = sAudioManager.getInstance().EffectSoundPlay("UI_Btn_Onceclick", true);

        // Nothing changes unless the jewel screen is open.
        UIJewelManage cManage = UI_Manager.Instance.GetUI_Script<UIJewelManage>(eUI_InstanceType.EUI_JEWEL);
        if(cManage != null)
        {
            InvenItemInfo cInvenItem = InvenItemManager.getInstance().getValueWithKey(m_lJewelSeqID);
            
            if(cInvenItem != null)
            {
                cInvenItem.m_bNew = false;
                m_sprNewMark.gameObject.SetActive(false);
            }

            // Dropping the sequence from this list keeps the new mark off when SetInfo runs again
            // for this item.
            bool bExecute = UserInfo.getInstance().m_Identified_Jewel_List.Remove(m_lJewelSeqID);

            cManage.OnSelectInventoryJewel(gameObject);
        }
    }


    public void OnDestroy()
    {
        Util.Del(ref m_sprJewelBackground);
        Util.Del(ref m_sprJewelIcon);
        Util.Del(ref m_sprSelectionFrame);
        Util.Del(ref m_sprNewMark);
        Util.Del(ref m_lblCount);
    }
}
