using UnityEngine;

public class UIGrowthPackage : MonoBehaviour
{
}
