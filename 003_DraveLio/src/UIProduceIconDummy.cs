/*
 * Shows a single recipe icon in the produce screen. SetInfo binds a CraftInfo, shows the item's
 * icon and its category name, and turns on the new mark and highlight when the shared UIProduce
 * checker finds a craftable recipe in that type and category.
 */
using UnityEngine;

public class UIProduceIconDummy : MonoBehaviour
{
    public UISprite m_cItemIcon;
    public GameObject m_gObjhighlight;
    public UILabel m_cItemName;
    public UISprite m_cNewMark;

    private CraftInfo m_cCraftInfo;
    public UIProduce m_cProduceRoot;

    public void Reset()
    {
        m_cItemName.text = string.Empty;
        m_cCraftInfo = null;
    }

    public bool SetInfo( CraftInfo _cCraftInfo )
    {
        // Stored before the item lookup, so a failed lookup still leaves this CraftInfo bound.
        m_cCraftInfo = _cCraftInfo;

        ItemBase cItem = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(m_cCraftInfo.m_nUID);
        if( cItem == null )
        {
            Debug.LogError("can not find item information 2 : " + m_cCraftInfo.m_nUID );
            return false;
        }

        Common.Util.SetAtlasImg(ref m_cItemIcon, cItem.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), cItem.getResPath(ObjectStats.IDX_RES_ICON), false);
        
        // Checks the whole category rather than this UID, so any craftable recipe in the category
        // turns both markers on.
        bool bShow = m_cProduceRoot.CHECKER.GetValidation(_cCraftInfo.m_eCraftType, _cCraftInfo.m_nCateroryType);
        m_cNewMark.gameObject.SetActive(bShow);
        m_gObjhighlight.SetActive(bShow);

        m_cItemName.text = ManagerBase<ItemManager>.getInstance().GetCraftCategoryName(m_cCraftInfo.m_eCraftType, m_cCraftInfo.m_nCateroryType);
        return true;
    }

    /// <summary>
    /// 해당 button EventTrigger OnClick event 에 연결
    /// </summary>
    private void OnClick()
    {
        if(m_cCraftInfo == null)
        {
            Debug.LogError("Fatal error : m_cCraftInfo is null");
            return;
        }
    }

    public void OnDestroy()
    {
        // Releases each serialized reference and the bound CraftInfo through Common.Util.Del when
        // the icon is destroyed.
        Common.Util.Del<UISprite>(ref m_cItemIcon);
        Common.Util.Del<GameObject>(ref m_gObjhighlight);
        Common.Util.Del<UILabel>(ref m_cItemName);
        Common.Util.Del<UISprite>(ref m_cNewMark);
        Common.Util.Del<CraftInfo>(ref m_cCraftInfo);
        Common.Util.Del<UIProduce>(ref m_cProduceRoot);
    }
}
