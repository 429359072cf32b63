/*
 * Shows a completion popup for a guide quest. SetInfo fills the title, reward icon and reward text
 * from an AchievementGuideInfo and stores a close callback. OpenPopup replays the cached child
 * tweens from their start, and ClosePopup runs the stored callback once before the base close.
 * OnMoveToQuestInfo routes the player toward the guide quest according to the current scene, then
 * closes the popup, which also fires the callback.
 */
using UnityEngine;
using Common;

public class UIPopup_GuideQuestComplete : UIPopupBase
{
	public UILabel m_lblTitle;
	public UISprite m_sprRewardIcon;
	public UILabel m_lblRewardText;
	AchievementGuideInfo m_cInfo;
	BaseDelegate.delegateFunc m_dgOnClose;
	UITweener[] m_cArrTweener;
	public override void Awake()
	{
		base.Awake();
		// Tweeners are cached once, so only children found at Awake are replayed by OpenPopup;
		// Unity skips inactive children here by default.
		m_cArrTweener = GetComponentsInChildren<UITweener>();
	}
	public override void Init()
	{
		base.Init();
	}

	public override void OpenPopup()
	{
		base.OpenPopup();
		for( int i = 0; i < m_cArrTweener.Length; ++i )
		{
			m_cArrTweener[ i ].ResetToBeginning();
			m_cArrTweener[ i ].PlayForward();
		}		
	}
	public override void ClosePopup()
	{
		if( m_dgOnClose !=  null )
		{
			m_dgOnClose();
			// Cleared after the call so a second ClosePopup does not run the same callback again.
			m_dgOnClose = null;
		}
		base.ClosePopup();
	}
	/**
	Behavior
	*/
	public void SetInfo( AchievementGuideInfo _cInfo, BaseDelegate.delegateFunc _dgOnClose )
	{
		if( _cInfo == null )
		{
			Debug.LogError( "!_cChioceInfo" );
			return;
		}
		m_cInfo = _cInfo;
		m_dgOnClose = _dgOnClose;
		// Stays null for non-ticket rewards, and is passed to the icon setter either way.
		GachaInfo m_cGachaInfo = null;
		if( m_cInfo.REWARD_TYPE == COMMONTYPE.eREWARDTYPE.SUMMON_TICKET )
		{
			m_cGachaInfo = GachaInfoManager.getInstance().GetGachaInfo_byUID( m_cInfo.REWARD_CODE );
			if( m_cGachaInfo == null )
			{
				Debug.LogError( "!m_cGachaInfo" );
			}
			else
			{
				m_lblRewardText.text = m_cGachaInfo.m_strName;
			}
		}
		else
		{
			// Other reward types show REWARD_COUNT as text instead of a name.
			m_lblRewardText.text = Common.Util.GetCommaString( _cInfo.REWARD_COUNT );
		}
		Common.Util.SetRewardTypeAtlasImg( ref m_sprRewardIcon, m_cInfo.REWARD_TYPE, false, m_cGachaInfo );
		m_lblTitle.text = m_cInfo.TITLE;
	}
	public void OnMoveToQuestInfo()
	{
		if( SceneManager.Instance.CUR_SCENE == "IN_GAME" )
		{
			// In game, the adventure stage UI is flagged to open automatically before control
			// returns to the main UI on the normal world.
			InGameLoader.AUTO_OPEN_UI[ (int)eUI_InstanceType.EUI_ADVENTURE_STAGE ] = true;
			UIWorldMap.m_bStarGainEffectPlay = false;
			SceneManager.Instance.m_cInGamePreLoadingProcess.ReturnUIMain( WORLD_TYPE.WORLD_NORMAL, eUI_InstanceType.EUI_ADVENTURE_STAGE );
		}
		else if( SceneManager.Instance.CUR_SCENE == "MAIN_LOBBY" )
		{
			if( UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_MAIN_LOBBY )
			{
				UIMainLobby mainLobbyUI = UI_Manager.Instance.GetUI_Script<UIMainLobby>( eUI_InstanceType.EUI_MAIN_LOBBY );
				if( mainLobbyUI != null )
				{
					mainLobbyUI.ShowGuideQuest();
				}
			}
			else
			{
				// From another lobby view, the same auto-open flag is set before switching to the
				// main lobby view.
				InGameLoader.AUTO_OPEN_UI[ (int)eUI_InstanceType.EUI_ADVENTURE_STAGE ] = true;
				UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_MAIN_LOBBY, false );
			}
		}
		ClosePopup();
	}
}
