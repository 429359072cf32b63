using UnityEngine;

/// <summary>
/// The common text tooltip. While a skill button is held it stays open (PressingOpenKeep(true));
/// releasing lets it close, and EndTip closes it at once.
/// </summary>
public class CommonTooltip : GameTooltip.TooltipItem
{
	private bool m_bPressingKeep = false;

	public void PressingOpenKeep(bool _bKeep)
	{
		m_bPressingKeep = _bKeep;
		if (_bKeep == false)
			ActiveOff();
	}

	public void EndTip()
	{
		m_bPressingKeep = false;
		ActiveOff();
	}

	public override void ActiveOff()
	{
		if (m_bPressingKeep)
			return;
		base.ActiveOff();
	}
}
