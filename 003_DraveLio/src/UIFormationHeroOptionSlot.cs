using UnityEngine;

/// <summary>
/// One hero of the team screen's hero list: face, level and element, and whether the hero is in
/// the formation. Touching it hands the slot to the team screen, which puts the hero in or out.
/// </summary>
public class UIFormationHeroOptionSlot : MonoBehaviour
{
	public UISprite m_sprCharIcon;
	public UISprite m_sprElement;
	public UILabel m_lblLevel;
	public GameObject m_gObjSelected;

	[HideInInspector]
	public int m_nUID = 0;

	[HideInInspector]
	public eELEMENTTYPE m_eElementType = eELEMENTTYPE.UNKNOWN;

	private bool m_bIsSelected = false;

	public bool IS_SELECTED
	{
		get { return m_bIsSelected; }
	}

	public void SetSlot(InvenHeroInfo _cInvenHeroInfo, bool _bSelected)
	{
		HeroInfo cHeroInfo = _cInvenHeroInfo.getHeroInfo();
		m_nUID = _cInvenHeroInfo.code;
		m_eElementType = cHeroInfo.m_eAttr;

		Common.Util.SetAtlasImg(ref m_sprCharIcon, cHeroInfo.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), cHeroInfo.getResPath(ObjectStats.IDX_RES_ICON), false);
		m_sprElement.spriteName = string.Format("icon_element_{0}", m_eElementType.ToString().ToLower());
		m_lblLevel.text = string.Format("{0}", _cInvenHeroInfo.level);
		Activate(_bSelected);
	}

	/// <summary>
	/// Marks the hero as in (true) or out of (false) the formation.
	/// </summary>
	public void Activate(bool _bSelected)
	{
		m_bIsSelected = _bSelected;
		m_gObjSelected.SetActive(_bSelected);
	}

	private void OnClick()
	{
		UITeamManage cTeamManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
		if (cTeamManage != null)
			cTeamManage.OnTouchHeroOptionSlot(this);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_sprCharIcon);
		Common.Util.Del(ref m_sprElement);
		Common.Util.Del(ref m_lblLevel);
		Common.Util.Del(ref m_gObjSelected);
	}
}
