using UnityEngine;

/// <summary>
/// Put on a tab or button that opens only with a lobby building: the lobby menu whose building
/// state decides whether it is shown. NONE means it is always shown.
/// </summary>
public class UnlockUID : MonoBehaviour
{
	public UIMainLobby.eLobbyMenuType m_eMenuType = UIMainLobby.eLobbyMenuType.NONE;
}
