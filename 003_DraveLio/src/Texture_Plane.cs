using UnityEngine;

/// <summary>
/// A textured plane shown over the battle (status texts such as GUARD or STUN, the ghost of a
/// fallen ally, the battle gauge). SetTexture loads the texture and shows the plane; a plane set
/// to hide by itself goes back to the pool after SHOW_TIME seconds.
/// </summary>
public class Texture_Plane : MonoBehaviour
{
	public const float SHOW_TIME = 1.0f;
	/// <summary>Rise in world units while shown.</summary>
	public const float RISE = 0.5f;

	[HideInInspector]
	public bool m_bUse = false;

	private Renderer m_cRenderer = null;
	private bool m_bAutoHide = false;
	private float m_fElapsed = 0f;
	private Vector3 m_vStart = Vector3.zero;

	public void SetPosition(Vector3 _vPos)
	{
		m_vStart = _vPos;
		transform.position = _vPos;
	}

	public void SetTexture(string _strPath, ePLANE_TYPE _ePlaneType, bool _bAutoHide = false)
	{
		m_bAutoHide = _bAutoHide;
		m_fElapsed = 0f;
		m_bUse = true;

		Texture cTexture = Resources.Load(_strPath) as Texture;
		if (m_cRenderer == null)
			m_cRenderer = GetComponent<Renderer>();
		if (m_cRenderer != null && cTexture != null)
			m_cRenderer.material.mainTexture = cTexture;
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		m_bUse = false;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (m_bAutoHide == false)
			return;
		m_fElapsed += Time.deltaTime;
		transform.position = m_vStart + Vector3.up * (RISE * Mathf.Min(1f, m_fElapsed / SHOW_TIME));
		if (m_fElapsed >= SHOW_TIME)
			Hide();
	}
}
