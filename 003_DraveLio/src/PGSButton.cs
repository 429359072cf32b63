/*
 * Drives the lobby side menu of platform buttons: leaderboards, achievements, quests, attendance,
 * notices, events and event buffs. Awake sets the static show flag to true and then calls
 * OnButtonOpen, which flips it, so the menu starts collapsed with its tweens played backwards.
 * Start picks which button groups are visible: the Google group by country code, Game Center
 * never. It also shows the event-buff button only when some in-game buff list has entries. The
 * other handlers pass clicks on to SDKManager, the main lobby UI or the event info window.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class PGSButton : MonoBehaviour
{
	public TweenWidth m_gTwBackground;
	public UISprite m_sprBackground;
    public TweenPosition[] m_gTpBtns;
    public TweenAlpha[] m_gTaBtns;
	public BoxCollider[] m_coBtns;
	public GameObject m_gObjEventBtn;

    public GameObject m_gObjPGS_GoogleMenuGroup;
    public GameObject m_gObjPGS_GameCenter;

    public UIEventInfoWindow m_cEventInfoWindow;

	/// <summary>
	/// Static, so every instance shares one value that outlives this object; Awake resets it before
	/// using it.
	/// </summary>
	public static bool m_bShowBtns = true;

    private readonly Vector3 POSITION_WITH_NO_EVENT = new Vector3 (122f, -158f, 0f);

	void Awake()
	{
		// Set to true so the toggle in OnButtonOpen leaves it false, collapsing the menu on load.
		m_bShowBtns = true;
		OnButtonOpen (null);
	}

    void Start()
    {
		// ToLower makes the check case-insensitive: "KR" or "kr" hides the Google group, and any
		// other code shows it.
		bool bGPGS = false;
		if (SDKManager.getInstance.getCountryCode ().ToLower() == "kr")
			bGPGS = false;
		else
			bGPGS = true;

		m_gObjPGS_GoogleMenuGroup.SetActive(bGPGS);

        m_gObjPGS_GameCenter.SetActive(false);
        transform.localPosition = POSITION_WITH_NO_EVENT;

		// Buff values are refreshed before being read. Types 0 through BATTLE_BUFF_MAX - 1 are
		// checked in order. The first type with a non-empty list shows the button and returns
		// early. Only when every list is null or empty is the button hidden.
		BaseListManager< EventBuffManager , EventBuffTableInfo , int >.getInstance().RefreshBuffValues(eEVENT_PACKETTYPE.EVENT_GAME);
		for(int i = 0; i < (int)eEventBuffType.BATTLE_BUFF_MAX; i++)
		{
			List< BuffEffectValue > cBuffList = BaseListManager< EventBuffManager , EventBuffTableInfo , int >.getInstance().GetInGameBuffValue((eEventBuffType)i);
			if(cBuffList == null)
				continue;
			if(cBuffList.Count <= 0)
				continue;

			m_gObjEventBtn.SetActive(true);
			return;
		}
		m_gObjEventBtn.SetActive(false);
            
    
    }

	/// <summary>
	/// One index walks m_gTpBtns, m_coBtns and m_gTaBtns, so the other two arrays need at least as
	/// many entries as m_gTpBtns. Colliders are disabled while hidden so collapsed buttons take no
	/// clicks.
	/// </summary>
	public void OnButtonOpen(GameObject _gObjsender)
	{
		if (m_gTpBtns != null)
		{
			m_bShowBtns = !m_bShowBtns;
			m_sprBackground.enabled = m_bShowBtns;
			m_gTwBackground.Play(m_bShowBtns);
			for ( int i = 0; i < m_gTpBtns.Length; ++i )
			{
				m_coBtns[i].enabled = m_bShowBtns;
				m_gTpBtns[i].Play( m_bShowBtns );
				m_gTaBtns[i].Play( m_bShowBtns );
			}
		}
	}

	public void OnButtonLeaderBoard(GameObject _gObjsender)
	{
        SDKManager.getInstance.showPGSLeaderBoardView();
	}

    public void OnButtonAchievement(GameObject _gObjsender)
	{
        SDKManager.getInstance.showPGSAchievementView();
	}

    public void OnButtonQuest(GameObject _gObjsender)
	{
        SDKManager.getInstance.showGoogleQuests();
	}

    public void OnButtonAttendance(GameObject _gObjsender)
    {
        // If the main lobby script is not found, the click does nothing. Unity's bool conversion
        // also treats a destroyed component as false.
        UIMainLobby cMain = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
        if ( cMain )
        {
            cMain.ShowAttendancePopupByType( eAttendanceType.COMMON );
        }
    }

    public void OnButtonReturnAttendance( GameObject _gObjsender )
    {
        UIMainLobby cMain = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
        if ( cMain )
        {
            cMain.ShowAttendancePopupByType( eAttendanceType.RETURN );
        }
    }

    public void OnButtonNotice(GameObject _gObjsender)
	{
        SDKManager.getInstance.showNoticeView(2);
	}

    public void OnButtonEvent(GameObject _gObjsender)
	{
        SDKManager.getInstance.showPromotionView(2);
	}

	public void OnButtonEventBuff(GameObject _gObjsender)
	{
		m_cEventInfoWindow.OpenPopup ();
		m_cEventInfoWindow.Init ();
	}


    public void OnButtonGameCenter(GameObject _gObjsender)
    {
        NativeUtils.showLeaderBoard();
    }



	public void OnDestroy()
	{
		Util.Del(ref m_gTpBtns);
		Util.Del(ref m_gTaBtns);
		Util.Del(ref m_gObjEventBtn);
        Util.Del(ref m_gObjPGS_GoogleMenuGroup);
        Util.Del(ref m_gObjPGS_GameCenter);
		Util.Del(ref m_cEventInfoWindow);
    }
}
