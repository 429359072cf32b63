/*
 * Shows a popup that lists the candidate options of a random craft result. SetInfo stores the
 * reward list and fills the description from a localized format with the item's grade color tag,
 * grade text and name, then opens on the random-option tab. Both tab handlers reload m_cListChunk
 * from that same stored list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 랜덤제작 후보 리스트 팝업.
/// </summary>
public class UIProduceOptionListPopup : UIPopupBase
{
    public PopupOptionListChunk m_cListChunk;

    public UILabel m_lblDesc;
    public UILabel m_lblSubTitle;
    public UILabel m_lblEmptyInfo;
    
    private List<int> m_lRewards;

    public void SetInfo(int _nTargetItem, List<int> _lRewards)
    {
        m_lblEmptyInfo.enabled = false;

        ItemBase cItemInfo = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_nTargetItem);
        if (cItemInfo == null)
        {
            Debug.LogError("Result Craft Item is invalid! / Item Key : ");
            return;
        }

        // Kept so the tab handlers can reload the list later; SetInfo has to run before either tab
        // is used.
        m_lRewards = _lRewards;        

        string strGrade = UI_Manager.Instance.GetGradeText(cItemInfo.m_eGrade);

        m_lblDesc.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("randPopupDetailDesc"),
            "[" + NGUIText.EncodeColor(UI_Manager.Instance.GetGradeColor(cItemInfo.m_eGrade)) + "]" ,
             strGrade,
             cItemInfo.m_strName,
           0); 
        

        OnRandomOptionTouched();
    }

    public void Show()
    {
        OpenPopup();
    }

    public void Close()
    {
        ClosePopup();
    }

    /// <summary>
    /// 랜덤 옵션보기 탭
    /// </summary>
    public void OnRandomOptionTouched()
    {
        // This tab always hides the empty label, whatever the list returns.
        m_lblEmptyInfo.enabled = false;

        m_lblSubTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("randPopupDetailListSubTitle1");
        bool bNoData = m_cListChunk.SetOptionInfoWithGroupID(m_lRewards, false);
    }

    /// <summary>
    /// 옵션 수치보기 탭
    /// </summary>
    public void OnSetOptionTouched()
    {
        m_lblSubTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("randPopupDetailListSubTitle2");
        // When the value view returns false, the empty label is shown; only the other tab or
        // SetInfo hides it again.
        if (!m_cListChunk.SetOptionInfoWithGroupID(m_lRewards, true))
        {
            m_lblEmptyInfo.enabled = true;
        }
    }
}
