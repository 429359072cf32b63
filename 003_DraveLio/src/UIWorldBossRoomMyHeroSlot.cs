using UnityEngine;
using System.Collections.Generic;

public class UIWorldBossRoomMyHeroSlot : MonoBehaviour
{
}
