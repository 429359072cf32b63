using UnityEngine;
using Common;

/// <summary>
/// One of the player's heroes in the world boss hero change popup: face, element, name and battle
/// power. A tap is sent to the popup as OnCharSlot with this GameObject.
/// </summary>
public class UIWorldBossRoomMyHeroSlot : MonoBehaviour
{
	public UISprite		m_sprHeroIcon		= null;
	public UISprite		m_sprElement		= null;
	public UILabel		m_lblName			= null;
	public UILabel		m_lblBattlePower	= null;
	public UISprite		m_sprSelect			= null;

	[HideInInspector]
	public int			m_nUID				= 0;

	public void SetHeroInfo(HeroInfo _cHeroInfo, int _nBattlePower, eELEMENTTYPE _eElement)
	{
		m_nUID = _cHeroInfo.m_nUID;

		UI_Manager.Instance.SetHeroIcon(_cHeroInfo, ref m_sprHeroIcon);
		m_sprElement.spriteName	= UI_Manager.Instance.GetAttributeImageName(_eElement);
		m_lblName.text			= _cHeroInfo.m_strName;
		m_lblBattlePower.text	= Util.GetCommaString(_nBattlePower);
	}

	public void SetSelect(bool _bSelect)
	{
		m_sprSelect.enabled = _bSelect;
	}

	void OnClick()
	{
		UIWorldBossInvitePopup cPopup = GetComponentInParent<UIWorldBossInvitePopup>();
		if (cPopup != null)
			cPopup.OnCharSlot(gameObject);
	}

	public void OnDestroy()
	{
		Util.Del<UISprite>(ref m_sprHeroIcon);
		Util.Del<UISprite>(ref m_sprElement);
		Util.Del<UILabel>(ref m_lblName);
		Util.Del<UILabel>(ref m_lblBattlePower);
		Util.Del<UISprite>(ref m_sprSelect);
	}
}
