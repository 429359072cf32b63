/*
 * Shows a material slot and its tooltip for the produce screen. SetMaterialInfo takes a list of
 * item UIDs that count as one material. It shows the first item as icon, background and tooltip,
 * adds up the inventory counts of all of them, and draws a count label and a progress bar scaled
 * to the amount needed. HasAllMaterial then reports whether the bar reached full width. The
 * tooltip shows the item's region, grade, name and the chapter where it can be obtained.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIProduceMaterialDummy : MonoBehaviour
{
    public UISprite m_cItemBG;
    public UISprite m_cItemIcon;
    public UISprite m_cProgressBar;
    public UILabel m_cCount;
    [HideInInspector]
    public int m_nUID;
    [HideInInspector]
    public bool m_bTooltipOn;
    public UIProduceMaterialTooltip m_cTooTip;
    /// <summary>
    /// Full width of the progress bar, and the base that every bar width is scaled from.
    /// </summary>
    private int m_nProgressWidth;
    private bool m_bHasAllMaterial;
    public void Awake()
    {
        if( m_cTooTip == null )
        {
            Debug.LogError("There is no tooltip");
            return;
        }
        ShowToolTip(false);

        m_nProgressWidth = m_cProgressBar.width;
    }

    /// <summary>
    /// Re-reads the bar's current width as the full width, so call it while the bar is at full
    /// size.
    /// </summary>
    public void InitVariables()
    {
        m_nProgressWidth = m_cProgressBar.width;
        m_bHasAllMaterial = false;
    }

    /// <summary>
    /// _nNeedCount는 제작에 필요한 갯수. 실제 아이템 정보의 갯수는 로컬에서 가져온다.
    /// </summary>
    public void SetMaterialInfo( List<int> _lItemUID, int _nNeedCount )
    {
        if( _lItemUID == null || _lItemUID.Count <= 0 )
        {
            Debug.LogError("SetMaterialInfo error : _lItemUID is null");
            return;
        }

        Dictionary<int, ItemBase> dic = ManagerBase<ItemManager>.getInstance().getItems(_lItemUID);
        if (dic == null || dic.Count <= 0) { return; }

        ItemBase cItemBase = null;
        int index = 0;
        int nCount = 0;
        var itr = dic.GetEnumerator();
        while( itr.MoveNext() )
        {
            var curr = itr.Current;
            cItemBase = curr.Value;
                
            if( cItemBase == null )
            {
                Debug.LogError("can not find item information 1 : " + _lItemUID[index]);
                return;
            }

            // Only the first item sets the visuals, m_nUID and the tooltip; the others add only to
            // the count.
            if(index == 0) //default item 정보
            {
                m_cItemBG.spriteName = UI_Manager.Instance.GetGradeBoxSpriteName(cItemBase.m_eGrade);
                Common.Util.SetAtlasImg(ref m_cItemIcon, cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), cItemBase.getResPath(ObjectStats.IDX_RES_ICON), false);
                m_nUID = curr.Key;
                m_cTooTip.SetTooltipInfo(cItemBase);
                ShowToolTip(false);
            }

            // Counts are added up across all UIDs, so owning 2 of one and 3 of another counts as
            // 5.
            nCount += BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetItemCountWithUID(curr.Key);
            index++;
        }

        dic = null;

        m_cCount.text = string.Format("{0}/{1}", nCount, _nNeedCount);
        // Example: with a full width of 200, having 3 of 4 needed gives 150. Having 5 of 4 gives
        // 250, which is clamped to 200 and marks all materials present.
        int nWidth = Mathf.RoundToInt((float)m_nProgressWidth * (float)nCount / (float)_nNeedCount);
        if (nWidth >= m_nProgressWidth)
        {
            nWidth = m_nProgressWidth;
            m_bHasAllMaterial = true;
        }
        else
        {
            m_bHasAllMaterial = false;
        }

        m_cProgressBar.width = nWidth;
    }

    public bool HasAllMaterial()
    {
        return m_bHasAllMaterial;
    }

    /// <summary>
    /// Keeps m_bTooltipOn in step with the tooltip's active state.
    /// </summary>
    public void ShowToolTip(bool _bShow = true)
    {
        m_bTooltipOn = _bShow;
        m_cTooTip.gameObject.SetActive(_bShow);
    }

    public void OnDestroy()
    {
        Common.Util.Del<UISprite>(ref m_cItemBG);
        Common.Util.Del<UISprite>(ref m_cItemIcon);
        Common.Util.Del<UISprite>(ref m_cProgressBar);
        Common.Util.Del<UILabel>(ref m_cCount);
        Common.Util.Del<UIProduceMaterialTooltip>(ref m_cTooTip);
    }
}

/// <summary>
/// Fills the tooltip from an ItemBase. The region and grade sprites are set even when the name
/// labels are missing.
/// </summary>
public class UIProduceMaterialTooltip : MonoBehaviour
{
    public UISprite m_cRegion;
    public UISprite m_cGrade;
    public UILabel m_cName;
    public UILabel m_cObtainRegion;

    public void SetTooltipInfo(ItemBase _cItemBase)
    {
        SetRegionSprite(_cItemBase.m_nGainArea);
        SetGradeSprite(_cItemBase.m_eGrade);

        if( m_cName == null || m_cObtainRegion == null )
        {
            Debug.LogError("There is no info in the tooltip");
            return;
        }

        m_cName.text = _cItemBase.m_strName;
        // The obtain text is written only when the chapter is found; otherwise the label keeps the
        // text it had.
        ChapterInfo cChapter = ManagerBase<StageManager>.getInstance().getItem<ChapterInfo>(StageManager.TYPE_STAGE_CHAPTER, _cItemBase.m_nGainArea);
        if(cChapter != null )
            m_cObtainRegion.text = string.Format("{0}의 스테이지에서 획득 가능", cChapter.m_strName);
    }

    public void SetRegionSprite(int _nReginIndex)
    {
        // The sprite name is built from the gain-area index, so each region needs a sprite with
        // that number.
        if( m_cRegion != null )
            m_cRegion.spriteName = string.Format("UI_ProduceMaterial_Map_{0}", _nReginIndex);
    }

    public void SetGradeSprite(COMMONTYPE.eGRADE _eGrade)
    {
        if( m_cGrade != null )
            m_cGrade.spriteName = UIPopup_SkillInfo.GetGradeSpriteName(_eGrade);
    }

    public void SetItemName(string _strName)
    {
        m_cName.text = _strName;
    }

    public void SetContents(string _strContents)
    {
        m_cObtainRegion.text = _strContents;
    }

    public void OnDestroy()
    {
        Common.Util.Del<UISprite>(ref m_cRegion);
        Common.Util.Del<UISprite>(ref m_cGrade);
        Common.Util.Del<UILabel>(ref m_cName);
        Common.Util.Del<UILabel>(ref m_cObtainRegion);
    }
}
