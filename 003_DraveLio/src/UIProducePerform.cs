using UnityEngine;

/// <summary>
/// The crafting performance shown while an item is produced; the result screen opens when it ends.
/// OnSkipPerform (back key) ends it at once.
/// </summary>
public class UIProducePerform : MonoBehaviour
{
	public UIProduceItemResult m_cResult = null;
	public float m_fPerformTime = 2.0f;
	[HideInInspector]
	public bool m_bOnPerforming = false;

	private float m_fElapsed = 0f;

	void Update()
	{
		if (m_bOnPerforming == false)
			return;
		m_fElapsed += Time.deltaTime;
		if (m_fElapsed >= m_fPerformTime)
			EndPerform();
	}

	public void OnSkipPerform()
	{
		if (m_bOnPerforming)
			EndPerform();
	}

	private void EndPerform()
	{
		m_bOnPerforming = false;
		m_fElapsed = 0f;
		if (m_cResult != null)
			m_cResult.gameObject.SetActive(true);
	}
}
