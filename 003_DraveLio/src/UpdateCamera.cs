using UnityEngine;

/// <summary>
/// Drives the in-game main camera: a zoom (size and position over a time), a forced focus on one
/// actor, and the wave start framing. cameraUpdate advances it by a time step; Update calls it
/// every frame.
/// </summary>
public class UpdateCamera : MonoBehaviour
{
	public static Vector3 POS_IN_GAME_DEFAULT_CAMERA = new Vector3(0f, 1.2f, -10f);
	public static Vector3 POS_IN_GAME_WAVE_ZOOM_IN_CAMERA = new Vector3(-3f, 1.0f, -10f);
	public static Vector3 POS_IN_GAME_BOSS_ZOOM_IN_CAMERA = new Vector3(3f, 1.4f, -10f);

	/// <summary>While true the camera follows the front of the ally line.</summary>
	public bool isPlayMoving = false;
	/// <summary>True while a setZoom is running.</summary>
	public bool isPlayZoom = false;

	private Camera m_cCamera = null;
	private Vector3 m_vOrigin = POS_IN_GAME_DEFAULT_CAMERA;
	private float m_fOriginSize = 2.4f;

	private float m_fZoomTime = 0f;
	private float m_fZoomElapsed = 0f;
	private float m_fZoomFromSize = 0f;
	private float m_fZoomToSize = 0f;
	private Vector3 m_vZoomFromPos = Vector3.zero;
	private Vector3 m_vZoomToPos = Vector3.zero;

	private ObjectActor m_cFocusTarget = null;
	private bool m_bFocusZoom = false;

	public new Camera camera
	{
		get
		{
			if (m_cCamera == null)
				m_cCamera = GetComponent<Camera>();
			return m_cCamera;
		}
	}

	void Update()
	{
		cameraUpdate(Time.deltaTime);
	}

	/// <summary>Advances the zoom, the forced focus and the moving camera by _fDelta seconds.</summary>
	public void cameraUpdate(float _fDelta)
	{
		if (isPlayZoom)
		{
			m_fZoomElapsed += _fDelta;
			float fRate = m_fZoomTime <= 0f ? 1f : Mathf.Clamp01(m_fZoomElapsed / m_fZoomTime);
			transform.localPosition = Vector3.Lerp(m_vZoomFromPos, m_vZoomToPos, fRate);
			if (camera != null)
				camera.orthographicSize = Mathf.Lerp(m_fZoomFromSize, m_fZoomToSize, fRate);
			if (fRate >= 1f)
				isPlayZoom = false;
			return;
		}

		if (m_cFocusTarget != null)
		{
			Vector3 vPos = transform.localPosition;
			vPos.x = Mathf.Lerp(vPos.x, m_cFocusTarget.Position.x, _fDelta * 5f);
			transform.localPosition = vPos;
			if (m_bFocusZoom && camera != null)
				camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, m_fOriginSize * 0.8f, _fDelta * 5f);
			return;
		}

		if (isPlayMoving && IsUpdateFrontPos())
		{
			Vector3 vPos = transform.localPosition;
			vPos.x = Mathf.Lerp(vPos.x, GetFrontPosX(), _fDelta * 2f);
			transform.localPosition = vPos;
		}
	}

	/// <summary>Moves to _vPos and to orthographic size _fSize in _fTime seconds.</summary>
	public void setZoom(float _fTime, float _fSize, Vector3 _vPos)
	{
		m_fZoomTime = _fTime;
		m_fZoomElapsed = 0f;
		m_fZoomFromSize = camera != null ? camera.orthographicSize : _fSize;
		m_fZoomToSize = _fSize;
		m_vZoomFromPos = transform.localPosition;
		m_vZoomToPos = _vPos;
		isPlayZoom = true;
	}

	public void setFieldOfView(float _fSize)
	{
		m_fOriginSize = _fSize;
		if (camera != null)
			camera.orthographicSize = _fSize;
	}

	public void setPosition(Vector3 _vPos)
	{
		isPlayZoom = false;
		transform.localPosition = _vPos;
	}

	/// <summary>Frames the start of a wave from the default position and size.</summary>
	public void setWaveInitCamera()
	{
		isPlayZoom = false;
		m_cFocusTarget = null;
		transform.localPosition = m_vOrigin;
		if (camera != null)
			camera.orthographicSize = m_fOriginSize;
	}

	/// <summary>Keeps the camera on the actor until ResetOrigin; _bZoom also zooms in on it.</summary>
	public void SetForceFocusTarget(ObjectActor _cActor, bool _bZoom)
	{
		m_cFocusTarget = _cActor;
		m_bFocusZoom = _bZoom;
	}

	public void ResetOrigin()
	{
		m_cFocusTarget = null;
		m_bFocusZoom = false;
		setZoom(0.5f, m_fOriginSize, m_vOrigin);
	}

	/// <summary>True when the front ally has moved off the camera's centre.</summary>
	public bool IsUpdateFrontPos()
	{
		if (InGameLoader.m_cInGameMain == null)
			return false;
		return Mathf.Abs(GetFrontPosX() - transform.localPosition.x) > 0.01f;
	}

	private float GetFrontPosX()
	{
		float fFront = m_vOrigin.x;
		if (InGameLoader.m_cInGameMain == null)
			return fFront;
		System.Collections.Generic.List<ObjectActor> list = InGameLoader.m_cInGameMain.NowAllyList;
		bool bFound = false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] == null || list[i].getStats == eOBJECTACTORSTATS.DEAD)
				continue;
			fFront = bFound ? Mathf.Max(fFront, list[i].Position.x) : list[i].Position.x;
			bFound = true;
		}
		return bFound ? Mathf.Clamp(fFront, -InGameMainBase.DIST_BLOCK, InGameMainBase.DIST_BLOCK) : m_vOrigin.x;
	}
}
