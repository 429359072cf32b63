// Stand-in for the NGUI toolkit: UIDragScrollView names the scroll view its object drags (found in its parents when unset).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void Start()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}
}
