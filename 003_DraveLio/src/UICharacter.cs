using UnityEngine;

/// <summary>
/// One hero tab of the hero tab list: the hero's face, level and class, the soul armor the hero
/// wears, and the selection frame.
/// </summary>
public class UICharacter : MonoBehaviour
{
	public UISprite m_sprCharIcon;
	public UISprite m_sprClassIcon;
	public UILabel m_lblLevel;
	public UISprite m_sprSelected;
	public UISprite m_sprSoulArmor;

	private int m_nCharUID = 0;
	private bool m_bSelected = false;

	public int CharUID
	{
		get { return m_nCharUID; }
		set { m_nCharUID = value; }
	}

	/// <summary>
	/// The selection frame follows the flag.
	/// </summary>
	public bool Selected
	{
		get { return m_bSelected; }
		set
		{
			m_bSelected = value;
			m_sprSelected.gameObject.SetActive(m_bSelected);
		}
	}

	public void SetCharacterInfo(InvenHeroInfo _cInvenHeroInfo)
	{
		HeroInfo cHeroInfo = _cInvenHeroInfo.getHeroInfo();
		if (cHeroInfo == null)
			return;

		Common.Util.SetAtlasImg(ref m_sprCharIcon, cHeroInfo.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), cHeroInfo.getResPath(ObjectStats.IDX_RES_ICON), false);
		m_sprClassIcon.spriteName = cHeroInfo.GetClassTypeImg();
		m_lblLevel.text = string.Format("{0}", _cInvenHeroInfo.level);

		SetSoulArmorInfo(_cInvenHeroInfo);
	}

	/// <summary>
	/// Shows the icon of the soul armor (avatar) the hero wears, or hides it when none is worn.
	/// </summary>
	public void SetSoulArmorInfo(InvenHeroInfo _cInvenHeroInfo)
	{
		InvenItemInfo cItemInfo = _cInvenHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
		EquipmentInfo cEqItem = null;
		if (cItemInfo != null)
			cEqItem = ManagerBase<ItemManager>.getInstance().getEquipmentInfo(cItemInfo.m_nUID);

		if (cEqItem == null)
		{
			m_sprSoulArmor.gameObject.SetActive(false);
			return;
		}

		m_sprSoulArmor.gameObject.SetActive(true);
		Common.Util.SetAtlasImg(ref m_sprSoulArmor, cEqItem.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), cEqItem.getResPath(ObjectStats.IDX_RES_ICON), false);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_sprCharIcon);
		Common.Util.Del(ref m_sprClassIcon);
		Common.Util.Del(ref m_lblLevel);
		Common.Util.Del(ref m_sprSelected);
		Common.Util.Del(ref m_sprSoulArmor);
	}
}
