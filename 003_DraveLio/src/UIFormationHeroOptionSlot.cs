using UnityEngine;

public class UIFormationHeroOptionSlot : MonoBehaviour
{
}
