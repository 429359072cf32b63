using UnityEngine;

/// <summary>The win panel of the result screen: the victory title and the confirm button.</summary>
public class UIInGame_Win : MonoBehaviour
{
	public UIInGameVictory m_cVictory = null;
	public GameObject m_gObjBtnConfirm = null;

	public void Show()
	{
		if (m_cVictory != null)
			m_cVictory.Play();
		if (m_gObjBtnConfirm != null)
			m_gObjBtnConfirm.SetActive(true);
	}
}
