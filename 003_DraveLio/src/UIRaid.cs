using UnityEngine;

/// <summary>The raid screen; its week raid panel holds the day selection.</summary>
public class UIRaid : UIBaseInstance
{
	public UIWeekRaid m_cWeekRaid = null;
}
