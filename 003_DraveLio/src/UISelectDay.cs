using UnityEngine;

/// <summary>The day slots of the week raid; one of them is today's.</summary>
public class UISelectDay : MonoBehaviour
{
	public UISelectDaySlot[] m_arrDaySlotList = new UISelectDaySlot[0];
}
