/*
 * Shows one reward item's icon and grade frame, plus an attribute badge for avatar items, and
 * opens an item tooltip when clicked. SetSlot(int) resets the slot and then looks the item up by
 * UID. SetSlot(ItemBase) uses the given item without resetting. The stored UID is what OnClick
 * uses to fetch the item for the tooltip.
 */
using UnityEngine;

public class UIRewardTypeSlot : MonoBehaviour
{
    public UISprite m_sprRewardImg = null;
    public UISprite m_sprGradeBoxImg = null;
    public UISprite m_sprElementImg = null;

    /// <summary>
    /// Init sets this to -1. OnClick looks up whatever UID is stored here.
    /// </summary>
    private int m_nItemUID = -1;

    public void Init()
    {
        // Empties the reward sprite object's name and hides the badge with alpha 0.
        m_sprRewardImg.name = string.Empty;
        m_sprElementImg.alpha = 0.0f;
        m_nItemUID = -1;
    }

    public void SetSlot(int _nItemUID)
    {
        Init();

        ItemBase p_cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_nItemUID);
        // For an unknown UID the slot stays in its reset state and the stored UID stays -1.
        if (p_cItemBase == null)
        {
            return;
        }

        m_nItemUID = _nItemUID;
        Common.Util.SetAtlasImg(ref m_sprRewardImg, p_cItemBase.getResPath(9), p_cItemBase.getResPath(10), false);
        m_sprGradeBoxImg.spriteName = UI_Manager.Instance.GetGradeBoxSpriteName(p_cItemBase.m_eGrade);
        // The badge is visible only for avatar items, and only then is its sprite set from the
        // item's attribute.
        m_sprElementImg.alpha = p_cItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR ? 1.0f : 0.0f;

        if(p_cItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
        {
            m_sprElementImg.spriteName = UI_Manager.Instance.GetAttributeImageName(p_cItemBase.m_eAttr);
        }
    }

    public void SetSlot(ItemBase _cItemBase)
    {
        if(_cItemBase == null)
        {
            return;
        }

        m_nItemUID = _cItemBase.m_nUID;
        Common.Util.SetAtlasImg(ref m_sprRewardImg, _cItemBase.getResPath(9), _cItemBase.getResPath(10), false);
        // This overload does not call Init. It sets the icon colour to white and works out the
        // badge alpha again, so the badge state does not carry over.
        m_sprRewardImg.color = Color.white;
        m_sprGradeBoxImg.spriteName = UI_Manager.Instance.GetGradeBoxSpriteName(_cItemBase.m_eGrade);
        m_sprElementImg.alpha = _cItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR ? 1.0f : 0.0f;

        if (_cItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
        {
            m_sprElementImg.spriteName = UI_Manager.Instance.GetAttributeImageName(_cItemBase.m_eAttr);
        }
    }

    private void OnClick()
    {
        ItemBase p_cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(m_nItemUID);

        if (p_cItemBase != null)
        {
            // The tooltip is shown at the slot's world position, and only when the stored UID
            // resolves to an item.
            GameTooltip.Show(global::eTooltipType.EIT_ITEM, p_cItemBase, gameObject.transform.position);
        }
    }

    public void OnDestroy()
    {
        Common.Util.Del(ref m_sprRewardImg);
        Common.Util.Del(ref m_sprGradeBoxImg);
    }
}
