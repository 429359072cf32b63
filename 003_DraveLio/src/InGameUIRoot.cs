using UnityEngine;

/// <summary>The in-game UI root; StartGame shows its anchors once the battle is built.</summary>
public class InGameUIRoot : MonoBehaviour
{
	public GameObject[] m_gObjAnchors = null;

	public void StartGame()
	{
		if (m_gObjAnchors == null)
			return;
		for (int i = 0; i < m_gObjAnchors.Length; ++i)
		{
			if (m_gObjAnchors[i] != null)
				m_gObjAnchors[i].SetActive(true);
		}
	}
}
