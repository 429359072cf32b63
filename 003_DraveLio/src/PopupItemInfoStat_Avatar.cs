using UnityEngine;

public class PopupItemInfoStat_Avatar : MonoBehaviour
{
}
