using UnityEngine;

/// <summary>The ordeal sea background: it drifts left and wraps around after m_fWrapWidth.</summary>
public class MoveBackground : MonoBehaviour
{
	public float m_fSpeed = 0.2f;
	public float m_fWrapWidth = 20f;
	private Vector3 m_vStart = Vector3.zero;
	private float m_fOffset = 0f;

	void Start()
	{
		m_vStart = transform.localPosition;
	}

	void Update()
	{
		m_fOffset = (m_fOffset + Time.deltaTime * m_fSpeed) % m_fWrapWidth;
		transform.localPosition = m_vStart + Vector3.left * m_fOffset;
	}
}
