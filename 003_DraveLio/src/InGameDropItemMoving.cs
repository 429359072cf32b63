using UnityEngine;

/// <summary>
/// A dropped coin or item: it jumps out of the dead enemy (spread sideways by m_nIndex), lies a
/// moment, then flies to the gold icon and removes itself (the object the battle registered and waits for).
/// </summary>
public class InGameDropItemMoving : MonoBehaviour
{
	public const float JUMP_TIME = 0.5f;
	public const float LIE_TIME = 0.6f;
	public const float FLY_TIME = 0.4f;
	public const float JUMP_HEIGHT = 1.0f;
	public const float SPREAD_X = 0.3f;

	[HideInInspector]
	public int m_nIndex = 0;
	[HideInInspector]
	public Vector3 m_vOriginPos = Vector3.zero;

	private float m_fElapsed = 0f;
	private Vector3 m_vLandPos = Vector3.zero;

	void Start()
	{
		// Items spread left and right in turn: 0, +1, -1, +2, -2 ...
		int nSide = (m_nIndex % 2 == 0) ? -(m_nIndex / 2) : (m_nIndex / 2 + 1);
		m_vLandPos = m_vOriginPos + Vector3.right * (nSide * SPREAD_X);
	}

	void Update()
	{
		if (InGameMainBase.SKIP_TICK)
			return;

		m_fElapsed += Time.deltaTime;
		if (m_fElapsed < JUMP_TIME)
		{
			float fRate = m_fElapsed / JUMP_TIME;
			Vector3 vPos = Vector3.Lerp(m_vOriginPos, m_vLandPos, fRate);
			vPos.y += Mathf.Sin(fRate * Mathf.PI) * JUMP_HEIGHT;
			transform.position = vPos;
			return;
		}
		if (m_fElapsed < JUMP_TIME + LIE_TIME)
		{
			transform.position = m_vLandPos;
			return;
		}

		float fFly = Mathf.Clamp01((m_fElapsed - JUMP_TIME - LIE_TIME) / FLY_TIME);
		Vector3 vGoal = m_vLandPos + Vector3.up * 3f;
		if (InGameLoader.m_gObjGoldIcon != null && InGameLoader.m_camUIRoot != null && Camera.main != null)
		{
			Vector3 vScreen = InGameLoader.m_camUIRoot.WorldToScreenPoint(InGameLoader.m_gObjGoldIcon.transform.position);
			vGoal = Camera.main.ScreenToWorldPoint(vScreen);
			vGoal.z = m_vLandPos.z;
		}
		transform.position = Vector3.Lerp(m_vLandPos, vGoal, fFly);
		if (fFly >= 1f)
		{
			Destroy(gameObject);
		}
	}
}
