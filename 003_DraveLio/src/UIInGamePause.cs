using UnityEngine;

/// <summary>
/// The in-game pause panel. BattleStart plays the battle-start banner once the loading screen is
/// closed; OnContinue closes the panel and resumes the battle.
/// </summary>
public class UIInGamePause : MonoBehaviour
{
	public UIInGameBattleStart m_cBattleStart = null;
	public GameObject m_gObjPanel = null;

	public void BattleStart()
	{
		if (m_gObjPanel != null)
			m_gObjPanel.SetActive(false);
		if (m_cBattleStart != null)
			m_cBattleStart.Play();
	}

	public void OnContinue(GameObject _gObjsender)
	{
		if (m_gObjPanel != null)
			m_gObjPanel.SetActive(false);
		GlobalVariables.g_bIsPause = false;
		Time.timeScale = GlobalVariables.g_fTimeScale;
	}
}
