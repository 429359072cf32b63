using UnityEngine;
using Common;

/// <summary>
/// A game tip line; each show picks one of m_arrTipKeys at random and reads it from the game
/// tips table.
/// </summary>
public class UILoadingGameTip : UILoadingBase
{
	public UILabel	m_lblGameTip	= null;
	public string[]	m_arrTipKeys	= null;

	public override void SetShow(bool _bShow)
	{
		if (_bShow && m_arrTipKeys != null && m_arrTipKeys.Length > 0)
		{
			string strKey = m_arrTipKeys[Random.Range(0, m_arrTipKeys.Length)];
			m_lblGameTip.text = MultiTypeBaseListManager<StringsManager>.getInstance().getGameTips(strKey);
		}

		base.SetShow(_bShow);
	}

	public override void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblGameTip);
	}
}
