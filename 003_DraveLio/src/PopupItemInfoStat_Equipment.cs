using UnityEngine;

public class PopupItemInfoStat_Equipment : MonoBehaviour
{
}
