using UnityEngine;
using System.Collections;
using Common;

/// <summary>
/// Toast lines of the world boss room: who joined and who left, each shown for m_fShowTime
/// seconds, and the start count shown once everyone is ready. When the count reaches 0 the room
/// owner starts the game.
/// </summary>
public class UIWorldBossToastMessage : MonoBehaviour
{
	public UILabel		m_lblToast			= null;
	public UILabel		m_lblStartCount		= null;
	public float		m_fShowTime			= 2f;

	private Coroutine	m_coStartCount		= null;

	public void JoinText(string _strNickName)
	{
		ShowToast(string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("WORLDBOSS_ROOM_JOIN_USER"), _strNickName));
	}

	public void OutText(string _strNickName)
	{
		ShowToast(string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("WORLDBOSS_ROOM_OUT_USER"), _strNickName));
	}

	/// <summary>
	/// Starts (or restarts) the count from the given seconds.
	/// </summary>
	public void StartStartCount(int _nSeconds)
	{
		if (m_coStartCount != null)
			StopCoroutine(m_coStartCount);

		m_coStartCount = StartCoroutine(StartCount(_nSeconds));
	}

	private IEnumerator StartCount(int _nSeconds)
	{
		m_lblStartCount.gameObject.SetActive(true);

		for (int i = _nSeconds; i > 0; --i)
		{
			m_lblStartCount.text = i.ToString();
			yield return new WaitForSeconds(1f);
		}

		m_lblStartCount.gameObject.SetActive(false);
		m_coStartCount = null;

		if (TCPInstance.Instance.m_cRoomState.m_bIsRoomOwner)
			TCPInstance.Instance.sendRoomStart();
	}

	private void ShowToast(string _strText)
	{
		m_lblToast.text = _strText;
		m_lblToast.gameObject.SetActive(true);

		CancelInvoke("HideToast");
		Invoke("HideToast", m_fShowTime);
	}

	void HideToast()
	{
		m_lblToast.gameObject.SetActive(false);
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblToast);
		Util.Del<UILabel>(ref m_lblStartCount);
	}
}
