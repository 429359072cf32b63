using UnityEngine;

/// <summary>
/// The stat part of the small item info for equipment: the battle power and its comparison
/// with the item worn in the same part.
/// </summary>
public class PopupItemInfoStat_Equipment : MonoBehaviour
{
	public UILabel m_lblBattlePower;
	public UICompareValue m_cCompare_BattlePower;

	public void Init()
	{
		gameObject.SetActive(false);
		m_lblBattlePower.text = string.Empty;
		InitCompare();
	}

	public void InitCompare()
	{
		m_cCompare_BattlePower.Init();
	}

	public void SetStat(EquipmentInfo _cItemInfo, int _nBattlePower)
	{
		gameObject.SetActive(true);
		m_lblBattlePower.text = Common.Util.GetCommaString(_nBattlePower);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_lblBattlePower);
		Common.Util.Del(ref m_cCompare_BattlePower);
	}
}
