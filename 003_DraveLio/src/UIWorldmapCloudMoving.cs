using UnityEngine;

/// <summary>
/// Moves an object back and forth horizontally between two markers in a loop. Awake picks a random
/// start phase between 0 and 0.999 so clouds move out of step. Update advances the phase by
/// deltaTime divided by m_fMovingLeftToRightTime, and a loop of 20 seconds moves it 0.05 per
/// second.
/// </summary>
public class UIWorldmapCloudMoving : MonoBehaviour
{
	public Transform m_tmLeftPos;
	public Transform m_tmRightPos;
	public float m_fMovingLeftToRightTime;

	private Transform m_tm;
	private float m_fElapseTime;
	private float m_fRatio;

	private void Awake()
	{
		m_tm = this.gameObject.transform;
		m_fElapseTime = Random.Range(0,1000) * 0.001f;
		m_fRatio = 1f / m_fMovingLeftToRightTime;
	}

	private void Update()
	{
		m_fElapseTime += Time.deltaTime * m_fRatio;

		// At 1 the phase wraps to 0, so the object jumps back to the left marker instead of moving
		// back.
		if(m_fElapseTime >= 1f)
		{
			m_fElapseTime = 0f;
		}

		SetPositionX(m_fElapseTime);
	}

	private void SetPositionX(float _fElapseTime)
	{
		Vector3 v3_Pos = m_tm.position;
		// Only x changes; y and z stay wherever the object already is.
		v3_Pos.x = Mathf.Lerp(m_tmLeftPos.position.x, m_tmRightPos.position.x, _fElapseTime);
		
		m_tm.position = v3_Pos;
	}
}
