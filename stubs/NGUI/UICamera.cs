// Stand-in for the NGUI toolkit: UICamera, the UI event camera. It keeps the current touch, hit and hovered object that
// the game reads; input is not read from a device, so these hold what was last set.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta,
	}

	/// <summary>State of one touch (or the mouse).</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	/// <summary>Every enabled UI camera.</summary>
	public static List<UICamera> list = new List<UICamera>();

	public static RaycastHit lastHit;
	public static int currentTouchID = -1;
	public static Camera currentCamera = null;
	public static MouseOrTouch currentTouch = null;
	public static GameObject hoveredObject;

	Camera mCam;

	/// <summary>The camera on this object.</summary>
	public Camera camera
	{
		get
		{
			if (mCam == null) mCam = GetComponent<Camera>();
			return mCam;
		}
	}

	/// <summary>The camera of the first UI camera.</summary>
	public static Camera mainCamera
	{
		get
		{
			UICamera cam = list.Count > 0 ? list[0] : null;
			return cam != null ? cam.camera : null;
		}
	}

	/// <summary>True while the pointer is over a UI object.</summary>
	public static bool isOverUI { get { return hoveredObject != null; } }

	void Awake() { if (!list.Contains(this)) list.Add(this); }

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }

	void OnDisable() { list.Remove(this); }

	void OnDestroy() { list.Remove(this); }

	/// <summary>The UI camera whose object is on the layer, else the first one.</summary>
	public static UICamera FindCameraForLayer(int layer)
	{
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].gameObject.layer == layer) return list[i];
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null) return list[i];
		return null;
	}
}
