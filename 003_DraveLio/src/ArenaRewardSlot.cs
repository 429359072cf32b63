using UnityEngine;

public class ArenaRewardSlot : MonoBehaviour
{
}
