using UnityEngine;

public class DamageLabel : MonoBehaviour
{
}
