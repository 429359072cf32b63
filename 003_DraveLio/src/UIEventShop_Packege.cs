using UnityEngine;

public class UIEventShop_Packege : MonoBehaviour
{
}
