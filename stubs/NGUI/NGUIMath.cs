// Stand-in for the NGUI toolkit: NGUIMath, the geometry helpers the layout components use.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// Bounds of the widgets under root (root's own included), in the space of relativeTo, following
	/// positions and scales up the parents (rotation is not followed). False when there is no active widget.
	/// </summary>
	internal static bool CalculateRelativeWidgetBounds(Transform relativeTo, Transform root, out Vector3 min, out Vector3 max)
	{
		min = new Vector3(float.MaxValue, float.MaxValue, 0f);
		max = new Vector3(float.MinValue, float.MinValue, 0f);
		bool any = false;
		UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>(false);
		foreach (UIWidget w in widgets)
		{
			if (!w.enabled) continue;
			foreach (Vector3 corner in w.localCorners)
			{
				Vector3 p = ToSpace(corner, w.transform, relativeTo);
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
				any = true;
			}
		}
		if (!any) { min = Vector3.zero; max = Vector3.zero; }
		return any;
	}

	/// <summary>A point given in from's space, expressed in the space of ancestor (world space if ancestor is null or not above from).</summary>
	internal static Vector3 ToSpace(Vector3 p, Transform from, Transform ancestor)
	{
		for (Transform t = from; t != null && t != ancestor; t = t.parent)
		{
			Vector3 s = t.localScale;
			p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
		}
		return p;
	}
}
