using UnityEngine;
using Common;

/// <summary>
/// The camera of the adventure world map. Zooming in moves it onto a chapter's view position and
/// narrows it to m_fZoomInSize; zooming out brings it back to the whole map. A zoom runs over the
/// given duration (m_fDefaultDuration when 0) and a new one is refused while one runs.
/// </summary>
public class UIWorldMap_ZoomCamera : MonoBehaviour
{
	public Camera		m_camThis					= null;

	public float		m_fZoomOutSize				= 1.0f;
	public float		m_fZoomInSize				= 0.5f;
	public float		m_fDefaultDuration			= 0.5f;

	[HideInInspector]
	public bool			m_bStartZoom				= false;	// 줌 진행 중.
	[HideInInspector]
	public bool			m_bZoomInitializePlay		= false;	// 챕터로 줌인 된 상태.

	private Vector3		m_vFromPos;
	private Vector3		m_vToPos;
	private float		m_fFromSize;
	private float		m_fToSize;
	private float		m_fDuration;
	private float		m_fElapsed;

	/// <summary>
	/// Puts the camera on the whole map at once and stops any zoom.
	/// </summary>
	public void Init()
	{
		m_bStartZoom			= false;
		m_bZoomInitializePlay	= false;

		if (m_camThis != null)
		{
			m_camThis.orthographicSize		= m_fZoomOutSize;
			m_camThis.transform.localPosition	= Vector3.zero;
		}
	}

	public void Open()
	{
		if (m_camThis != null)
			m_camThis.enabled = true;
	}

	public void Close()
	{
		m_bStartZoom = false;

		if (m_camThis != null)
			m_camThis.enabled = false;
	}

	public bool Zoom(bool _bZoomIn, Vector3 _vViewPos, float _fDuration = 0f)
	{
		if (m_bStartZoom || m_camThis == null)
			return false;

		m_vFromPos	= m_camThis.transform.localPosition;
		m_fFromSize	= m_camThis.orthographicSize;
		m_vToPos	= _bZoomIn ? _vViewPos : Vector3.zero;
		m_fToSize	= _bZoomIn ? m_fZoomInSize : m_fZoomOutSize;
		m_fDuration	= (_fDuration > 0f) ? _fDuration : m_fDefaultDuration;
		m_fElapsed	= 0f;

		m_bStartZoom			= true;
		m_bZoomInitializePlay	= _bZoomIn;
		return true;
	}

	public bool Zoom(bool _bZoomIn, float _fDuration = 0f)
	{
		return Zoom(_bZoomIn, Vector3.zero, _fDuration);
	}

	/// <summary>
	/// Back to the whole map at once.
	/// </summary>
	public void JustZoomOut()
	{
		Init();
	}

	void Update()
	{
		if (!m_bStartZoom)
			return;

		m_fElapsed += Time.deltaTime;
		float fRate = Mathf.Clamp01(m_fElapsed / m_fDuration);

		m_camThis.transform.localPosition	= Vector3.Lerp(m_vFromPos, m_vToPos, fRate);
		m_camThis.orthographicSize			= Mathf.Lerp(m_fFromSize, m_fToSize, fRate);

		if (fRate >= 1f)
			m_bStartZoom = false;
	}

	public void OnDestroy()
	{
		Util.Del<Camera>(ref m_camThis);
	}
}
