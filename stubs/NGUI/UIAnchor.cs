// Stand-in for the NGUI toolkit: UIAnchor, which keeps an object at a side of the screen; here it holds its camera.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera = null;
}
