using UnityEngine;

public class UIHeroHouseStart : MonoBehaviour
{
}
