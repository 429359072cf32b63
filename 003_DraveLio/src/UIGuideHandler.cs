using UnityEngine;

/// <summary>
/// Shows guide quest notices for AchievementGuideManager, which creates it under the scene's
/// "CommandHandler" object. A completed quest is shown in the main lobby's guide quest popup,
/// and only while the main lobby is the open screen.
/// </summary>
public class UIGuideHandler : MonoBehaviour
{
	public void ShowCompleteQuestPopup(AchievementGuideInfo _cInfo)
	{
		if (_cInfo == null)
			return;

		if (UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_MAIN_LOBBY)
			return;

		UIMainLobby cLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
		if (cLobby == null || cLobby.m_cGuideQuest == null)
			return;

		cLobby.m_cGuideQuest.OpenPopup();
	}
}
