// Stand-in for the NGUI toolkit: UIGrid lays its active children out in cells of a fixed size.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition();

	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	public bool repositionNow = false;

	protected virtual void Start()
	{
		Reposition();
	}

	protected virtual void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>The children to lay out, in sorting order.</summary>
	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf)) list.Add(t);
		}
		switch (sorting)
		{
			case Sorting.Alphabetic: StableSort(list, (a, b) => string.CompareOrdinal(a.name, b.name)); break;
			case Sorting.Horizontal: StableSort(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x)); break;
			case Sorting.Vertical: StableSort(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y)); break;
			case Sorting.Custom: if (onCustomSort != null) StableSort(list, onCustomSort); break;
		}
		return list;
	}

	internal static void StableSort(List<Transform> list, System.Comparison<Transform> cmp)
	{
		List<Transform> copy = new List<Transform>(list);
		list.Clear();
		for (int i = 0; i < copy.Count; ++i)
		{
			int at = list.Count;
			while (at > 0 && cmp(list[at - 1], copy[i]) > 0) --at;
			list.Insert(at, copy[i]);
		}
	}

	/// <summary>Puts each child in its cell (row after row, or column after column), then runs onReposition.</summary>
	public virtual void Reposition()
	{
		// This stub always lays cells out from the grid's own origin and never moves them back
		// inside a scroll view; NGUI's grid also offsets them by its pivot and can keep them
		// within the panel.
		repositionNow = false;
		List<Transform> list = GetChildList();
		int x = 0, y = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		if (onReposition != null) onReposition();
	}
}
