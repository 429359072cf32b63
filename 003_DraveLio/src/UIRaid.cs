using UnityEngine;

/// <summary>The raid screen; its week raid panel holds the day selection.</summary>
public class UIRaid : UIBaseInstance
{
	public UIWeekRaid m_cWeekRaid = null;

	// The screen shows its week raid panel.
	public override void Open()
	{
		base.Open();
		m_cWeekRaid.Open();
	}
}
