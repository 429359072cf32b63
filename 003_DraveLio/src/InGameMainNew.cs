/*
 * Builds and runs a battle scene for an ordeal-sea stage on top of InGameMainBase. StartGame logs
 * the start, runs setStart to build the scene, preloads audio and hands control to the next step
 * of the IN_GAME ordered-delegate chain. ActorVisible then shows the first wave once the frame has
 * ended. setStart loads two background copies, applies the stage buff to allies or enemies, and
 * builds the allied heroes. It fills the enemies either from other players' heroes (SetEnemy_PVP)
 * or from the stage monster table (SetEnemy_Monster, called twice). Update runs a per-frame state
 * machine over the wave lists, summing HP to detect a win, a loss or the end of a wave, and Finish
 * and the packet callbacks close the stage and show the result UI.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ally and enemy actors live in lists of waves, and the current wave counters index them. After
/// setStart each outer list holds a single wave at index 0.
/// </summary>
public class InGameMainNew : InGameMainBase
{

	/// <summary>
	/// Copied from the account level in StartGame.
	/// </summary>
	public int					    m_nTeamLevel;
	public UpdateNumber			    m_cUpdateNumber;

	/// <summary>
	/// Scaled seconds counted in Update while every enemy is at zero HP but an ally is still in a
	/// skeletal skill clip. Past 3 seconds the hold is dropped and the counter goes back to 0.
	/// StartGame also resets it.
	/// </summary>
	float							m_fWaitingSkillMotionTime;

	ObjectActor						m_cObjHeroInfo;
	InvenHeroInfo					m_cInvenHeroInfo;

	//	UI
	public List<GameObject>			m_lObjChatAndPause;

	public GameObject				m_gObjChangeBg;
	public GameObject				m_gObjChangeOriginBg;

	/// <summary>
	/// Scroll script taken from a child of the second background copy that setStart instantiates at
	/// local z 1.5. m_cBackGround comes from the first copy.
	/// </summary>
	protected ScriptBackGround		m_cBackGroundUp;

	/// <summary>
	/// Added on the first call of setInGameStageInfo, so later starts reuse the same component.
	/// </summary>
	[HideInInspector]
	public GestureBehaviour			m_cGesture;					

	/// <summary>
	/// Nulls both wave lists and zeroes both counters. setStart replaces the lists with fresh ones,
	/// so code reading them before then sees null.
	/// </summary>
	public InGameMainNew()
	{
		m_cActorAllyList				= null;
		m_cActorEnemyList				= null;
		m_nCurAllyWaveStats				= 0;
		m_nCurEnemyWaveStats			= 0;

	}

	/// <summary>
	/// Restores the auto-skill button and mode from the global setting and starts the scene
	/// manager's LastTaskCompleted coroutine with 1.2f. It then reports loading progress and passes
	/// _arglist to the next IN_GAME step, which moves the flow on.
	/// </summary>
	protected override void InitializeSkill(params object[] _arglist)
	{
		m_bAutoSkillUIEnable = true;
		m_objAutoSkillOnBtn.SetActive(GlobalVariables.g_bAutoSkillPlay);
		SetAutoSkill(GlobalVariables.g_bAutoSkillPlay, false);

		Coroutine load_complete_coroutine = StartCoroutine(SceneManager.Instance.LastTaskCompleted(1.2f));

		LoadingInstance.Instance.SetProgress((int)LoadingInstance.eProgressPercent.DM_InGameMainBaseStartGame);

		//	InGame Flow 101 : 영웅 정보 설정
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME, _arglist);
	}

	/// <summary>
	/// Only starts LoadingUIClose, and the returned handle is not kept.
	/// </summary>
	protected override void InGameStart(params object[] _arglist)
	{
		Coroutine initializing = StartCoroutine(LoadingUIClose());
	}

	/// <summary>
	/// Runs from StartGame before base.StartGame. It sets the top info's element from the current
	/// ordeal-sea stage.
	/// </summary>
	protected override void setInGameStageInfo()
	{
		if (m_cGesture == null)
		{
			m_cGesture = gameObject.AddComponent<GestureBehaviour>();
		}

		m_cTopInfo.SetOrdealSeaStage(GlobalVariables.g_cOrdealSeaStageInfo.m_eElement);
	}

	/// <summary>
	/// Stage info and base.StartGame run before the two guards. If either guard trips, the scene
	/// returns to the main UI before setStart, so no actors are built and the delegate chain is not
	/// advanced.
	/// </summary>
	protected override void StartGame(params object[] _arglist)
	{
		SendLog.SL_InGameStart();

		m_nTeamLevel = UserInfo.getInstance().m_cAccountInfo.level;

		setInGameStageInfo();

		//	Create HeroInfo, EnemyInfo InGame
		base.StartGame(_arglist);

		// The win flag starts false here, and the result states in Update read it.
		m_bIsWin = false;

		m_fWaitingSkillMotionTime = 0.0f;

		UpdateCameraFov(false);
		m_cUpdateCamera.isPlayMoving = false;

		UserInfo cInfo = UserInfo.getInstance();
		if (cInfo == null)
		{
			ReturnUIMain(_arglist);
			return;
		}

		// An empty preloaded ally list leaves nothing to fight with, so the scene is abandoned.
		if (SceneManager.Instance.m_cInGamePreLoadingProcess.m_listPlayAllyList.Count == 0)
		{

			ReturnUIMain(_arglist);
			return;
		}

		// setStart builds every actor inactive, and ActorVisible later shows them.
		setStart();

        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillActive);
        sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillCast);
		sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.Battle);

        //	InGame Flow 102 : Start Actor
        SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME, _arglist);

		// Visibility is left to the coroutine, so actors are enabled only after the current frame
		// has ended.
		Coroutine ready = StartCoroutine(ActorVisible());
	}

	/// <summary>
	/// Waits for the end of the frame, then activates each non-null actor in the current ally and
	/// enemy waves. It also plays the wave tween if one exists. On the monster path, enemy wave 0
	/// holds both the lower-row and raised-row monsters, so both rows appear here.
	/// </summary>
	IEnumerator ActorVisible()
	{
		yield return new WaitForEndOfFrame();

		foreach (ObjectActor cActor in m_cActorAllyList[m_nCurAllyWaveStats])
		{
			if (cActor != null)
			{
                // Enable actor
                cActor.gameObject.SetActive(true);
			}
		}
		foreach (ObjectActor cActor in m_cActorEnemyList[m_nCurEnemyWaveStats])
		{
			if (cActor != null)
			{
                // Enable actor
                cActor.gameObject.SetActive(true);
			}
		}

		if (m_cWaveTweenPosition != null)
		{
			m_cWaveTweenPosition.TweenPlay(true);
		}
	}

	/// <summary>
	/// Returns the enemy wave index, not the ally one. setStart resets only the ally index.
	/// </summary>
	public int	GetCurWave()
	{
		return m_nCurEnemyWaveStats;
	}

	/// <summary>
	/// Resets the play clock and opens the gate at the top of Update; until this runs, Update
	/// returns at once. SetEnemy_PVP closes the same gate, so a PvP battle stays idle until this is
	/// called.
	/// </summary>
	public override void SetInGameStart()
	{
		m_fPlayElaspedTime		= 0.0f;

		m_bInGameStart = true;
	}

	/// <summary>
	/// Rebuilds scene state in a fixed order: drop list, wave lists and HP totals, then background,
	/// buffs, heroes and enemies. The ally list must exist before the hero wave is added to it.
	/// Enemy wave 0 must exist before the raised-row monsters are appended to it.
	/// </summary>
	protected override void setStart()
	{
		base.setStart();

		UserInfo cInfo = UserInfo.getInstance();
		// Missing scene roots or user info are only logged, and setup carries on.
		if (m_gObjNGUIObj == null || m_gObjProjectile == null)
			Debug.LogError(Common.Define.ERROR_MSG_INGAMELOAD);
		if (cInfo == null)
			Debug.LogError(Common.Define.ERROR_MSG_NO_USERINFO);

		Init();

		if (m_cResultUI != null)
		{
			m_cResultUI.gameObject.SetActive(false);
		}

		// Only the ally wave index is reset here; the enemy index keeps its value.
		m_nCurAllyWaveStats = 0;

		//초기화
		GlobalVariables.g_bIsMovingWave = false;
		SetInGameState(eINGAMESTATS.PLAY);

		List<ObjectActor> listHeroActor = new List<ObjectActor>();

		//	초기 seting
		m_listDropInfo				= new List<InGameMonsterDropItem>();
		m_cActorAllyList			= new List<List<ObjectActor>>();
		m_cActorEnemyList			= new List<List<ObjectActor>>();

		m_fTotalFriendsHP			= 0.0f;

		m_fTotalFoeHP				= 0.0f;

		if (m_cHeroIconList != null)
		{
			m_cHeroIconList.Init();
		}

		// Find Background
		string strBgFullPath = MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)eMultiype.INGAME,
											GlobalVariables.g_cOrdealSeaStageInfo.m_strStageBgImgResKey);

		// The stage's background key is mapped through the INGAME resource table, then formatted
		// into the bundle path pattern.
		strBgFullPath = string.Format(Common.Define.RESOURCE_BUNDLE_PATH, strBgFullPath);

		// Without the background root object, no background is loaded and both scroll scripts keep
		// their previous values.
		GameObject bgLoader = GameObject.Find(Common.Define.INGAME_BACKGROUND_ROOT);
		if (bgLoader != null)
		{
			GameObject loadedObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, bgLoader, strBgFullPath, Common.Define.EFFECT_OBJECT_D, false);

			// Find Auto BackGround
			for (int i = 0; i < bgLoader.transform.childCount; i++)
			{
				// The search stops at the first child carrying a ScriptBackGround. If
				// m_cBackGround is already set from an earlier start, the loop breaks on the first
				// child without looking.
				Transform tCurScrollingb = bgLoader.transform.GetChild(i);
				if (tCurScrollingb == null)
				{
					Debug.LogError(Common.Define.ERROR_MSG_INGAME_NO_BG);
					break;
				}

				if (m_cBackGround == null)
				{
					m_cBackGround = tCurScrollingb.gameObject.GetComponent<ScriptBackGround>();
				}


				if (m_cBackGround != null)
				{
					break;
				}

			}

			// A second copy of the loaded background is instantiated, and its first child with a
			// ScriptBackGround becomes m_cBackGroundUp.
			GameObject loadedObjTwo = (GameObject)GameObject.Instantiate(loadedObj) as GameObject;
			// Find Auto BackGround
			for (int i = 0; i < loadedObjTwo.transform.childCount; i++)
			{
				Transform tCurScrollingb = loadedObjTwo.transform.GetChild(i);
				if (tCurScrollingb == null)
				{
					Debug.LogError(Common.Define.ERROR_MSG_INGAME_NO_BG);
					break;
				}

				if (m_cBackGroundUp == null)
				{
					m_cBackGroundUp = tCurScrollingb.gameObject.GetComponent<ScriptBackGround>();
				}


				if (m_cBackGroundUp != null)
				{
					break;
				}

			}

			// The copy is moved under the root and takes the first copy's local scale and
			// rotation. Its local position is fixed at (0, 0, 1.5).
			loadedObjTwo.transform.parent = bgLoader.transform;
			loadedObjTwo.transform.localScale = loadedObj.transform.localScale;
			loadedObjTwo.transform.localRotation = loadedObj.transform.localRotation;
			loadedObjTwo.transform.localPosition = new Vector3(0, 0, 1.5f);
		}

		//배경음악 재생
		Coroutine startBGM = StartCoroutine(StartBGM());

		listHeroActor = new List<ObjectActor>();

		// A stage buff applies only when its option type is not UNKNOWN, and m_bBuffAlly picks
		// which side's disposable-buff dictionary gets it. That dictionary is created if missing
		// and cleared first, so it ends up holding exactly one entry: the stage option type mapped
		// to m_fBuffValue.
		if ((int)UserInfo.getInstance().m_cCurrentOrdealStage.m_eBuffOptionType != (int)ITEMTYPE.eOPTION.UNKNOWN)
		{
			if (UserInfo.getInstance().m_cCurrentOrdealStage.m_bBuffAlly)
			{
				if (BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff == null)
				{
					BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff = new Dictionary<ITEMTYPE.eOPTION, float>();
				}

				BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff.Clear();
				BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff.Add(UserInfo.getInstance().m_cCurrentOrdealStage.m_eBuffOptionType, UserInfo.getInstance().m_cCurrentOrdealStage.m_fBuffValue);
			}
			else
			{
				if (BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff_Emeny == null)
				{
					BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff_Emeny = new Dictionary<ITEMTYPE.eOPTION, float>();
				}

				BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff_Emeny.Clear();
				BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_dicDisposableBuff_Emeny.Add(UserInfo.getInstance().m_cCurrentOrdealStage.m_eBuffOptionType, UserInfo.getInstance().m_cCurrentOrdealStage.m_fBuffValue);
			}
		}

		//	Set HeroData
		NewSetHeroList(ref listHeroActor);

		// InitBuffInfo runs only after the buff has been copied into the manager's dictionary and
		// the heroes have been built.
		UserInfo.getInstance().m_cCurrentOrdealStage.InitBuffInfo();
		// The ally side gets exactly one wave.
		m_cActorAllyList.Add(listHeroActor);

		// SetEnemy_PVP chooses PvP when the other-hero manager's list is non-empty. In that case
		// it builds the single enemy wave itself, and the monster calls and initAiPattern are
		// skipped.
		bool bUsePvpData = SetEnemy_PVP();

		if (!bUsePvpData)
		{
			//몬스터 생성
			SetEnemy_Monster(false);

			// Same monster set, second call. The false call above builds the lower row and adds it
			// as enemy wave 0. This call builds another actor for each monster on the raised row
			// and appends it to wave 0, so the order of the two calls matters.
			SetEnemy_Monster(true);

			initAiPattern();
		}

		ActorExtensionSettings();
	}

	/// <summary>
	/// Walks the preloaded ally list in order. For each hero it clones the HeroInfo template and
	/// instantiates the hero prefab, then adds a melee or ranged actor by attack type and places it
	/// by formation. It copies stats, skills and equipment, adds its full HP to the friend sums,
	/// creates an HP bar and fills the skill and hero icons for its formation slot. Each actor is
	/// left inactive and appended to _objHeroList.
	/// </summary>
	void NewSetHeroList(ref List<ObjectActor> _objHeroList)
	{
		InvenHeroInfo		cPlayHero				= null;

		CharacterBase		cObjCharacter			= null;
		HeroInfo			cHeroInfo				= null;

		ObjectActor			cActorInfo				= null;

		//-------------------------
		//	Set Prefab
		//-------------------------
		int		nTagPrefabNumber	= 0;
		//	Play Hero
		for (int i = 0; i < SceneManager.Instance.m_cInGamePreLoadingProcess.m_listPlayAllyList.Count; ++i)
		{
			cPlayHero	= new InvenHeroInfo();
			cPlayHero	= SceneManager.Instance.m_cInGamePreLoadingProcess.m_listPlayAllyList[i];

			// True for formation values of 2 or less. It picks both the 1.5 height offset and the
			// x shift below.
			bool bFormation = 2 >= cPlayHero.m_nFormation;

			////MakeHeroObject
			cHeroInfo			= ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(cPlayHero.code).Clone() as HeroInfo;
			cHeroInfo.setResPathFromItem();
			cObjCharacter		= cHeroInfo;

			// Employed heroes carry their owner's id and nickname on the cloned info.
			cHeroInfo.m_bIsAnotherHero = cPlayHero.m_bIsEmployed;
			cHeroInfo.m_strCn = cPlayHero.cn;
			cHeroInfo.m_strUserNickName = cPlayHero.m_strUserNickName;

			if (cObjCharacter == null)
				Debug.LogError(Common.Define.ERROR_MSG_NO_PLAYHERO_BASE + cPlayHero.code);

			//	Load, Instanciate Referenced Hero Prefab
			GameObject cloneHeroObject = SingletonTemplate<GlobalGameObject>.Instance.GetMyCharacter(cPlayHero, m_gObjPlayers, Common.Define.INGAME_UIPIVOT_HERO);
			// The cloned character comes with AnimationAddEvent and UICharacterMoveSelf
			// components, and both are destroyed before the battle actor is added.
			AnimationAddEvent animEvent = cloneHeroObject.GetComponent<AnimationAddEvent>();
			if (animEvent != null)
			{
				Destroy(animEvent);
			}
			UICharacterMoveSelf charMove = cloneHeroObject.GetComponent<UICharacterMoveSelf>();
			if (charMove != null)
			{
				Destroy(charMove);
			}

			cloneHeroObject.tag  = Common.Define.INGAME_TAGNAME_HERO;

			// The object is named after the character's class type.
			cloneHeroObject.name							= cObjCharacter.m_eClassType.ToString();

			//	Hero Type Divide
			switch (cObjCharacter.m_eAttackType)
			{
				// The attack type decides which actor subclass is added to the clone.
				case COMMONTYPE.eATTACK.MELEED:
					{
						cActorInfo = cloneHeroObject.AddComponent<ObjectMeleeActor>();
					}
					break;
				case COMMONTYPE.eATTACK.RANGED:
					{
						cActorInfo = cloneHeroObject.AddComponent<ObjectRangedActor>();
					}
					break;
			}

			if (cloneHeroObject != null)
			{
				if (cActorInfo != null)
				{
					//----------------------------
					// Hero Position Setting 
					//----------------------------
					float boheyongScale;

					if (bFormation)
					{
						boheyongScale = 1.5f;
					}
					else
					{
						boheyongScale = 0;
					}

					float boheyongDistance;

					// Example: formation 0 gives -5.25 + 0.75 * (3 - 0 - 2) = -4.5, and formation
					// 1 gives -5.25. In the else branch, formation 3 gives -5.25 + 0.75 * 0 =
					// -5.25 and formation 4 gives -6.0. Formations 1 and 3 therefore share x and
					// differ by the 1.5 height offset and by their POS_Y and POS_Z entries.
					if (bFormation)
					{
						boheyongDistance = -5.25f + 0.75f * (3 - cPlayHero.m_nFormation - 2); // 보험 대원용
					}
					else
					{
						boheyongDistance = -5.25f + 0.75f * (3 - cPlayHero.m_nFormation); // 보험 대원용
					}

					// Height and depth come from this hero's own formation.
					cActorInfo.Position = new Vector3(boheyongDistance,
							boheyongScale + POS_Y[cPlayHero.m_nFormation] + gameObject.transform.localPosition.y,
							POS_Z[cPlayHero.m_nFormation]);

					cActorInfo.m_bIsAlly					= true;

					cActorInfo.m_cCharInfo					= cObjCharacter;

					cActorInfo.m_cCharInfo.m_nLevel			= cObjCharacter.m_nLevel;

					cActorInfo.m_cInvenHeroInfo				= cPlayHero;

					cActorInfo.m_nFormation					= cPlayHero.m_nFormation;

					cActorInfo.m_eHeroType					= eACTOR_INGAME_TYPE.HERO;

					cActorInfo.m_bIsEmployed				= cPlayHero.m_bIsEmployed;

					cActorInfo.m_nUIIconIndex = -1; // Not Use

					// One slot per equipment type. A slot stays null where the hero has nothing
					// equipped.
					cActorInfo.m_cInvenItemInfo				= new InvenItemInfo[(int)EQUIPMENTTYPE.eEQUIP.MAX];

					//다른 영웅을 고용했다면 UID를 덮어 씌운다.
					if (cHeroInfo.m_bIsAnotherHero)
					{
						// For an employed hero, the formation is copied onto the HeroInfo and used
						// as the key under which its InvenHeroInfo is stored in the other-hero
						// manager. SetEnemy_PVP, which runs after this, decides PvP from whether
						// that same manager's list is empty.
						cHeroInfo.m_nFormation = cActorInfo.m_nFormation;
						BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().setValue(cHeroInfo.m_nFormation, cPlayHero); // 뒤에 근거리인지 장거리 인지 체크하는것이 있다 
					}

					// Ability setup, event buffs and skills run before the equipment array is
					// filled below.
					cActorInfo.setCharacterAbility(ref cObjCharacter);

					cActorInfo.SetEventBuff();

					AddActorSkills(ref cActorInfo, ref cPlayHero);

					InvenItemInfo equipItem		= null;
					for (int j = 0; j < (int)EQUIPMENTTYPE.eEQUIP.MAX; ++j)
					{
						equipItem = cPlayHero.getEquipItemInfo((EQUIPMENTTYPE.eEQUIP)j);

						if (equipItem != null)
						{
							cActorInfo.m_cInvenItemInfo[j] = equipItem;
						}
					}

					// m_eHeroType was set to HERO above, so the weapon look is applied to every
					// hero built here.
					if (cActorInfo.m_eHeroType == eACTOR_INGAME_TYPE.HERO)
					{
						ChangeItemLook.changeWeapon(ref cloneHeroObject, cActorInfo.m_cCharInfo.m_eClassType, cActorInfo.m_cInvenHeroInfo);
					}

					// Full HP is added to both the total and the current friend sums. Update
					// rebuilds the current sum from living actors each frame.
					m_fTotalFriendsHP						+= cActorInfo.fullHealthPoint;

					m_fCurrFriendsHP						+= cActorInfo.fullHealthPoint;

					cloneHeroObject.gameObject.layer = LayerMask.NameToLayer(Common.Define.NAME_LAYER_FRIEND);

					bool bSrcInit = cActorInfo.init();

					createHealthPointBar(ref cActorInfo, cActorInfo.m_cInvenHeroInfo.level);
                    // Disable actor until StartGame (Actor visible)
                    cloneHeroObject.gameObject.SetActive(false);

					_objHeroList.Add(cActorInfo);

					// The skill icon is set only for formations below eFORMATION_MAX. The hero
					// icon calls below use the formation without that bound.
					if (cPlayHero.m_nFormation < eFORMATION_MAX)
					{
						SkillIconList[cPlayHero.m_nFormation].SetProfile(ref cObjCharacter);
					}

					cObjCharacter								= null;
					cloneHeroObject								= null;
					// From here on the formation is the hero's icon slot index.
					nTagPrefabNumber							= cActorInfo.m_nFormation;

					//	HeroIcon
					m_cHeroIconList.SetHeroSprite(nTagPrefabNumber, ref cActorInfo.m_cInvenHeroInfo);
					// The level comes from the inventory info when present, otherwise from the
					// character info.
					if (cActorInfo.m_cInvenHeroInfo != null)
					{
						m_cHeroIconList.SetHeroLevel(nTagPrefabNumber, cActorInfo.m_cInvenHeroInfo.level);
					}
					else
					{
						m_cHeroIconList.SetHeroLevel(nTagPrefabNumber, cActorInfo.m_cCharInfo.m_nLevel);
					}
					// Replaces the -1 set earlier, so the icon index now equals the formation.
					// Update and updateDead use it to address this hero's icon HP.
					cActorInfo.m_nUIIconIndex					= nTagPrefabNumber;

					m_cHeroIconList.SetHeroHP(nTagPrefabNumber, (int)cActorInfo.healthPoint, (int)cActorInfo.fullHealthPoint);
				}
			}
		}
	}

	/// <summary>
	/// 몬스터 셋팅
	/// </summary>
	/// <param name="_bUpPos">true : 위쪽 전위, false : 아래쪽 후위</param>
	void SetEnemy_Monster(bool _bUpPos)
	{
		// Builds one row of monster actors from the stage's deduplicated monster set. With _bUpPos
		// false the actors form a new enemy wave; with true they are appended to enemy wave 0 at a
		// height 1.5 greater. Each actor is placed, scaled to the stage monster level, given a
		// drop entry and an HP bar, and left inactive.
		GameObject goMonster						= null;

		//몬스터 프리팹 위치 담을 변수
		ObjectActor cActor							= null;

		//게임 준비
		List<int> listMonsterUID					= new List<int>();

		// Duplicate UIDs in the stage array are dropped and first-seen order is kept; for example,
		// [7, 7, 9] becomes [7, 9].
		for (int i = 0; i < GlobalVariables.g_cOrdealSeaStageInfo.m_arrMonsterUID.Length; ++i)
		{
			if (listMonsterUID.Contains(GlobalVariables.g_cOrdealSeaStageInfo.m_arrMonsterUID[i]))
			{
				continue;
			}
			else
			{
				listMonsterUID.Add(GlobalVariables.g_cOrdealSeaStageInfo.m_arrMonsterUID[i]);
			}
		}

		// A null lookup returns before any list is touched, so the lower-row call then adds no
		// enemy wave.
		Dictionary<int, MonsterInfo> dicMonster = ManagerBase<MonsterManager>.getInstance().getItems<int, MonsterInfo>(listMonsterUID);
		if (dicMonster == null)
		{
			Debug.Log(Common.Define.ERROR_MSG_NO_MOBINFO);
			return;
		}

		// Only positive AI pattern UIDs are collected, and they are fetched in one batch.
		List<int> listAIPatternUID = new List<int>();
		for (int i = 0; i < listMonsterUID.Count; i++)
		{
			int nMonsterUID = listMonsterUID[i];
			if (dicMonster.ContainsKey(nMonsterUID) == true)
			{
				int nAIPatternInfoUID = dicMonster[nMonsterUID].m_nAIPatternInfoUID;
				if (nAIPatternInfoUID > 0)
				{
					listAIPatternUID.Add(nAIPatternInfoUID);
				}
			}
		}
		Dictionary<int, AIPatternInfo> dicAIPattern = ManagerBase<AIPatternManager>.getInstance().getItems<int, AIPatternInfo>(listAIPatternUID);

		List<ObjectActor> listMonsterActor = null;
		listMonsterActor							= new List<ObjectActor>();

		// nIndex counts monsters whose clone was not null. It sets each monster's depth and
		// formation and is passed to the HP bar.
		int nIndex			= 0;
		MonsterInfo cInfo	= null;
		bool isBoss = false;
		// Iteration follows the dictionary's enumeration order, not the order of the stage array.
		foreach (KeyValuePair<int, MonsterInfo> cMonster in dicMonster)
		{
			cInfo	= cMonster.Value.Clone() as MonsterInfo;

			if (cInfo == null)
			{
				continue;
			}

			isBoss = cInfo.m_bIsBoss;

			float fHeight = 0.0f;
			// Non-boss monsters get a plain melee or ranged actor by attack type. Bosses go
			// through ActorClassCategorization, which can also set fHeight through its ref
			// parameter.
			if (!isBoss)
			{
				goMonster	= Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEnemies, cInfo.getResPath(), Common.Define.RESOURCE_PREFABS_PATH + "monster/", false);

				if (goMonster == null)
				{
					Debug.LogError(cInfo.m_strName + Common.Define.ERROR_MSG_NO_OBJTAG + cInfo.getResPath());
				}

				switch (cInfo.m_eAttackType)
				{
					case COMMONTYPE.eATTACK.MELEED:
						{
							cActor				= goMonster.AddComponent<ObjectMeleeActor>();
						}
						break;
					case COMMONTYPE.eATTACK.RANGED:
						{
							cActor				= goMonster.AddComponent<ObjectRangedActor>();
						}
						break;
				}
			}
			else
			{
				//	Load, Instanciate Referenced Monster Prefab
				goMonster = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEnemies, cInfo.getResPath(), Common.Define.RESOURCE_PREFABS_PATH + "monster/", false);

				if (goMonster == null)
				{
					Debug.LogError(cInfo.m_strName + Common.Define.ERROR_MSG_NO_OBJTAG + cInfo.getResPath());
				}

				// The first boss loaded leaves an inactive copy in DIALOG_BOSS, named after the
				// monster UID. Later bosses, including the raised-row call, leave it as it is.
				if (SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS == null)
				{
					SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS = (GameObject)GameObject.Instantiate(goMonster) as GameObject;
					SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS.SetActive(false);
					SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS.name = cInfo.m_nUID.ToString();
				}

				cActor				= ActorClassCategorization.Categorization(cInfo, goMonster, ref fHeight);
				// The type set here is replaced further down with eORDEAL_SEA_BOSS for every boss.
				cActor.m_eActorType = eOBJECTACTOR_TYPE.eCHAPTER_BOSS;
				cActor.m_bUseGlobalCoolTime = false;

				// Any boss in the set marks the stage as a boss stage.
				m_bIsBossStage = true;

				if (cActor == null)
				{
					Debug.LogError(Common.Define.ERROR_MSG_NO_MOBSCRIPT);
					return;
				}
			}

			if (cActor != null)
			{
				if (goMonster != null)
				{
					//-----------------
					// Set Monster Position
					//-----------------
					float boheyongScale;

					if (_bUpPos)
					{
						boheyongScale = 1.5f;
					}
					else
					{
						boheyongScale = 0;
					}

					// x = 5.25 - 0.75 * (NUM_OF_BATCH_MOB - formation - 1), so the last formation
					// slot sits at 5.25 and each lower slot moves 0.75 toward negative x. Depth z
					// is 1.0 for the first monster and grows by 0.5 for each one after it.
					goMonster.transform.position			= new Vector3(5.25f - 0.75f * (MobBatchInfo.NUM_OF_BATCH_MOB - cInfo.m_nFormation - 1),
																			boheyongScale + fHeight + gameObject.transform.localPosition.y, //	탑다운 배경에서 높이 처리하기
																			0.5f * nIndex + 1.0f);

					cActor.m_bIsAlly						= false;

					cActor.m_cCharInfo						= cInfo;

					// GILGAMESH always takes formation 1. Other monsters count down from
					// NUM_OF_BATCH_MOB in load order; for example, the third monster (nIndex 2)
					// gets NUM_OF_BATCH_MOB - 2.
					if (cActor.m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.GILGAMESH)
					{
						cActor.m_nFormation = 1;
					}
					else
					{
						cActor.m_nFormation = MobBatchInfo.NUM_OF_BATCH_MOB - nIndex;
					}

					cActor.setCharacterAbility(ref cActor.m_cCharInfo);

					// AI skills are added only when the settings flag is on and the pattern was
					// found in the batch fetched above.
					if (Settings.USE_AI_PATTERN_TABLE)
					{
						if (cInfo.m_nAIPatternInfoUID > 0)
						{
							if (dicAIPattern.ContainsKey(cInfo.m_nAIPatternInfoUID) == true)
							{
								AIPatternInfo cAIPatternInfo = dicAIPattern[cInfo.m_nAIPatternInfoUID];
								cActor.AddAISkill(cAIPatternInfo);
							}
						}
					}

					// HP is read into the foe sums only after the refresh and the stage-level
					// enchant have run.
					cActor.refreshTotalAbillity(true);

					// Monster 2.0
					cActor.InGameAblillity.EnchantMonster(GlobalVariables.g_cOrdealSeaStageInfo.m_nMonsterLevel);

					m_fCurrFoeHP													+= cActor.fullHealthPoint;
					m_fTotalFoeHP													+= cActor.fullHealthPoint;

					// Each actor gets a drop entry preloaded with a value from the scene's random
					// generator. ItemDirection and GoldDirection find these entries by ActorID.
					InGameMonsterDropItem cDropItem = new InGameMonsterDropItem();
					cDropItem.PreLoadDropItem(this, cActor, cInfo, m_cRandGenerator.getRandom());
					m_listDropInfo.Add(cDropItem);

					goMonster.SetActive(false);

					cActor.m_bNeedRotation = !cMonster.Value.m_bIsBoss; // IsBoss는 회전하지 않게 한다

					if (cMonster.Value.m_bIsBoss)
					{
						cActor.m_eActorType = eOBJECTACTOR_TYPE.eORDEAL_SEA_BOSS;
					}
					else
					{
						cActor.m_eActorType = eOBJECTACTOR_TYPE.eNORMAL;
					}

					bool initState	= cActor.init();

					createHealthPointBar(ref cActor, nIndex, isBoss);

					// Monsters are put on the same named layer constant used for the heroes.
					goMonster.gameObject.layer = LayerMask.NameToLayer(Common.Define.NAME_LAYER_FRIEND);
				}
			}

			//--------------------
			//	낮은 곳에 있는 몬스터 리스트
			//--------------------
			if (!_bUpPos)
			{
				// Lower-row actors collect into a new list. Raised-row actors go straight into
				// enemy wave 0, which the lower-row call must already have created.
				listMonsterActor.Add(cActor);
			}
			//---------------------
			//	높은 곳에 있는 몬스터 리스트
			//---------------------
			else
			{
				m_cActorEnemyList[0].Add(cActor);
			}


			nIndex													+= 1;
		}

		//---------------------
		//	높은 곳에 있는 놈은 wave에 추가 하지 않는다
		//---------------------
		if (!_bUpPos)
		{
			// Only the lower-row call adds a wave to the enemy list.
			m_cActorEnemyList.Add(listMonsterActor);
		}

		cActor											= null;
	}

	//	=====================	
	//	InGame Info Setting
	//	=====================
	// ------------------------
	//	Set Mob
	// ------------------------
	bool SetEnemy_PVP()
	{
		// Returns false when the other-hero list is null or empty, leaving enemy setup to the
		// monster path. Otherwise it builds one enemy hero actor per entry, in dictionary order,
		// and adds them all as a single enemy wave. nIndex is the entry's position and selects the
		// x offset, POS_Y, POS_Z and the formation.
		Dictionary<long, InvenHeroInfo> cOtherheroInfo = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getList(); // 다른 사람 영웅 정보를 가져온다.

		if (cOtherheroInfo == null)
			return false; //null 이면 pve 이다

		if (cOtherheroInfo.Count <= 0)
			return false; //0 이라도 pve 이다

		GameObject goPvP						= null;

		InvenHeroInfo cPlayHero				= null;

		//몬스터 프리팹 위치 담을 변수
		HeroInfo cHeroInfo						= null;

		CharacterBase cObjCharacter					= null;

		ObjectActor cActor						= null;

		List<ObjectActor> listHeroActor				= new List<ObjectActor>();

		int nIndex = 0;

		string casingOtherHeroPlayInfo = Common.Define.OTHERHEROPLAYINFO_FORMAT;

		//키 비교 해서 가지고 있는 형식 찾기
		foreach (KeyValuePair<long, InvenHeroInfo> cPlayHeroInfo in cOtherheroInfo)
		{
			// For each entry, the format string is filled with the nickname, the hero code and two
			// zeros, then registered with the manager before the equipment abilities are
			// calculated.
			casingOtherHeroPlayInfo = string.Format(Common.Define.OTHERHEROPLAYINFO_FORMAT,
				cPlayHeroInfo.Value.m_strUserNickName, cPlayHeroInfo.Value.code, 0, 0);

			BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().SetPlayOtherHero(casingOtherHeroPlayInfo, cPlayHeroInfo.Value);

			//	장비, 보석, 조각 능력치 계산
			bool bSrcCalc								= cPlayHeroInfo.Value.calcEquipItemAbillity();

			cHeroInfo				= new HeroInfo();
			cHeroInfo				= ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(cPlayHeroInfo.Value.code).Clone() as HeroInfo;
			// The clone is marked as another player's hero and carries that player's nickname.
			cHeroInfo.m_bIsAnotherHero = true;
			cHeroInfo.m_strUserNickName = cPlayHeroInfo.Value.m_strUserNickName;
			cHeroInfo.setResPathFromItem();

			if (cHeroInfo == null)
			{
				Debug.LogError(Common.Define.ERROR_MSG_NO_PLAYHERO_BASE + cPlayHeroInfo.Value.code);
			}
			cObjCharacter	= cHeroInfo;

			// Other players' heroes are loaded from the monster prefab folder using the character
			// resource index.
			goPvP										= Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEnemies, cHeroInfo.getResPath(ObjectStats.IDX_RES_CHAR), Common.Define.RESOURCE_PREFABS_PATH + "monster/", false);
			Debug.Log(goPvP.ToString());

			switch (cObjCharacter.m_eAttackType)
			{
				case COMMONTYPE.eATTACK.MELEED:
					{
						cActor							= goPvP.AddComponent<ObjectMeleeActor>();
					}
					break;
				case COMMONTYPE.eATTACK.RANGED:
					{
						cActor							= goPvP.AddComponent<ObjectRangedActor>();
					}
					break;
			}

			if (goPvP != null)
			{
				// Position x = 5.25 - 0.75 * (eFORMATION_MAX - nIndex - 1), so the last entry sits
				// at 5.25 and each earlier one 0.75 further toward negative x.
				if (cActor != null)
				{
					//-----------------
					// Set Monster Position
					//-----------------
					cActor.Position							= new Vector3(5.25f - 0.75f * (eFORMATION_MAX - nIndex - 1),
																			POS_Y[nIndex] + gameObject.transform.localPosition.y,
																			POS_Z[nIndex]);

					cActor.m_bIsAlly						= false;

					cActor.m_cCharInfo						= cObjCharacter;

					cActor.m_cCharInfo.m_nLevel				= cObjCharacter.m_nLevel;

					cActor.m_cInvenHeroInfo					= cPlayHeroInfo.Value; //들어온 것으로 셋팅 하는게 맞다

					// The formation here is the enumeration index, not the hero's own
					// m_nFormation.
					cActor.m_nFormation						= nIndex;

					cActor.m_eHeroType						= eACTOR_INGAME_TYPE.HERO;

					cActor.m_nUIIconIndex = -1; // Not Use

					cActor.m_cInvenItemInfo = new InvenItemInfo[(int)EQUIPMENTTYPE.eEQUIP.MAX];

					InvenItemInfo equipItem					= null;
					for (int i = 0; i < (int)EQUIPMENTTYPE.eEQUIP.MAX; ++i)
					{
						equipItem							= cPlayHeroInfo.Value.getEquipItemInfo((EQUIPMENTTYPE.eEQUIP)i);

						if (equipItem != null)
						{
							cActor.m_cInvenItemInfo[i]		= equipItem;
						}
					}

					// m_eHeroType was set to HERO just above, so the weapon look is always
					// applied.
					if (cActor.m_eHeroType == eACTOR_INGAME_TYPE.HERO)
					{
						ChangeItemLook.changeWeapon(ref goPvP, cActor.m_cCharInfo.m_eClassType, cActor.m_cInvenHeroInfo);
					}

					// Unlike the ally path, the equipment and weapon look are set before
					// setCharacterAbility here.
					cActor.setCharacterAbility(ref cObjCharacter);

					cPlayHero = new InvenHeroInfo();
					cPlayHero = cPlayHeroInfo.Value;
					AddActorSkills(ref cActor, ref cPlayHero);

					// Monster 2.0
					cActor.refreshTotalAbillity(true);

					// Monster 2.0
					goPvP.SetActive(false);

					// These actors count toward the foe HP sums the same way monsters do.
					m_fTotalFoeHP						+= cActor.fullHealthPoint;

					m_fCurrFoeHP						+= cActor.fullHealthPoint;

					goPvP.gameObject.layer = LayerMask.NameToLayer(Common.Define.NAME_LAYER_FRIEND);

					bool bSrcInit						= cActor.init();

					createHealthPointBar(ref cActor, cActor.m_cCharInfo.m_nLevel);

					listHeroActor.Add(cActor);

					cObjCharacter							= null;
					goPvP									= null;
				}
			}

			nIndex									+= 1;
		}

		// Exactly one enemy wave is added. The Update gate is closed, so play waits for
		// SetInGameStart.
		m_cActorEnemyList.Add(listHeroActor);
		m_bInGameStart								= false;

		return true;
	}

	//---------------
	//	InGame 자체의 Update
	//---------------
	void Update()
	{
		// Runs only once the start flag is set, the game is not paused and no wave viewer is
		// shown. Collision runs first, then the result and win-pose states are handled and return
		// early. In play, it advances the clock, checks whether a cleared wave can move on, then
		// rebuilds both sides' HP to choose a win, a loss or the next wave.
		if (!m_bInGameStart)
		{
			return;
		}

		if (GlobalVariables.g_bIsPause)
		{
			return;
		}

		if (m_cWaveViewer != null)
		{
			return;
		}

		// Collision is updated before any state branch, so it also runs during the result and pose
		// states.
		UpdateActorCollision();

		switch (GlobalVariables.g_eInGameState)
		{
			// Lasts until 1.0 of scaled deltaTime has accumulated. It then restores normal speed
			// and goes either to the congregation step on a win or straight to RESULT.
			case eINGAMESTATS.RESULT_SLOW_PLAY:
				{
					m_fElaspedTime				+= Time.deltaTime;
					if (m_fElaspedTime >= 1.0f)
					{
						Time.timeScale			= 1.0f;
						m_fElaspedTime			= 0.0f;

						if (m_bIsWin)
						{
							SetInGameState(eINGAMESTATS.WIN_POSE_SET_CONGREGATE);
						}
						else
						{
							SetInGameState(eINGAMESTATS.RESULT);
						}
					}
				}
				return;
			// Starts a sort move for each living ally with offset -1.0 + 0.75 * (eFORMATION_MAX -
			// formation - 1), zooms toward the default camera position lowered by 0.4, and moves
			// to WIN_POSE_PLAY in the same frame.
			case eINGAMESTATS.WIN_POSE_SET_POSITION:
				{
					m_fElaspedTime = 0.0f;
					for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
					{
						ObjectActor cActorInfo = m_cActorAllyList[m_nCurAllyWaveStats][i];
						if (cActorInfo != null)
						{
							if (cActorInfo.getStats != eOBJECTACTORSTATS.DEAD)
							{
								cActorInfo.startSortMove(0.5f, -1.0f + 0.75f * (eFORMATION_MAX - cActorInfo.m_nFormation - 1));
							}
						}
					}

					Vector3 vPos = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;
					vPos.y -= 0.4f;
					m_cUpdateCamera.setZoom(0.5f, 1.8f, vPos);

					SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);
				}
				return;
			// Each living ally keeps stepping its sort move and plays Win once it is in place.
			// RESULT is entered only when every living ally is in place, the zoom has finished and
			// 1.0 of time has passed since the timer was last cleared.
			case eINGAMESTATS.WIN_POSE_PLAY:
				{
					bool bEndWaitAniPlay = true;
					for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
					{
						ObjectActor cActorInfo = m_cActorAllyList[m_nCurAllyWaveStats][i];
						if (cActorInfo != null)
						{
							if (cActorInfo.getStats != eOBJECTACTORSTATS.DEAD)
							{
								cActorInfo.updateSortMove();


								if (!cActorInfo.isSortComplete)
								{
									bEndWaitAniPlay = false;
								}
								else
								{
									cActorInfo.playAnimation(eANIMATIONCLIP.Win);
								}
							}
						}
					}

					m_fElaspedTime += Time.deltaTime;

					if (bEndWaitAniPlay)
					{
						if (!m_cUpdateCamera.isPlayZoom && m_fElaspedTime >= 1.0f)
						{
							SetInGameState(eINGAMESTATS.RESULT);
						}
					}
				}
				return;
			// Waits while any active, living ally still has m_bStartCongregate set, stepping its
			// move each frame. When none do, it zooms and moves to WIN_POSE_PLAY; the timer is
			// still 0 from the slow-play step.
			case eINGAMESTATS.WIN_POSE_SET_CONGREGATE:
				{
					bool bEndWaitAniPlay = true;
					for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
					{
						ObjectActor cActorInfo = m_cActorAllyList[m_nCurAllyWaveStats][i];
						if (cActorInfo != null)
						{
							if (cActorInfo.getStats != eOBJECTACTORSTATS.DEAD)
							{
								if (!cActorInfo.gameObject.activeSelf)
								{
									continue;
								}

								if (cActorInfo.m_bStartCongregate)
								{
									cActorInfo.updateSortMove();
									bEndWaitAniPlay = false;
								}
							}
						}
					}

					if (bEndWaitAniPlay)
					{
						Vector3 vPos = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;
						vPos.y -= 0.4f;
						m_cUpdateCamera.setZoom(0.5f, 1.8f, vPos);

						SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);
					}
				}
				return;
			// Finish runs a single time because the state is set to NONE right after it.
			case eINGAMESTATS.RESULT:
				{
					Finish(m_bIsWin);
					SetInGameState(eINGAMESTATS.NONE);
				}
				return;
			// MEET_EVENT and BOSS_APPEAR hold play: Update returns without any battle logic.
			case eINGAMESTATS.MEET_EVENT:
				{

				}
				return;
			case eINGAMESTATS.BOSS_APPEAR:
				{

				}
				return;
		}

		if (m_bIsGameOver)
		{
			return;
		}

		// 일반시간 세팅
		if (GlobalVariables.g_eInGameState == eINGAMESTATS.PLAY && !GlobalVariables.g_bSpecialDirectionTiming)
		{
			// The clock advances only in PLAY outside special-direction timing, by deltaTime
			// multiplied by timeScale.
			m_fPlayElaspedTime		+= Time.deltaTime * Time.timeScale;
			if (m_cTopInfo != null)
			{
				m_cTopInfo.SetNormalTimeOutText(m_fPlayElaspedTime);
			}
		}

		
		
		//순회 상태 체크
		if (m_bIsIdle && m_fCurrFoeHP <= 0.0f)
		{
			// Wave change check, reached once a cleared wave has set m_bIsIdle. It waits while
			// special timing is on, while any drop item object still exists, or while any enemy in
			// the wave is alive or is active and still playing its death animation. When none of
			// these hold, it clears the drop objects and switches to WAVE_READY.
			if (GlobalVariables.g_bSpecialDirectionTiming)
			{
				return;
			}

			for (int i = 0; i < m_listDropItemGameObject.Count; ++i)
			{
				if (m_listDropItemGameObject[i] != null)
				{
					return;
				}
			}

			if (m_cActorEnemyList == null)
			{
				return;
			}
			if (m_cActorEnemyList[m_nCurEnemyWaveStats] == null)
			{
				return;
			}
			for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
			{
				if (m_cActorEnemyList[m_nCurEnemyWaveStats][i] == null)
				{
					continue;
				}
				if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].getStats != eOBJECTACTORSTATS.DEAD)
				{
					return;
				}
				else
				{
					if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].gameObject.activeSelf)
					{
						if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].m_bIsDeadPlayAni)
						{
							return;
						}
					}
				}
			}

			m_bIsIdle = false;

			m_listDropItemGameObject.Clear();

			SetInGameState(eINGAMESTATS.WAVE_READY);
			return;
		}

		// While a wave is moving, only updateWave runs, and actors are not updated.
		if (GlobalVariables.g_bIsMovingWave)
		{
			updateWave();
		}
		else
		{
			if (m_cActorAllyList == null || m_cActorEnemyList == null)
			{
				return;
			}

			// Counts living allies in the current wave.
			int nFriendMob								= 0;

			ObjectActor cLastActor						= null;


			// Starts true and turns false when any living ally's current clip lies between
			// Active_Skill_Skeletal_001 and Active_Skill_Skeletal_006, which holds back the result
			// below.
			bool isPlayingSkeletalMotion				= true;

			// Friend HP is rebuilt from living actors every frame.
			m_fCurrFriendsHP							= 0.0f;



			for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
			{
				ObjectActor cActorInfo					= m_cActorAllyList[m_nCurAllyWaveStats][i];
				if (cActorInfo != null)
				{
					if (cActorInfo.getStats != eOBJECTACTORSTATS.DEAD)
					{
						// 객체 상태 갱신
						cActorInfo.updateObject();
						m_fCurrFriendsHP					+= cActorInfo.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);

						// The icon is addressed by m_nUIIconIndex, which NewSetHeroList set to the
						// formation.
						m_cHeroIconList.SetHeroHP(
								cActorInfo.m_nUIIconIndex,
								(int)cActorInfo.healthPoint,
								(int)cActorInfo.fullHealthPoint
								);
						cLastActor			= cActorInfo;

						//-------------------------
						//		스킬 반격 판단 로직
						//-------------------------
						if (isPlayingSkeletalMotion)
						{
							if ((int)cActorInfo.CurrAnimeClip >= (int)ANIMATION_CLIP.Active_Skill_Skeletal_001)
							{
								if ((int)cActorInfo.CurrAnimeClip <= (int)ANIMATION_CLIP.Active_Skill_Skeletal_006)
								{
									isPlayingSkeletalMotion		= false;
								}
							}
						}


						nFriendMob					+= 1;
					}
				}
			}

			// With exactly one living ally, the warning shows while its HP ratio is under 0.5 and
			// is hidden otherwise. With more allies it is left as it is.
			if (nFriendMob == 1)
			{
				if (cLastActor != null)
				{
					if (cLastActor.CurrentHPProb < 0.5f)
					{
						UpdateWarning();
					}
					else
					{
						m_gObjWarning.SetActive(false);
					}
				}
			}

			if (m_cActorEnemyList == null)
			{
				return;
			}
			if (m_cActorEnemyList[m_nCurEnemyWaveStats] == null)
			{
				return;
			}

			//------------------------------
			//	Wave 별 HP 관리 
			//------------------------------
			m_fCurrFoeHP							= 0.0f;
			// Each enemy's HP is added before its update, whereas allies update before their HP is
			// read, so damage an enemy takes during its own update shows in the next frame's sum.
			for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
			{
				ObjectActor cActorInfo				= m_cActorEnemyList[m_nCurEnemyWaveStats][i];
				if (cActorInfo != null)
				{
					if (cActorInfo.getStats != eOBJECTACTORSTATS.DEAD)
					{
						m_fCurrFoeHP				+= cActorInfo.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);
						// 객체 상태 갱신
						cActorInfo.updateObject();
					}
				}
			}

			// 영웅 스킬 모션 끝났을 경우 스킬 보류 상황 해제
			if (m_fCurrFoeHP <= 0.0f)
			{
				// While a skill clip holds the result, up to 3 seconds of scaled time are allowed
				// before the hold is dropped for this frame. At 30 fps and timeScale 1, that is
				// just over 90 frames.
				if (isPlayingSkeletalMotion == false)
				{
					m_fWaitingSkillMotionTime	+= Time.deltaTime * Time.timeScale;
					if (m_fWaitingSkillMotionTime >  3.0f)
					{
						isPlayingSkeletalMotion		= true;
						m_fWaitingSkillMotionTime	= 0;
					}
				}
			}

			// All enemies are down and there is no skill hold, so living allies go idle. On the
			// last enemy wave, unless the state is EVENT, the game ends as a win; otherwise
			// m_bIsIdle starts the next-wave check. With one enemy wave, 0 + 1 >= 1, so it is a
			// win.
			if (m_fCurrFoeHP <= 0.0f && isPlayingSkeletalMotion && !GlobalVariables.g_bSpecialDirectionTiming)
			{
				m_fCurrFoeHP = 0.0f;
				for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
				{
					ObjectActor cActorInfo = m_cActorAllyList[m_nCurAllyWaveStats][i];
					if (cActorInfo != null)
					{
						if (cActorInfo.getStats != eOBJECTACTORSTATS.DEAD)
						{
							// 승리 모션은 파편 문제가 있어 Idle로 수정.
							cActorInfo.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
						}
					}
				}

				if (m_nCurEnemyWaveStats + 1 >= m_cActorEnemyList.Count)
				{
					if (GlobalVariables.g_eInGameState != eINGAMESTATS.EVENT)
					{
						m_bIsGameOver = true;
						InGameWin();
					}
				}
				else
				{
					m_bIsIdle = true;
				}
			}
			else if (m_fCurrFriendsHP <= 0.0f)
			{
				// All allies are down, so living enemies go idle and the result is set as a loss.
				// The win branch above is checked first, so it takes priority when both sides
				// reach zero in the same frame.
				m_fCurrFriendsHP = 0.0f;
				for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
				{
					ObjectActor cActorInfo = m_cActorEnemyList[m_nCurEnemyWaveStats][i];

					if (cActorInfo != null)
					{
						if (cActorInfo.getStats != eOBJECTACTORSTATS.DEAD)
						{
							// 승리 모션은 파편 문제가 있어 Idle로 수정.
							cActorInfo.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
						}
					}
				}

				setResult(false);
				m_bIsGameOver = true;
			}

		}
	}

	//--------------------
	//  Scene 메소드들
	//--------------------
	void Finish(bool _bIsWin)
	{
		// The disposable buffs are cleared and InGameFinish runs before the result UI is checked,
		// so both happen even when the UI is missing. A win records the achievement and passes
		// SendEndGameSendPacket to AchieveIncrease. A loss shows the result at once and logs the
		// end.
		BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().ResetDisposableBuff(true);
		InGameFinish();

		if (m_cResultUI == null)
		{
			Debug.LogError(Common.Define.ERROR_MSG_NO_RESULT);
			return;
		}

		m_bIsWin = _bIsWin;

		if (m_bIsWin)
		{
			//-------------------------------------------------
			//	승리하는 곳은 ordealsea 탐험의 끝나는 곳이다
			//--------------------------------------------------
			ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(
					eACHIEVEMENT_TYPE.ORDEAL_SEA , eAchieveKeyType.ORDEALSEA_CLEAR, GlobalVariables.g_cOrdealSeaStageInfo.m_nUID, 1);
			ManagerBase<AchievementManager>.getInstance().AchieveIncrease(SendEndGameSendPacket);
		}
		else
		{
			// EndGame never reads its params, so these five zeros have no effect on it.
			EndGame(0, 0, 0, 0, 0);

			UserInfo cUserInfo = UserInfo.getInstance();
			SendLog.SL_OrdealSeaEnd(false, cUserInfo.m_cOrdealShip, cUserInfo.m_cCurrentOrdealStage, false);
		}
	}

	#region >>>>>>>>>>>>>>>> RewardText
	/// <summary>
	/// Registers RecvEndGameSendPacket as the success handler before sending, so the reply is
	/// routed there. The result argument expression always evaluates to 1.
	/// </summary>
	private void SendEndGameSendPacket(params object[] _agrlist)
	{
		// 결과를 보내만 놓는다.
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(
			NetworkConstants.ePACKET_TYPE.ORDEALSEA_END_SEND, RecvEndGameSendPacket);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(
			NetworkConstants.ePACKET_TYPE.ORDEALSEA_END_SEND,
			GlobalVariables.g_cOrdealSeaStageInfo.m_nUID, (1 == 0) ? 0 : 1 // 승리
			);
	}
	/// <summary>
	/// On success the current stage is marked CLEAR, then the result UI is shown and the end is
	/// logged with a true final flag.
	/// </summary>
	private void RecvEndGameSendPacket(params object[] _agrlist)
	{
		UserInfo.getInstance().m_cCurrentOrdealStage.status = OrdealStage.eOrdealStageStatus.CLEAR;
		EndGame();

		UserInfo cUserInfo = UserInfo.getInstance();
		SendLog.SL_OrdealSeaEnd(false, cUserInfo.m_cOrdealShip, cUserInfo.m_cCurrentOrdealStage, true); // 결과 전송한다 바로
	}
	public int GetCurrentRank()
	{
		return m_nRank;
	}
	#endregion

	/// <summary>
	/// Runs the actor end process, plays the result sound, shows the ordeal-sea result and sets
	/// timeScale to 1. When the result UI is missing, it returns after the actor process and leaves
	/// timeScale unchanged.
	/// </summary>
	private void EndGame(params object[] _agrlist)
	{
		GameEndActorProcess();

		if (m_cResultUI == null)
		{
			Debug.LogError(Common.Define.ERROR_MSG_NO_RESULT);
			return;
		}

		//	Game Result Sound
		PlayInGameResultSound(m_bIsWin, 3);

		m_cResultUI.gameObject.SetActive(true);
		m_cResultUI.ShowOrdealSeaResult(m_bIsWin);

		Time.timeScale										= 1.0f;

	}

	//------------------
	// 객체 메니저
	//------------------
	public override void updateDead(ref ObjectActor _cActor, Vector3 _vPos, bool _bAlly)
	{
		// Removes a dead actor's full HP from its side's total; allies also get their icon HP set
		// to 0. A dead enemy of type eCHAPTER_BOSS sets the loader's boss-dead flag and greys out
		// the pause button and disables its collider.
		if (_bAlly)
		{
			m_fTotalFriendsHP									-= _cActor.fullHealthPoint;

			m_cHeroIconList.SetHeroHP(_cActor.m_nUIIconIndex, 0, (int)_cActor.fullHealthPoint);
		}
		else
		{
			m_fTotalFoeHP										-= _cActor.fullHealthPoint;

			if (_cActor.m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS)
			{
				InGameLoader.m_bIsBossDead = true;
				if (InGameLoader.m_cInGameMain.m_goPauseBtnUI != null)
				{
					UISprite cPauseBtnSprite = InGameLoader.m_cInGameMain.m_goPauseBtnUI.GetComponentInChildren<UISprite>();
					if (cPauseBtnSprite != null)
					{
						cPauseBtnSprite.color = Color.gray;
						BoxCollider cPauseBtnCollider = cPauseBtnSprite.gameObject.transform.parent.gameObject.GetComponent<BoxCollider>();
						if (cPauseBtnCollider != null)
						{
							cPauseBtnCollider.enabled = false;
						}
					}
				}
			}
		}
	}
	//-------------------
	// Drop Item
	//-------------------
	IEnumerator DropItemDirection(ObjectActor _cActor, Vector3 _vPos)
	{
		// Waits 0.1 seconds before ItemDirection.
		yield return new WaitForSeconds(0.1f);

		ItemDirection(ref _cActor, ref _vPos);
	}

	void ItemDirection(ref ObjectActor _cActor, ref Vector3 _vPos)
	{
		for (int i = 0, cMax = m_listDropInfo.Count; i < cMax; ++i)
		{
			if (m_listDropInfo[i].Actor.ActorID == _cActor.ActorID)
			{
				return;
			}
		}
	}

	IEnumerator DropGoldDirection(ObjectActor _cActor, Vector3 _vPos)
	{
		yield return new WaitForSeconds(0.15f);
	}

	/// <summary>
	/// Acts only for an actor that has a drop entry and character info. It sets y to the actor's
	/// OriginPosY and z to -6 before DropGoldInGame, and the caller sees both changes through the
	/// ref.
	/// </summary>
	void GoldDirection(ref ObjectActor _cActor, ref Vector3 _vPos)
	{
		for (int i = 0, cMax = m_listDropInfo.Count; i < cMax; ++i)
		{
			if (m_listDropInfo[i].Actor.ActorID == _cActor.ActorID)
			{
				if (_cActor.m_cCharInfo == null)
				{
					return;
				}

				_vPos.y = _cActor.OriginPosY;

				_vPos.z = -6;

				DropGoldInGame(ref _vPos); // 객체로 드롭되는 것이 아니라 장소로 떨어진다
				return;
			}
		}
	}

	//-------------------
	//	Skill 사용
	//-------------------
	public override void OnSkill(int _nIndex, int _nFormation)
	{
		// Fires the skill on the first non-employed ally in the current wave whose inventory
		// formation matches, and stops when OnSkill returns true. Employed heroes are never
		// triggered from here. When several allies match, later ones are tried only while earlier
		// ones return false.
		for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
		{
			if (m_cActorAllyList[m_nCurAllyWaveStats][i].m_bIsEmployed)
			{
				continue;
			}

			if (m_cActorAllyList[m_nCurAllyWaveStats][i].m_cInvenHeroInfo.m_nFormation != _nFormation)
			{
				continue;
			}

			bool bSrcSkill = m_cActorAllyList[m_nCurAllyWaveStats][i].OnSkill(_nIndex);

			if (bSrcSkill)
			{
				return;
			}
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}
}
