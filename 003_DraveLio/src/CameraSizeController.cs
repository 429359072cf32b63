using UnityEngine;

/// <summary>
/// Keeps an orthographic camera showing the same width on any screen: CamUpdate sets the size
/// from the reference size at 16:9.
/// </summary>
public class CameraSizeController : MonoBehaviour
{
	public Camera m_cCamera = null;
	public float m_fReferenceSize = 2.4f;

	public void CamUpdate()
	{
		if (m_cCamera == null)
			m_cCamera = GetComponent<Camera>();
		if (m_cCamera == null || m_cCamera.aspect <= 0f)
			return;
		m_cCamera.orthographicSize = m_fReferenceSize * (16.0f / 9.0f) / m_cCamera.aspect;
	}
}
