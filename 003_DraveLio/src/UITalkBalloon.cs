using UnityEngine;

public class UITalkBalloon : MonoBehaviour
{
}
