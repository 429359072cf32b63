using UnityEngine;

public class UnlockUID : MonoBehaviour
{
}
