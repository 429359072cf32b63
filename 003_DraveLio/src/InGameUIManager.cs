using UnityEngine;

/// <summary>
/// Owns the in-game attach dummies below it. LoadAttachPrefab loads every dummy's prefab; Init
/// initialises the loaded UI once the battle is built.
/// </summary>
public class InGameUIManager : MonoBehaviour
{
	private InGameAttachUIParent[] m_arrAttach = null;

	public void LoadAttachPrefab()
	{
		m_arrAttach = gameObject.GetComponentsInChildren<InGameAttachUIParent>(true);
		for (int i = 0; i < m_arrAttach.Length; ++i)
		{
			m_arrAttach[i].LoadPrefab();
		}
	}

	public void Init()
	{
		if (m_arrAttach == null)
		{
			return;
		}

		for (int i = 0; i < m_arrAttach.Length; ++i)
		{
			if (m_arrAttach[i] != null)
			{
				m_arrAttach[i].Init();
			}
		}
	}
}
