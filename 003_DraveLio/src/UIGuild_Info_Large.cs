using UnityEngine;

public class UIGuild_Info_Large : MonoBehaviour
{
}
