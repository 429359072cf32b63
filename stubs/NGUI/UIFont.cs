// Stand-in for the NGUI toolkit: UIFont, a bitmap font asset a label can print with.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
