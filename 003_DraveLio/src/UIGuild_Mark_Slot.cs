using UnityEngine;

public class UIGuild_Mark_Slot : MonoBehaviour
{
}
