using UnityEngine;
using Common;

/// <summary>
/// The name plate of a lobby building. It holds the building object made for it, shows the
/// building's name, its lock while the building is closed and a new mark with a count; clicks are
/// sent to the lobby as OnClickMenu with this GameObject.
/// </summary>
public class MenuBuildingSlot : MonoBehaviour
{
	public UIMainLobby.eLobbyMenuType	m_eLobbyMenuType	= UIMainLobby.eLobbyMenuType.NONE;

	public UILabel						m_lblName			= null;
	public GameObject					m_gObjLock			= null;
	public GameObject					m_gObjNewMark		= null;
	public UILabel						m_lblNewCount		= null;
	public UITweener[]					m_arrTweenAppear	= null;		// 등장 연출.

	private GameObject					m_gObjBuilding		= null;

	public void SetData(GameObject _gObjBuilding)
	{
		m_gObjBuilding = _gObjBuilding;

		Refresh();
	}

	/// <summary>
	/// Shows the name and the lock from the building's current state; a disabled building hides
	/// the whole plate.
	/// </summary>
	public void Refresh()
	{
		COMMONTYPE.eBuildingState eState = Util.LobbyBuildingState(m_eLobbyMenuType);

		gameObject.SetActive(eState != COMMONTYPE.eBuildingState.DISABLE);

		if (m_lblName != null)
			m_lblName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(m_eLobbyMenuType.ToString());
		if (m_gObjLock != null)
			m_gObjLock.SetActive(eState == COMMONTYPE.eBuildingState.CLOSE);
		if (m_gObjBuilding != null)
			m_gObjBuilding.SetActive(true);
	}

	/// <summary>
	/// Ends the appearing tweens at once.
	/// </summary>
	public void Skip()
	{
		if (m_arrTweenAppear == null)
			return;

		for (int i = 0; i < m_arrTweenAppear.Length; ++i)
		{
			if (m_arrTweenAppear[i] == null)
				continue;

			m_arrTweenAppear[i].Sample(1f, true);
			m_arrTweenAppear[i].enabled = false;
		}
	}

	public void SetNewMark(int _nNewCount)
	{
		if (m_gObjNewMark != null)
			m_gObjNewMark.SetActive(_nNewCount > 0);
		if (m_lblNewCount != null)
			m_lblNewCount.text = _nNewCount.ToString();
	}

	void OnClick()
	{
		UIMainLobby cMainLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
		if (cMainLobby != null)
			cMainLobby.OnClickMenu(gameObject);
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblName);
		Util.Del<GameObject>(ref m_gObjLock);
		Util.Del<GameObject>(ref m_gObjNewMark);
		Util.Del<UILabel>(ref m_lblNewCount);
		Util.Del<UITweener>(ref m_arrTweenAppear);
		m_gObjBuilding = null;
	}
}
