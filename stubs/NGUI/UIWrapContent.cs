// Stand-in for the NGUI toolkit: UIWrapContent reuses a few children as the rows of a long scrolled list and calls onInitializeItem for each row it shows.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	/// <summary>Range of real indices rows may take; equal values mean no limit.</summary>
	public int minIndex = 0;
	public int maxIndex = 0;
	public OnInitializeItem onInitializeItem;

	protected UIPanel mPanel;
	protected UIScrollView mScroll;
	protected bool mHorizontal = false;
	protected List<Transform> mChildren = new List<Transform>();
	HashSet<Transform> mCulled = new HashSet<Transform>();
	bool mFirstTime = true;
	Vector2 mLastClipOffset;

	protected virtual void Start()
	{
		SortAlphabetically(false);
		WrapContent();
		mFirstTime = false;
	}

	protected virtual void Update()
	{
		if (mPanel != null && mPanel.clipOffset != mLastClipOffset) WrapContent();
	}

	protected bool CacheScrollView()
	{
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
		if (mScroll == null) return false;
		mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal
			|| (mScroll.movement == UIScrollView.Movement.Custom && mScroll.customMovement.x != 0f && mScroll.customMovement.y == 0f);
		return true;
	}

	/// <summary>
	/// Takes the children in name order and sets them one item size apart, starting at 0: rightwards
	/// when scrolling horizontally, else downwards, or upwards when upwards is true. Each is initialised.
	/// </summary>
	public void SortAlphabetically(bool upwards)
	{
		if (!CacheScrollView()) return;
		mChildren.Clear();
		mCulled.Clear();
		for (int i = 0; i < transform.childCount; ++i) mChildren.Add(transform.GetChild(i));
		UIGrid.StableSort(mChildren, (a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			float z = t.localPosition.z;
			float step = i * itemSize;
			t.localPosition = mHorizontal ? new Vector3(step, 0f, z) : new Vector3(0f, upwards ? step : -step, z);
			UpdateItem(t, i);
		}
	}

	/// <summary>Moves the rows that left the clip window to its other side and initialises them with their new real index.</summary>
	public virtual void WrapContent()
	{
		if (mPanel == null && !CacheScrollView()) return;
		mLastClipOffset = mPanel.clipOffset;
		if (mChildren.Count == 0) return;
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector4 clip = mPanel.finalClipRegion;
		// The clip centre in this object's space (the panel's space shifted by this object's position under it).
		Vector3 offset = NGUIMath.ToSpace(Vector3.zero, transform, mPanel.transform);
		Vector2 center = new Vector2(clip.x - offset.x, clip.y - offset.y);
		float half = (mHorizontal ? clip.z : clip.w) * 0.5f;
		bool limited = minIndex != maxIndex;

		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			Vector3 pos = t.localPosition;
			float distance = mHorizontal ? pos.x - center.x : pos.y - center.y;
			float shift = 0f;
			if (distance < -extents) shift = extents * 2f;
			else if (distance > extents) shift = -extents * 2f;
			if (shift != 0f)
			{
				if (mHorizontal) pos.x += shift; else pos.y += shift;
				int realIndex = mHorizontal ? Mathf.RoundToInt(pos.x / itemSize) : Mathf.RoundToInt(pos.y / itemSize);
				if (!limited || (minIndex <= realIndex && realIndex <= maxIndex))
				{
					t.localPosition = pos;
					UpdateItem(t, i);
				}
				distance += shift;
			}
			if (cullContent && !mFirstTime)
			{
				bool visible = Mathf.Abs(mHorizontal ? t.localPosition.x - center.x : t.localPosition.y - center.y) < half + itemSize;
				if (!visible && t.gameObject.activeSelf) { t.gameObject.SetActive(false); mCulled.Add(t); }
				else if (visible && mCulled.Remove(t)) t.gameObject.SetActive(true);
			}
		}
	}

	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		int realIndex = Mathf.RoundToInt((mHorizontal ? item.localPosition.x : item.localPosition.y) / itemSize);
		onInitializeItem(item.gameObject, index, realIndex);
	}
}
