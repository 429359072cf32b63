using UnityEngine;

/// <summary>
/// The detail popup of an epic sword (relic) recipe on the hero screen: the item's icon, grade,
/// name and description, its step in the relic chain, and whether its materials are at hand.
/// </summary>
public class UIEpicItemDetailInfoPop : UIPopupBase
{
	public UISprite m_sprItemImg;
	public UISprite m_sprItemGrade;
	public UILabel m_lblItemName;
	public UILabel m_lblItemDesc;
	public UILabel m_lblStepIdx;
	public GameObject m_gObjEnoughMaterial;
	public GameObject m_gObjNotEnoughMaterial;

	/// <summary>
	/// The step label is set by the touched relic slot. An unknown item leaves the popup hidden.
	/// </summary>
	public void SetEpicItemDetailInfo(CraftInfo _cCraftInfo)
	{
		if (_cCraftInfo == null)
			return;

		ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_cCraftInfo.m_nUID);
		if (cItemBase == null)
			return;

		gameObject.SetActive(true);
		OpenPopup();

		Common.Util.SetAtlasImg(ref m_sprItemImg, cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), cItemBase.getResPath(ObjectStats.IDX_RES_ICON), false);
		m_sprItemGrade.spriteName = UI_Manager.Instance.GetGradeBoxSpriteName(cItemBase.m_eGrade);
		m_lblItemName.text = cItemBase.m_strName;
		m_lblItemDesc.text = cItemBase.m_strDesc;

		bool bEnough = _cCraftInfo.IsEnoughMaterial();
		m_gObjEnoughMaterial.SetActive(bEnough);
		m_gObjNotEnoughMaterial.SetActive(!bEnough);
	}

	private void OnClose()
	{
		gameObject.SetActive(false);
	}

	public override void OnDestroy()
	{
		Common.Util.Del(ref m_sprItemImg);
		Common.Util.Del(ref m_sprItemGrade);
		Common.Util.Del(ref m_lblItemName);
		Common.Util.Del(ref m_lblItemDesc);
		Common.Util.Del(ref m_lblStepIdx);
		Common.Util.Del(ref m_gObjEnoughMaterial);
		Common.Util.Del(ref m_gObjNotEnoughMaterial);
		base.OnDestroy();
	}
}
