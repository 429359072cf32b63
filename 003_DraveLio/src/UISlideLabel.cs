using UnityEngine;

public class UISlideLabel : MonoBehaviour
{
}
