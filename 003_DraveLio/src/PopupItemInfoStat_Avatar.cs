using UnityEngine;

/// <summary>
/// The stat part of the small item info for a soul armor (avatar): the battle power and the
/// element counter percent, each compared with the soul armor worn.
/// </summary>
public class PopupItemInfoStat_Avatar : MonoBehaviour
{
	public UILabel m_lblBattlePower;
	public UILabel m_lblElementValue;
	public UICompareValue m_cCompare_BattlePower;
	public UICompareValue m_cAvatarCompare_ElementValue;

	public void Init()
	{
		gameObject.SetActive(false);
		m_lblBattlePower.text = string.Empty;
		m_lblElementValue.text = string.Empty;
		InitCompare();
	}

	public void InitCompare()
	{
		m_cCompare_BattlePower.Init();
		m_cAvatarCompare_ElementValue.Init();
	}

	public void SetStat(EquipmentInfo _cItemInfo, int _nBattlePower)
	{
		gameObject.SetActive(true);
		m_lblBattlePower.text = Common.Util.GetCommaString(_nBattlePower);
		m_lblElementValue.text = string.Format("{0:0.#}%", _cItemInfo.GetElementCounterPercent());
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_lblBattlePower);
		Common.Util.Del(ref m_lblElementValue);
		Common.Util.Del(ref m_cCompare_BattlePower);
		Common.Util.Del(ref m_cAvatarCompare_ElementValue);
	}
}
