/*
 * Shows a chapter's star-gain achievements side by side for normal and hard difficulty, and
 * handles claiming a reward. ShowUI looks up the chapter, sets the title and icon, and on its
 * first call creates the normal-difficulty slot as a copy of the hard one. ReceiveReward asks the
 * AchievementManager for the reward and closes the popup when the callback arrives.
 * OpenRewardPopup shows a gacha result for summon-ticket rewards, using the chapter kept from
 * ShowUI to reset the world map's achievement button.
 */
using UnityEngine;

public class UIPopup_StarGainAchievement : UIPopupBase
{
	public UILabel				m_lblTitle;
	public UISprite				m_sprChapterIcon;

	public GameObject			m_objAchievementSlotRoot;
	public UIStarGainAchievementPopupSlot	m_cHardAchievementSlot;
	/// <summary>
	/// Not assigned in the scene; it is created once in ShowUI and reused by later calls.
	/// </summary>
	private UIStarGainAchievementPopupSlot	m_cNormalAchievementSlot;

	/// <summary>
	/// Kept so OpenRewardPopup can refresh the world map button for the chapter this popup was
	/// shown for.
	/// </summary>
	private int					m_nChapter;

	public override void Awake()
	{
		base.Awake();
	}

	public override void OpenPopup()
	{
		AudioSource source = sAudioManager.getInstance().EffectSoundPlay("EnhanceStage", true);
		base.OpenPopup();
	}

	public void ShowUI(int _nChapter)
	{
		OpenPopup();

		m_nChapter = _nChapter;

		ChapterInfo chapter = ManagerBase<StageManager>.getInstance().getItem<ChapterInfo>(StageManager.TYPE_STAGE_CHAPTER, _nChapter);
		m_lblTitle.text = string.Format("{0}챕터별칭", chapter.m_strName);

		// The icon sprite name is built from the chapter UID, for example chapter UID 4 gives
		// "Chapter_4".
		m_sprChapterIcon.spriteName = string.Format("Chapter_{0}", chapter.m_nUID);

		// The clone is made only once; on that first pass the hard slot is moved to x = 378 so the
		// two slots sit side by side.
		if(m_cNormalAchievementSlot == null)
		{
			GameObject newSlot = Common.Util.LoadGameObject(m_objAchievementSlotRoot, m_cHardAchievementSlot.gameObject, Vector3.one, m_cHardAchievementSlot.tag, true);
			newSlot.name = "SlotNormal";
			m_cHardAchievementSlot.transform.localPosition = new Vector3(378, 0, 0);

			m_cNormalAchievementSlot = newSlot.GetComponent<UIStarGainAchievementPopupSlot>();
		}

		m_cNormalAchievementSlot.SetSlotInfo(_nChapter, COMMONTYPE.eDifficultyOfStage.NORMAL );
		m_cHardAchievementSlot.SetSlotInfo(_nChapter, COMMONTYPE.eDifficultyOfStage.HARD );
	}
	

	public override void ClosePopup()
	{
		base.ClosePopup();
	}

	protected void OnClose(GameObject _gObjsender)
	{
		ClosePopup();
	}

	public void ReceiveReward(int _nAchieveID)
	{
		ManagerBase<AchievementManager>.getInstance().RequestAchieveReward(_nAchieveID, RefreshList);
	}

	/// <summary>
	/// Passed to RequestAchieveReward as its callback; whatever arguments come back, it just closes
	/// the popup.
	/// </summary>
	public void RefreshList(params object[] _arglist)
	{
		ClosePopup();
	}

	/// <summary>
	/// The common popup is opened before the reward type is checked, so only summon tickets get
	/// further handling here; other types get no result view from this method. For a summon ticket,
	/// _code is passed on as the gacha result, and the world map button is then set for m_nChapter
	/// with 0.
	/// </summary>
	public void OpenRewardPopup(AchievementData _cAchievementData, int _type, int _code, int _count)
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
		UIPopup_Common popupInstance = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
		if(popupInstance == null)
			return;

		switch((COMMONTYPE.eREWARDTYPE)_type)
		{
			case COMMONTYPE.eREWARDTYPE.SUMMON_TICKET:
			{
				UIPopup_Gacha_Result  popup_Gacha_Result = (UIPopup_Gacha_Result)popupInstance.ShowPopup( UIPopup_Common.ePopupType.PT_GACHA_RESULT );
				if( popup_Gacha_Result != null )
				{
					popup_Gacha_Result.SetGachaResult( _code , false,string.Empty);

					UIDungeon_WorldMap worldMap = UI_Manager.Instance.GetUI_Instance(eUI_InstanceType.EUI_ADVENTURE_STAGE) as UIDungeon_WorldMap;
					if(worldMap == null)
						return;

					if (worldMap.m_cStarGainAchieveBtn == null)
						return;

					worldMap.m_cStarGainAchieveBtn.SetBtn(m_nChapter, 0);
						 
				}
			}
				break;
			
		}
	}


	public override void OnDestroy()
	{
		Common.Util.Del(ref m_lblTitle);
		Common.Util.Del(ref m_sprChapterIcon);

		Common.Util.Del(ref m_objAchievementSlotRoot);
		Common.Util.Del(ref m_cHardAchievementSlot);
		Common.Util.Del(ref m_cNormalAchievementSlot);
		
		Common.Util.Del(ref m_colBack);
		Common.Util.Del(ref m_dgSetAfterOpen);

		base.OnDestroy();
	}
}
