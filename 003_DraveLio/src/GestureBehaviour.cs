using UnityEngine;

/// <summary>
/// Swipe detection of the ordeal sea battle: a horizontal drag longer than m_fMinSwipe pixels
/// steps the camera zoom of the battle.
/// </summary>
public class GestureBehaviour : MonoBehaviour
{
	public float m_fMinSwipe = 80f;
	private Vector3 m_vDown = Vector3.zero;
	private bool m_bDown = false;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			m_vDown = Input.mousePosition;
			m_bDown = true;
		}
		else if (m_bDown && Input.GetMouseButtonUp(0))
		{
			m_bDown = false;
			if (Mathf.Abs(Input.mousePosition.x - m_vDown.x) >= m_fMinSwipe && InGameLoader.m_cInGameMain != null
				&& InGameLoader.m_cInGameMain.IS_FORCE_CAMERA == false)
			{
				InGameLoader.m_cInGameMain.OnCameraSetIndex();
			}
		}
	}
}
