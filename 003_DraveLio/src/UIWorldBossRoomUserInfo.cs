using UnityEngine;
using System.Collections.Generic;

public class UIWorldBossRoomUserInfo : MonoBehaviour
{
}
