using UnityEngine;

/// <summary>
/// One retry buff offered after a failed stage: its gold cost, name and effect, and the
/// selection mark the window toggles.
/// </summary>
public class UIFailBuffSlot : MonoBehaviour
{
	public UILabel m_lblCost;
	public UILabel m_lblName;
	public UILabel m_lblEffect;
	public UISprite m_sprSelect;

	public void SetBuff(int _nCost, string _strName, string _strEffect, bool _bSelect)
	{
		m_lblCost.text = Common.Util.GetCommaString(_nCost);
		m_lblName.text = _strName;
		m_lblEffect.text = _strEffect;
		m_sprSelect.enabled = _bSelect;
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_lblCost);
		Common.Util.Del(ref m_lblName);
		Common.Util.Del(ref m_lblEffect);
		Common.Util.Del(ref m_sprSelect);
	}
}
