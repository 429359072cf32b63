using UnityEngine;

public class UIStageDetailInfo : MonoBehaviour
{
}
