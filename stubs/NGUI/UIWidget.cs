// Stand-in for the NGUI toolkit: the base widget. It holds colour, alpha, depth, size and pivot; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected Material mMat;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public virtual int width { get { return mWidth; } set { mWidth = value; } }

	public virtual int height { get { return mHeight; } set { mHeight = value; } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	public Vector2 localSize { get { return new Vector2(width, height); } }

	public virtual Material material { get { return mMat; } set { mMat = value; } }

	/// <summary>Offset of the pivot inside the rectangle: x 0 left .. 1 right, y 0 bottom .. 1 top.</summary>
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	/// <summary>The four corners of the rectangle in the widget's own space (bottom-left, top-left, top-right, bottom-right).</summary>
	public Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * width;
			float y0 = -po.y * height;
			float x1 = x0 + width;
			float y1 = y0 + height;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	/// <summary>Re-applies anchors to other objects; this stand-in keeps no anchors, so sizes and positions stay as set.</summary>
	public void UpdateAnchors() { }

	public virtual void MakePixelPerfect() { }
}
