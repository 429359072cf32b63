using UnityEngine;

public class UIInventoryBag : MonoBehaviour
{
}
