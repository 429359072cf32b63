using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every screen UI_Manager loads and opens (one per eUI_InstanceType). Each screen sets
/// m_eUI_InstanceType in Awake before base.Awake. Open shows the screen with its linked views and
/// puts a full screen on GlobalVariables.g_FullUIOpenList; Close hides them. OpenPreUI is the
/// back key of the screen.
/// </summary>
public class UIBaseInstance : MonoBehaviour
{
	/// <summary>
	/// Which screen this is.
	/// </summary>
	[HideInInspector]
	public eUI_InstanceType m_eUI_InstanceType = eUI_InstanceType.EUI_NONE;

	/// <summary>
	/// Views shown with this screen and hidden with it.
	/// </summary>
	public List<GameObject> m_listLinkedUI = new List<GameObject>();

	/// <summary>
	/// Windows opened over the screen, in the order they opened; the back key closes them one by
	/// one (IsAlreadyPopup) before it leaves the screen.
	/// </summary>
	[HideInInspector]
	public Queue<GameObject> m_queCloseEscUI = new Queue<GameObject>();

	public virtual void Awake()
	{
		// Labels take the font of the current language as soon as the screen is loaded.
		Common.Util.ConvertLocalFont(gameObject);
	}

	public virtual void Start()
	{
		ConvertLocalValues();
	}

	/// <summary>
	/// Screens fill their texts of the current language here; the base screen has none.
	/// </summary>
	public virtual void ConvertLocalValues()
	{
	}

	/// <summary>
	/// Shows the screen and its linked views. A full screen goes on top of the open-screen stack;
	/// a screen already in the stack (going back to it) drops the screens opened after it.
	/// </summary>
	public virtual void Open()
	{
		gameObject.SetActive(true);

		if (IsFullScreen())
		{
			Stack<eUI_InstanceType> stackOpen = GlobalVariables.g_FullUIOpenList;
			if (stackOpen.Contains(m_eUI_InstanceType))
			{
				while (stackOpen.Peek() != m_eUI_InstanceType)
					stackOpen.Pop();
			}
			else
			{
				stackOpen.Push(m_eUI_InstanceType);
			}
		}

		OpenLinkedView();
	}

	/// <summary>
	/// Hides the screen and its linked views. The screen stays in the open-screen stack, so the
	/// screens opened from it know where they came from and back returns to it.
	/// </summary>
	public virtual void Close()
	{
		if (m_listLinkedUI != null)
		{
			for (int i = 0; i < m_listLinkedUI.Count; ++i)
			{
				if (m_listLinkedUI[i] != null)
					m_listLinkedUI[i].SetActive(false);
			}
		}

		gameObject.SetActive(false);
	}

	/// <summary>
	/// The back key on this screen: goes back to the previous screen.
	/// </summary>
	public virtual void OpenPreUI()
	{
		UI_Manager.Instance.SerPrev();
	}

	public void OpenLinkedView()
	{
		if (m_listLinkedUI == null)
			return;

		for (int i = 0; i < m_listLinkedUI.Count; ++i)
		{
			if (m_listLinkedUI[i] != null)
				m_listLinkedUI[i].SetActive(true);
		}
	}

	/// <summary>
	/// True when a window opened over the screen was still showing: the oldest one left in
	/// m_queCloseEscUI is hidden and the back key stops there.
	/// </summary>
	public bool IsAlreadyPopup()
	{
		while (m_queCloseEscUI.Count > 0)
		{
			GameObject gObj = m_queCloseEscUI.Dequeue();
			if (gObj != null && gObj.activeSelf)
			{
				gObj.SetActive(false);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Popup screens open over the current screen and are not kept in the open-screen stack.
	/// </summary>
	private bool IsFullScreen()
	{
		switch (m_eUI_InstanceType)
		{
			case eUI_InstanceType.EUI_NONE:
			case eUI_InstanceType.EUI_POPUP_COMMON:
			case eUI_InstanceType.EUI_POPUP_LOCAL:
			case eUI_InstanceType.EUI_WORLD_BOSS_INVITE_POPUP:
				return false;
		}
		return true;
	}

	public virtual void OnDestroy()
	{
		m_queCloseEscUI.Clear();
		if (m_listLinkedUI != null)
			m_listLinkedUI.Clear();
	}
}
