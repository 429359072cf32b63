// Stand-in for the NGUI toolkit: UIPanel holds its alpha, depth, sorting order and clip region; nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] int mSortingOrder = 0;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public int sortingOrder { get { return mSortingOrder; } set { mSortingOrder = value; } }

	/// <summary>Offset of the clip window; a scroll view moves it opposite to its content.</summary>
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

	/// <summary>The clip window before the offset: x, y centre, z width, w height.</summary>
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

	/// <summary>The clip window with the offset applied.</summary>
	public Vector4 finalClipRegion { get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); } }

	public float width { get { return mClipRange.z; } }

	public float height { get { return mClipRange.w; } }

	public Transform cachedTransform { get { return transform; } }

	/// <summary>Sets the clip window: centre x, y, width, height.</summary>
	public void SetRect(float x, float y, float width, float height)
	{
		mClipRange = new Vector4(x, y, width, height);
	}
}
