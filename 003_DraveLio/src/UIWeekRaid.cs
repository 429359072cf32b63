using UnityEngine;

/// <summary>The week raid panel of the raid screen.</summary>
public class UIWeekRaid : MonoBehaviour
{
	public UISelectDay m_cSelectDay = null;
}
