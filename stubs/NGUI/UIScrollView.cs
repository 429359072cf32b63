// Stand-in for the NGUI toolkit: UIScrollView moves its content against its panel's clip window, resets, clamps and sets drag amounts.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public Vector2 customMovement = new Vector2(1f, 0f);

	public OnDragNotification onDragFinished;

	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); } }

	bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); } }

	/// <summary>Moves the content by the offset; the clip window moves the other way so it stays in place.</summary>
	public virtual void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		if (panel != null)
		{
			Vector2 co = panel.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			panel.clipOffset = co;
		}
	}

	/// <summary>Shows the content from its top-left corner.</summary>
	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	/// <summary>
	/// Scrolls so that x (0 left .. 1 right) and y (0 top .. 1 bottom) of the part of the content
	/// that overflows the clip window are shown. Content smaller than the window sits at its top-left.
	/// </summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Vector3 min, max;
		if (panel == null || !NGUIMath.CalculateRelativeWidgetBounds(transform, transform, out min, out max)) return;
		Vector4 clip = panel.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float left = min.x + hx, right = max.x - hx;
		float top = max.y - hy, bottom = min.y + hy;
		float cx = right > left ? Mathf.Lerp(left, right, x) : left;
		float cy = top > bottom ? Mathf.Lerp(top, bottom, y) : top;
		float dx = canMoveHorizontally ? cx - clip.x : 0f;
		float dy = canMoveVertically ? cy - clip.y : 0f;
		if (dx != 0f || dy != 0f) MoveRelative(new Vector3(-dx, -dy, 0f));
	}

	/// <summary>Brings content that was moved past its edges back inside the clip window. True when it moved.</summary>
	public bool RestrictWithinBounds(bool instant)
	{
		Vector3 min, max;
		if (panel == null || !NGUIMath.CalculateRelativeWidgetBounds(transform, transform, out min, out max)) return false;
		Vector4 clip = panel.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float left = min.x + hx, right = max.x - hx;
		float top = max.y - hy, bottom = min.y + hy;
		float cx = right > left ? Mathf.Clamp(clip.x, left, right) : left;
		float cy = top > bottom ? Mathf.Clamp(clip.y, bottom, top) : top;
		float dx = canMoveHorizontally ? cx - clip.x : 0f;
		float dy = canMoveVertically ? cy - clip.y : 0f;
		if (Mathf.Abs(dx) < 0.001f && Mathf.Abs(dy) < 0.001f) return false;
		MoveRelative(new Vector3(-dx, -dy, 0f));
		return true;
	}
}
