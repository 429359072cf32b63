using UnityEngine;

/// <summary>One day slot of the week raid; TODAYSLOT marks today's.</summary>
public class UISelectDaySlot : MonoBehaviour
{
	[HideInInspector]
	public bool TODAYSLOT = false;
}
