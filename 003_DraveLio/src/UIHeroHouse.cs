using UnityEngine;

public class UIHeroHouse : MonoBehaviour
{
}
