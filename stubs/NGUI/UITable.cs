// Stand-in for the NGUI toolkit: UITable lays its active children out in columns, each cell as big as its widgets plus padding.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	public enum Direction
	{
		Down,
		Up,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	public bool repositionNow = false;

	protected virtual void Start()
	{
		Reposition();
	}

	protected virtual void LateUpdate()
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
			case Sorting.Alphabetic: UIGrid.StableSort(list, (a, b) => string.CompareOrdinal(a.name, b.name)); break;
			case Sorting.Horizontal: UIGrid.StableSort(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x)); break;
			case Sorting.Vertical: UIGrid.StableSort(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y)); break;
			case Sorting.Custom: if (onCustomSort != null) UIGrid.StableSort(list, onCustomSort); break;
		}
		return list;
	}

	/// <summary>
	/// Puts the children in a grid of columns (0: one row): each column as wide as its widest child,
	/// each row as tall as its tallest, padding on every side of a cell. Then runs onReposition.
	/// </summary>
	public virtual void Reposition()
	{
		repositionNow = false;
		List<Transform> list = GetChildList();
		int count = list.Count;
		int cols = columns > 0 ? columns : Mathf.Max(1, count);
		int rows = count == 0 ? 0 : (count + cols - 1) / cols;
		Vector3[] mins = new Vector3[count];
		Vector3[] maxs = new Vector3[count];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];
		for (int i = 0; i < count; ++i)
		{
			NGUIMath.CalculateRelativeWidgetBounds(list[i], list[i], out mins[i], out maxs[i]);
			Vector3 s = list[i].localScale;
			mins[i] = new Vector3(mins[i].x * s.x, mins[i].y * s.y, 0f);
			maxs[i] = new Vector3(maxs[i].x * s.x, maxs[i].y * s.y, 0f);
			int c = i % cols, r = i / cols;
			colWidth[c] = Mathf.Max(colWidth[c], maxs[i].x - mins[i].x);
			rowHeight[r] = Mathf.Max(rowHeight[r], maxs[i].y - mins[i].y);
		}
		float y = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float x = 0f;
			for (int c = 0; c < cols; ++c)
			{
				int i = r * cols + c;
				if (i >= count) break;
				Transform t = list[i];
				Vector3 pos = t.localPosition;
				pos.x = x + padding.x - mins[i].x;
				pos.y = direction == Direction.Down
					? -(y + padding.y) - maxs[i].y
					: (y + padding.y) - mins[i].y;
				t.localPosition = pos;
				x += colWidth[c] + padding.x * 2f;
			}
			y += rowHeight[r] + padding.y * 2f;
		}
		if (onReposition != null) onReposition();
	}
}
