/*
 * Runs a scripted three-wave intro battle where ally health is held at no less than 30% during
 * normal play, and the story advances through queued dialog chunks and guided skill presses. Start
 * builds the scene in a fixed order: UI, dialog queue, stage, four allies, enemy waves, skills,
 * then the first wave. Update does nothing until LoadingUIClose sets m_bInGameStart; after that it
 * runs the shared in-game state machine. On each wave's zoom-out, Update picks that wave's first
 * story step and schedules NextStory. NextStory either plays a dialog chunk that calls back
 * EndDialog, or shows the pointer at a skill whose use reaches EndDialog through OnFinishUseSkill;
 * EndDialog moves m_eStoryStep on and schedules the next call. When the queue runs dry the allies
 * die and MoveToLbby loads the lobby, which skipping reaches as well.
 */
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleStory
	: InGameMainBase
{
	/// <summary>
	/// Story steps read and advanced by EndDialog. Update sets each wave's _1_Dialog step on
	/// zoom-out. Waves 1 and 2 end at their _3_Skill step, while wave 3 goes on through the skill
	/// step into the boss cutscene (3_5) and the final dialog (3_6).
	/// </summary>
	enum eStoryStep
	{
		None = 0,

		Wawe_1_1_Dialog,
		Wawe_1_2_Dialog,
		Wawe_1_3_Skill,

		Wawe_2_1_Dialog,
		Wawe_2_2_Dialog,
		Wawe_2_3_Skill,

		Wawe_3_1_Dialog,
		Wawe_3_2_Dialog,
		Wawe_3_3_Dialog,
		Wawe_3_4_Skill,
		Wawe_3_5_Dialog,
		Wawe_3_6_Dialog,
	}

	/// <summary>
	/// Indices into m_cSkillIconList for the two guided single-hero skill events. TEAM_SKILL is
	/// only a marker that NextStory compares against to switch to the team-skill pointer instead of
	/// a hero button.
	/// </summary>
	private static int KNIGHT_SKILL = 0;
	private static int PRIEST_SKILL = 3;
	private static int TEAM_SKILL = 4;
	/// <summary>
	/// Pointer that highlights the control the player must press. Awake hides it and registers
	/// OnFinishUseSkill as its finish callback, so using the pointed-at skill is what moves the
	/// story on.
	/// </summary>
	public BattleStoryPointer m_cPointer;


	public GameObject m_gObjUIRoot;
	public GameObject m_gObjInGameStarter;
	public UITweener m_FadeInTween;
	public GameObject m_gObjBattleDepth;
	public GameObject m_gObjInGameResult;

	/// <summary>
	/// Count of guided skill events already shown. NextStory uses it as the next index into
	/// m_arrSkillEvent, so the array's three entries allow exactly three MEET_EVENT calls.
	/// </summary>
	[HideInInspector]
	public int m_nSkillEventCount = 0;
	/// <summary>
	/// Order of the guided skill events: the first MEET_EVENT points at skill icon 0, the second at
	/// icon 3, and the third at the team skill.
	/// </summary>
	private int[] m_arrSkillEvent = new int[] { KNIGHT_SKILL, PRIEST_SKILL, TEAM_SKILL };

	/// <summary>
	/// Filled in Update when wave 3 starts and its chapter boss is found. EndDialog later changes
	/// its attack speed and makes it cast skill 999993.
	/// </summary>
	private ObjectActor m_cActorBoss;

	public IntroData m_BaseIntroTable;

	private Camera m_cMainCamera;

	/// <summary>
	/// Becomes true once MoveToLbby starts. OnSkip, ExitOk and the final NextStory branch check it,
	/// so the lobby transition and the closing death sequence run at most once.
	/// </summary>
	[HideInInspector]
	public bool m_bBattleStorySkip = false;

	[HideInInspector]
	public bool m_bShowSenario = false;
#region Game Object List
	/// <summary>
	/// Allies in creation order, which is formation 3 down to 0, so index 0 holds the hero of
	/// formation 3. The boss cutscene in EndDialog relies on this order to pick the survivor.
	/// </summary>
	private List<ObjectActor> m_AllyActors = new List<ObjectActor>();
	/// <summary>
	/// Dialog chunks filled by SetDialog. Each NextStory call that is not a MEET_EVENT dequeues
	/// one, and an empty queue ends the story.
	/// </summary>
	private Queue<List<StageDialogInfo>> m_DialogList = new Queue<List<StageDialogInfo>>();
	/// <summary>
	/// Hero inventory data keyed by class code, built in SetAllies and handed to the team-skill
	/// direction in the wave 3 skill step.
	/// </summary>
	private Dictionary<long, InvenHeroInfo> m_InvenheroInfos = new Dictionary<long, InvenHeroInfo>();
#endregion

	/// <summary>
	/// Turns true when the first wave-1 dialog ends and false when the first boss dialog ends.
	/// While it is true, Update calls CameraUpdate to follow the fight.
	/// </summary>
	private bool m_bCameraMovable = false;

	AudioSource m_AudioThunder;

	/// <summary>
	/// Current story position. Update also reads it to freeze allies during the opening dialog and
	/// the boss cutscene.
	/// </summary>
	private eStoryStep m_eStoryStep = eStoryStep.None;

	/// <summary>
	/// Set when the team-skill pointer is shown. While it is set, OnSkill ignores individual hero
	/// skill presses.
	/// </summary>
	private bool bTeamskillEvent;

	/// <summary>
	/// Resets global battle flags and loads the intro table before Start runs, so every setup step
	/// in Start can read m_BaseIntroTable.
	/// </summary>
	protected override void Awake()
	{
		m_bCameraMovable = false;

		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the device screen on during the
		// scripted battle.
		Screen.sleepTimeout = -1;

		// Intro table row 1 supplies the dialog group, stage, hero elements and elemental skill
		// that the rest of the setup reads.
		m_BaseIntroTable = IntroTableManager.getInstance().getItem<IntroData>(1);

		GlobalVariables.g_bIsMovingWave = false;
		GlobalVariables.g_bAutoSkillPlay = false;
		m_nCurAllyWaveStats = 0;

		m_cPointer.gameObject.SetActive(false);
		// Finishing a guided skill press calls OnFinishUseSkill, which in turn advances EndDialog.
		m_cPointer.SetOnFinishDelegate(OnFinishUseSkill);

		// Forces the wide field-of-view index and stores it under START_TIME_ZOOM_KEY so later
		// scenes read the same zoom.
		Settings.FOV_ZOOM_IN_INDEX = (int)Settings.eFIELD_INDEX.WIDE;
		PlayerPrefs.SetInt(START_TIME_ZOOM_KEY, Settings.FOV_ZOOM_IN_INDEX);

		// Blocking distance is 12 in defence mode and 5.9 in every other mode.
		DIST_BLOCK = (GlobalVariables.g_eGameMode != eGAMEMODE.DEFENCE) ? (5.9f) : (12f);

		SingletonTemplate<GlobalGameObject>.Instance.SetInGameElements();
		InGameLoader.LoadInGameObjects();
	}

	/// <summary>
	/// Builds the scene as a coroutine so the loading bar can update between stages. Each yield
	/// gives one frame for the 60% and 100% progress values to show.
	/// </summary>
	IEnumerator Start()
	{
		InitUI();

		//UI Anchor Center
		Transform cTrans = m_cUIRoot.transform.FindChild("Anchor_5_MC");

		// Without the centre anchor the dialog UI has no parent, so the whole setup stops here.
		if (cTrans == null)
		{
			Debug.LogError( "[BattleStory] Not found object Anchor_5_MC" );
			yield break;
		}

		m_gObjAnchorCenter = cTrans.gameObject;

		m_cUIRoot.StartGame();

		m_cMainCamera = Util.getCamera(SharedGlobals.MAIN_CAMERA);
		if (m_cMainCamera == null)
		{
			Debug.LogError("Can't found camera ScriptBattleScene");
		}

		if (m_cRandGenerator == null)
		{
			m_cRandGenerator = new RandomGenerator();
		}
		// Reseeds the shared random generator from the current tick count, so random first
		// cooldowns differ between runs.
		m_cRandGenerator.setSeedRandom(0.0f, (int)DateTime.Now.Ticks);

		m_cUpdateCamera = m_cMainCamera.GetComponent<UpdateCamera>();
		if (m_cUpdateCamera == null)
		{
			Debug.LogError("[BattleStory] m_cUpdateCamera is null");
		}

		SingletonTemplate<LoadingInstance>.Instance.SetProgress(60);
		yield return null;

		sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillActive);
		sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.SkillCast);
		sAudioManager.getInstance().LoadAllByCategory(eAudioCategory.Battle);

		// State is set to PLAY before actors exist; setWave(true) below replaces it with the
		// first-wave camera walk.
		SetInGameState(eINGAMESTATS.PLAY);

		// Order matters. SetAllies must run before SetEnemies, which reads NowAllyList. Both lists
		// must exist before setWave(true), which indexes wave 0 of each.
		SetDialog();
		SetStage();
		SetAllies();
		SetEnemies();

		InitializeSkill();
		initAiPattern();
		ActorExtensionSettings();
		setWave(true);
		m_cWaveTweenPosition.TweenPlay(false);

		SingletonTemplate<LoadingInstance>.Instance.SetProgress(100);
		yield return null;

		// Loading screen close, scene completion, background music and the looping thunder all run
		// as parallel coroutines.
		StartCoroutine(LoadingUIClose());
		StartCoroutine( SingletonTemplate<SceneManager>.Instance.LastTaskCompleted() );
		StartCoroutine( StartBGM() );
		// Started by name, so the loop can be stopped by name with StopCoroutine.
		StartCoroutine("RepeatThunderSoune");
	}

	/// <summary>
	/// Splits the intro dialog group into the eight chunks that the story plays in order.
	/// </summary>
	private void SetDialog()
	{
		List<StageDialogInfo> Dialoginfo = StageDialogManager.getInstance().GetGroupWithID(m_BaseIntroTable.DIALOG_GROUP);
		if (Dialoginfo != null)
		{
			if (Dialoginfo.Count > 0)
			{
				// Ranges start at 0, 2, 3, 5, 7, 12, 13 and 15 with lengths 2, 1, 2, 2, 5, 1, 2
				// and 4. They cover entries 0 through 18, so the group needs at least 19 entries,
				// or GetRange throws ArgumentException. The chunks go to wave 1 (first two), wave
				// 2 (next two), the boss intro (next two) and the boss cutscene (last two).
				m_DialogList.Enqueue(Dialoginfo.GetRange(0, 2));
				m_DialogList.Enqueue(Dialoginfo.GetRange(2, 1));
				m_DialogList.Enqueue(Dialoginfo.GetRange(3, 2));
				m_DialogList.Enqueue(Dialoginfo.GetRange(5, 2));
				m_DialogList.Enqueue(Dialoginfo.GetRange(7, 5));
				m_DialogList.Enqueue(Dialoginfo.GetRange(12, 1));
				m_DialogList.Enqueue(Dialoginfo.GetRange(13, 2));
				m_DialogList.Enqueue(Dialoginfo.GetRange(15, 4));

				// One subtitle object is loaded under the centre anchor and reused for every
				// chunk. NextStory activates it and EndDialog hides it.
				GameObject cObjDialog = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
					m_gObjAnchorCenter, "Content_Sub_Title", SharedGlobals.GRAPHIC_GROUP_NAME, false);

				m_cDialog = cObjDialog.GetComponent<InGameSubtitle>();
				m_cDialog.gameObject.SetActive(false);

				if (m_cDialog == null)
				{
					Debug.LogError("[BattleStory] m_cDialog is null");
				}
			}
		}
	}

	/// <summary>
	/// Builds the stage prefab path from the in-game directory plus the resource entry for the
	/// intro STAGE value, then loads it.
	/// </summary>
	private void SetStage()
	{
		string stage_prefab_path = SharedGlobals.INGAME_DIRECTRY_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(6, m_BaseIntroTable.STAGE);
		LoadStagePrefab(ref stage_prefab_path);
	}

	/// <summary>
	/// Plays the thunder effect back to back for the life of the component. The first yield delays
	/// the loop by one frame.
	/// </summary>
	IEnumerator RepeatThunderSoune()
	{
		yield return null;

		while (true)
		{
			AudioSource cAudio = sAudioManager.getInstance().EffectSoundPlay("ThunderStrike", true);
			// Waiting the clip's length starts the next strike as the previous one ends.
			yield return new WaitForSeconds(cAudio.clip.length);
		}
	}

	/// <summary>
	/// Creates the four fixed intro heroes from the intro table's hero elements, registers them in
	/// the ally list and the UI, and gives each two epic skills at level 1.
	/// </summary>
	private void SetAllies()
	{
		List<IntroData.HeroElement> heroElements = m_BaseIntroTable.GetHeroElements();

		CharacterBase cCharInfo = null;
		InvenHeroInfo cInvenHero = null;
		HeroInfo cInfo = null;
		ObjectActor cActor = null;
		List<ObjectActor> alilatList = new List<ObjectActor>();
		// Runs from element 3 down to 0, so heroElements must hold at least four entries.
		// Formation equals i, and the m_AllyActors order is reversed relative to it.
		for (int i = 3; i >= 0; --i)
		{
			cInvenHero = new InvenHeroInfo();
			Character currOne = new Character();
			currOne.code = (int)heroElements[i].m_eClass;
			currOne.level = heroElements[i].m_nHeroLevel;

			cInvenHero.SetCharacter(currOne);
			cInvenHero.setEquipDummyItem(EQUIPMENTTYPE.eEQUIP.AVATAR, heroElements[i].m_nSkillAvatarUID, true);
			cInvenHero.setEquipDummyItem(EQUIPMENTTYPE.eEQUIP.EPIC_SWORD, heroElements[i].m_nWeaponUID, true);

			
			// Keyed by class code; two heroes of the same class would make Dictionary.Add throw
			// ArgumentException.
			m_InvenheroInfos.Add((long)currOne.code, cInvenHero);

			cInfo = cInvenHero.getHeroInfo();
			GameObject cObjActor = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
				m_gObjPlayers, cInfo.getResPath(0), SharedGlobals.GRAPHIC_GROUP_NAME, true);
			// Turns the model 180 degrees on Y to face the enemy side.
			cObjActor.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
			cObjActor.tag = SharedGlobals.TAG_INVINCIBLE;

			cObjActor.name = heroElements[i].m_eClass.ToString();

			// Falls back to Idle_001 when the model has no Idle_002 clip.
			if (Util.playAnimation(cObjActor, eANIMATIONCLIP.Idle_002) == false)
			{
				Util.playAnimation(cObjActor, eANIMATIONCLIP.Idle_001);
			}

			// Shader 수정
			Renderer[] cModel = cObjActor.GetComponentsInChildren<Renderer>();
			if (cModel != null)
			{
				for (int j = 0; j < cModel.Length; j++)
				{
					// Only materials that expose _Emission get their alpha forced to 1; RGB is
					// kept.
					if (cModel[j].material.HasProperty("_Emission"))
					{
						cModel[j].material.color = new Color(cModel[j].material.color.r, cModel[j].material.color.g, cModel[j].material.color.b, 1.0f);
					}
				}
			}

			ObjectChangeFacial buffPosChange = cObjActor.AddComponent<ObjectChangeFacial>();
			buffPosChange.CheckPlayingAnimation();

			cCharInfo = cInfo;

			if (cObjActor != null)
			{
				// Resource slots 12 and 14 both get the class-specific right-hand object. A class
				// outside these four keeps its existing paths.
				switch (cInfo.m_eClassType)
				{
					case COMMONTYPE.eCLASS.KNIGHT:
						cCharInfo.setResPath(12, "Common_Hero_Right_Hand_Knight");
						cCharInfo.setResPath(14, "Common_Hero_Right_Hand_Knight");
						break;
					case COMMONTYPE.eCLASS.ROGUE:
						cCharInfo.setResPath(12, "Common_Hero_Right_Hand_Rogue");
						cCharInfo.setResPath(14, "Common_Hero_Right_Hand_Rogue");
						break;
					case COMMONTYPE.eCLASS.WIZARD:
						cCharInfo.setResPath(12, "Common_Hero_Right_Hand_Wizard");
						cCharInfo.setResPath(14, "Common_Hero_Right_Hand_Wizard");
						break;
					case COMMONTYPE.eCLASS.PRIEST:
						cCharInfo.setResPath(12, "Common_Hero_Right_Hand_Priest");
						cCharInfo.setResPath(14, "Common_Hero_Right_Hand_Priest");
						break;
				}

				cObjActor.gameObject.layer = LayerMask.NameToLayer("PLAYER");
				ChangeItemLook.changeWeapon(ref cObjActor, cInfo.m_eClassType, cInvenHero);

				// Attack type picks the actor component. Any type other than melee or ranged
				// leaves cActor with the previous iteration's value.
				switch (cCharInfo.m_eAttackType)
				{
					case COMMONTYPE.eATTACK.MELEED:
						cActor = cObjActor.AddComponent<ObjectMeleeActor>();
						break;
					case COMMONTYPE.eATTACK.RANGED:
						cActor = cObjActor.AddComponent<ObjectRangedActor>();
						break;
				}

				m_AllyActors.Add(cActor);
				// X steps by 0.75 from the left: i = 3 gives -5.25 + 0 = -5.25, and i = 0 gives
				// -5.25 + 2.25 = -3.0. Y and Z come from the base per-formation tables.
				cActor.Position = (new Vector3(-5.25f + 0.75f * (3 - i), InGameMainBase.POS_Y[i] + this.gameObject.transform.localPosition.y, InGameMainBase.POS_Z[i]));
				cActor.m_bIsAlly = true;
				cActor.m_cCharInfo = cCharInfo;
				cActor.m_cCharInfo.m_nLevel = cCharInfo.m_nLevel;
				cActor.m_cInvenHeroInfo = cInvenHero;
				// Formation is stored on both the actor and its inventory record. OnSkill matches
				// presses by the inventory formation.
				cActor.m_cInvenHeroInfo.m_nFormation = cActor.m_nFormation = i;

				cActor.m_eHeroType = eACTOR_INGAME_TYPE.HERO;

				cActor.m_bIsEmployed = cInvenHero.m_bIsEmployed;

				// The skill-avatar item's character resource becomes the body effect loaded under
				// the actor's effectBody.
				ItemBase pBase = ItemManager.getInstance().getItem<ItemBase>(heroElements[i].m_nSkillAvatarUID);
				string avarPath = pBase.getResPath(ObjectStats.IDX_RES_CHAR);
				cActor.bodyOriginEffect = Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, cActor.effectBody, avarPath, "PlayerSkinMesh");
				cActor.m_nUIIconIndex = -1;
				cActor.m_cInvenItemInfo = new InvenItemInfo[10];


				// Reads the hero's skill group from table 2, but only its first two epic skills
				// are used below.
				SkillGroupInfo cGroup = SkillManager.getInstance().getItem<SkillGroupInfo>(2, heroElements[i].m_nSkillGroupUID);
				
				
				List<int> skillList = cGroup.getSkillGroup((int)SkillGroupInfo.eSKILLGROUP.EPIC_SKILL);
				
				
				for (int j = 0; j < 2; j++)
				{
					// Empty slots (id 0 or below) and ids missing from the skill table are
					// skipped, so a hero can end up with fewer than two skills.
					if (skillList[j] <= 0)
						continue;

					SkillInfo cSkillInfo = SkillManager.getInstance().getItem<SkillInfo>(0, skillList[j]);

					if (cSkillInfo == null)
						continue;

					if (cSkillInfo.m_nBuffUID > 0)
					{
						cSkillInfo.m_cBuffInfo = SkillManager.getInstance().getItem<BuffInfo>(1, cSkillInfo.m_nBuffUID);
					}

					// Every story skill is fixed at level 1 whatever the hero level.
					cSkillInfo.SetSkillLevel(1);
					cActor.BattleStoryAddSkill(ref cSkillInfo, j);

					sAudioManager.getInstance().LoadSkillSoundWithKey(cSkillInfo.m_strSkillSoundKey);
				}

				// Gives each hero a random first cooldown through the skill manager.
				if (cActor.m_bIsAlly || cActor.m_eHeroType == eACTOR_INGAME_TYPE.HERO)
				{
					cActor.SkillMgr.SetRandomFirstCool();
				}

				InvenItemInfo invenItem = null;
				// Copies every equipped item, dummy avatar and weapon included, into the actor's
				// ten-slot item array by equipment index.
				for (int j = 0; j < (int)EQUIPMENTTYPE.eEQUIP.MAX; ++j)
				{
					invenItem = cInvenHero.getEquipItemInfo((EQUIPMENTTYPE.eEQUIP)j);

					if (invenItem != null)
						cActor.m_cInvenItemInfo[j] = invenItem;
				}

				// Both the total and the current ally HP sums grow by each hero's full health.
				m_fTotalFriendsHP  += cActor.fullHealthPoint;
				m_fCurrFriendsHP += cActor.fullHealthPoint;

				bool bIsInit = cActor.init();

				Util.setLayerRecursively(m_gObjPlayers, LayerMask.NameToLayer("PLAYER_ATK"), true);

				createHealthPointBar(ref cActor, cActor.m_cInvenHeroInfo.level, false);

				cObjActor.gameObject.SetActive(true);
				alilatList.Add(cActor);
				
				// Skill icon rows are indexed by formation, so icon 0 belongs to the formation-0
				// hero. NextStory's guided events point at icons 0 and 3.
				SkillIconList[cActor.m_cInvenHeroInfo.m_nFormation].SetProfile(ref cCharInfo);
				cCharInfo = null;
				cObjActor = null;
				
				// Hero portrait slot i matches formation i. m_nUIIconIndex is set to i below so
				// Update and updateDead refresh the right slot.
				m_cHeroIconList.SetHeroSprite(i, ref cActor.m_cInvenHeroInfo);

				if (cActor.m_cInvenHeroInfo != null)
				{
					m_cHeroIconList.SetHeroLevel(i, cActor.m_cInvenHeroInfo.level);
				}
				else
				{
					m_cHeroIconList.SetHeroLevel(i, cActor.m_cCharInfo.m_nLevel);
				}

				ItemBase cSkillAvatarInfo = ItemManager.getInstance().getItem<ItemBase>(heroElements[i].m_nSkillAvatarUID);

				if (cSkillAvatarInfo != null)
				{
					Util.SetAtlasImg(ref m_cHeroIconList.m_cHeroIcon[i].m_sprHeroIcon, cSkillAvatarInfo.getResPath(9), cSkillAvatarInfo.getResPath(10), false);
				}

				cActor.m_nUIIconIndex = i;
				m_cHeroIconList.SetHeroHP(i, (int)cActor.healthPoint, (int)cActor.fullHealthPoint);
			}
		}
		// The story has one ally wave, so m_cActorAllyList holds a single list and
		// m_nCurAllyWaveStats stays 0.
		m_cActorAllyList = new List<List<ObjectActor>>();
		m_cActorAllyList.Add(alilatList);

		if ( alilatList != null )
		{
			if ( alilatList.Count > 0 )
			{
				// Abilities, event buffs and totals are applied only after all four heroes exist.
				for ( int i = 0; i < alilatList.Count; ++i )
				{
					alilatList[i].setCharacterAbility( ref alilatList[i].m_cCharInfo );
					alilatList[i].SetEventBuff();

					alilatList[i].refreshTotalAbillity( true );
				}
			}
		}
	}

	/// <summary>
	/// Loads every enemy wave up front. Only wave 0 is active at first, and later waves sit 10
	/// units further right until setWave(false) switches to them.
	/// </summary>
	private void SetEnemies()
	{
		List<ObjectActor> cMonsterList = null;
		ObjectActor cActor = null;
		m_cActorEnemyList = new List<List<ObjectActor>>();

		int nCurrWave = 0;
		int i = 0;

		Dictionary<int, List<int>> cMonsterSlotInfo = new Dictionary<int, List<int>>();
		// The slot table is keyed by wave number starting at 1, and each list holds monster ids
		// per slot; ids of 0 or below mark empty slots.
		InGameLoader.LoadMonster(ref cMonsterSlotInfo, eMonsterAppearMode.BATTLE_STORY);

		GameObject cMonster = null;

		if (cMonsterSlotInfo == null)
		{
			Debug.Log("[BattleStory] Monster info list is null");
			return;
		}

		// The team-skill direction checks whether it can fire for the current ally count, so
		// SetAllies must already have run.
		if (m_cTeamSkillDirection != null)
		{
			m_cTeamSkillDirection.IsCheckAbleState(NowAllyList.Count);
		}

		m_nTotalWave = (int)cMonsterSlotInfo.Count;

		// First pass collects each distinct positive monster id across all waves, so the monster
		// table is queried once.
		List<int> listAllWaveMonsterId = new List<int>(); // 몬스터 ID의 중복을 막기 위해
		List<int> listWaveMonsterId = null;

		for (nCurrWave = 0; nCurrWave < m_nTotalWave; ++nCurrWave)
		{
			if (cMonsterSlotInfo.ContainsKey(nCurrWave + 1))
			{
				listWaveMonsterId = cMonsterSlotInfo[nCurrWave + 1];

				for (i = 0; i < listWaveMonsterId.Count; ++i)
				{
					if (listWaveMonsterId[i] <= 0)
					{
						continue;
					}
					else if (!listAllWaveMonsterId.Contains(listWaveMonsterId[i]))
					{
						listAllWaveMonsterId.Add(listWaveMonsterId[i]);
					}
				}
			}
		}


		// A null result aborts enemy setup, leaving m_cActorEnemyList empty.
		Dictionary<int, MonsterInfo> cAllWaveMonsterHashTable
			= MonsterManager.getInstance().getItems<int, MonsterInfo>(listAllWaveMonsterId, 0);

		if (cAllWaveMonsterHashTable == null)
		{
			Debug.Log("[BattleStory] Can't found monster data.\n");
			return;
		}
		listAllWaveMonsterId = null;

		// Second pass builds one actor list per wave key, in wave order.
		for (nCurrWave = 0; nCurrWave < m_nTotalWave; ++nCurrWave)
		{
			cMonsterList = new List<ObjectActor>();

			if (cMonsterSlotInfo.ContainsKey(nCurrWave + 1))
			{
				listWaveMonsterId = cMonsterSlotInfo[nCurrWave + 1];

				for (i = 0; i < listWaveMonsterId.Count; i++)
				{
					bool isBoss = false;
					int nMonsterId = listWaveMonsterId[i];

					if (nMonsterId <= 0)
						continue;

					if (!cAllWaveMonsterHashTable.ContainsKey(nMonsterId))
						continue;

					MonsterInfo cMonsterInfo = new MonsterInfo();
					// Each actor gets its own clone of the table entry, so per-actor changes stay
					// off the shared table data.
					cMonsterInfo = cAllWaveMonsterHashTable[nMonsterId].Clone() as MonsterInfo;

					if (cMonsterInfo == null)
						continue;

					isBoss = cMonsterInfo.m_bIsBoss;

					float height = 0.0f;

					// Normal monsters get a melee or ranged component chosen by attack type.
					if (isBoss == false)
					{
						cMonster = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
							m_gObjEnemies, cMonsterInfo.getResPath(0), "EnemySkinMesh", false);

						if (cMonster == null)
						{
							Debug.LogError(cMonsterInfo.m_strName + " 오브젝트가 없습니다. 경로 : " + cMonsterInfo.getResPath(0));
						}

						switch (cMonsterInfo.m_eAttackType)
						{
							case COMMONTYPE.eATTACK.MELEED:
								cActor = cMonster.AddComponent<ObjectMeleeActor>();
								break;
							case COMMONTYPE.eATTACK.RANGED:
								cActor = cMonster.AddComponent<ObjectRangedActor>();
								break;
						}
					}
					else
					{
						cMonster = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
							m_gObjEnemies, cMonsterInfo.getResPath(0), "EnemySkinMesh", false);

						if (cMonster == null)
						{
							Debug.LogError(cMonsterInfo.m_strName + " 오브젝트가 없습니다. 경로 : " + cMonsterInfo.getResPath(0));
						}

						//Boss Dialog Object
						if (SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS == null)
						{
							SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS = Instantiate(cMonster) as GameObject;
							SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS.SetActive(false);
							SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS.name = nMonsterId.ToString();							
						}

						// Boss actors come from class categorization, which also reports the
						// vertical offset used for placement below.
						cActor = ActorClassCategorization.Categorization(cMonsterInfo, cMonster, ref height);
						cActor.m_eActorType = eOBJECTACTOR_TYPE.eCHAPTER_BOSS;
						cActor.m_bUseGlobalCoolTime = false;

						m_bIsBossStage = true;

						if (cActor == null)
						{
							Debug.LogError("[BattleStory] boss setting is fail");
							return;
						}
					}
					if (cActor != null)
					{
						if (cMonster != null)
						{
							// X = 5.25 - 0.75 * (NUM_OF_BATCH_MOB - formation - 1). A monster in
							// the last formation slot lands at 5.25, and each earlier slot is 0.75
							// further left. Waves after the first add 10. Z steps by 0.5 per list
							// slot starting at 1.0.
							cMonster.transform.position = new Vector3(5.25f - 0.75f * (MobBatchInfo.NUM_OF_BATCH_MOB - cMonsterInfo.m_nFormation - 1)
								+ ((nCurrWave == 0) ? (0) : (10.0f)), height + this.gameObject.transform.localPosition.y, (0.5f * i) + 1.0f);

							cActor.m_bIsAlly = false;
							cActor.m_cCharInfo = cMonsterInfo;

							// GILGAMESH is always formation 1. Other monsters count down from
							// NUM_OF_BATCH_MOB by list slot.
							if (cActor.m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.GILGAMESH)
							{
								cActor.m_nFormation = 1;
							}
							else
							{
								cActor.m_nFormation = MobBatchInfo.NUM_OF_BATCH_MOB - i;
							}

							if (cActor.m_eHeroType != eACTOR_INGAME_TYPE.HERO)
							{
								if (cMonsterInfo.IsAvatarMonster)
								{
									ChangeItemLook.changeMonsterWeapon(ref cMonster, cMonsterInfo.m_eClassType);
								}
							}

							cActor.setCharacterAbility(ref cActor.m_cCharInfo);

							SkillInfo cSkillInfo;
							// Every monster gets skill 999993 in slot 0. The boss is later forced
							// to cast this same skill in the final story step.
							cSkillInfo = SkillManager.getInstance().getItem<SkillInfo>(0, 999993);

							if (cSkillInfo != null)
							{
								cActor.BattleStoryAddSkill(ref cSkillInfo, 0);
								sAudioManager.getInstance().LoadSkillSoundWithKey(cSkillInfo.m_strSkillSoundKey);
							}
							
							cActor.refreshTotalAbillity(true);

							// HP totals count only the active wave (wave 0 at setup).
							if (nCurrWave == m_nCurEnemyWaveStats)
							{
								m_fCurrFoeHP += cActor.fullHealthPoint;
								m_fTotalFoeHP += cActor.fullHealthPoint;
							}

							cMonster.SetActive(true);
							bool bIsInit = cActor.init();

							createHealthPointBar(ref cActor, i, isBoss);

							cMonster.gameObject.layer = LayerMask.NameToLayer("MONSTER_ATK");
						}
					}


					// The actor is added even when its model failed to load.
					cMonsterList.Add(cActor);
				}

				m_cActorEnemyList.Add(cMonsterList);
			}
			cActor = null;
		}
	}

	/// <summary>
	/// Finds the projectile node and wave-change tween, loads the low-HP warning once, and attaches
	/// the UI manager prefabs.
	/// </summary>
	private void InitUI()
	{
		m_gObjProjectileNode = GameObject.Find("ProjectileNode");

		if (InGameLoader.m_cInGameMain == null)
		{
			Debug.LogError("[BattleStory] m_cInGameMain is null");
			return;
		}

		// Registers damage fonts before any damage can be shown.
		DamageFontManager().AddDamageFont();

		GameObject goWaveChangeTP = GameObject.Find("WaveChange_TP");

		if (goWaveChangeTP != null)
		{
			TweenPosition twPos = goWaveChangeTP.GetComponent<TweenPosition>();
			if (twPos != null)
			{
				InGameLoader.m_cInGameMain.m_cWaveTweenPosition.AddTweenPos(twPos);
			}
		}

		// The warning object is loaded only if none exists yet, so repeated setup does not
		// duplicate it.
		if (m_gObjWarning == null)
		{
			m_gObjWarning = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
				m_gObjWarningDummy, "Progress_Warning", "Graphic", true);
		}

		GameObject goUIManager = GameObject.Find("InGameUIManager");

		m_cUImanager = goUIManager.GetComponent<InGameUIManager>();

		if (m_cUImanager != null)
		{
			m_cUImanager.LoadAttachPrefab();
		}

		// The bottom UI tween is added to the same wave tween group, so both move together in
		// setWave and on zoom-out.
		m_cWaveTweenPosition.AddTweenPos(m_cBottomUITween);

	}


	/// <summary>
	/// Registers the intro's elemental skill as the hero manager's skill combo and preloads its
	/// sound; OnDestroy resets the combo to null.
	/// </summary>
	protected override void InitializeSkill(params object[] _arglist)
	{
		SkillInfo cSkilInfo = SkillManager.getInstance().getItem<SkillInfo>(0, m_BaseIntroTable.ELEMENTAL_SKILL);

		BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().SetSkillCombo(cSkilInfo);
		sAudioManager.getInstance().LoadSkillSoundWithKey(cSkilInfo.m_strSkillSoundKey);
	}

	/// <summary>
	/// Waits until the scene manager reports done, then starts the pause UI, restores the global
	/// time scale and sets m_bInGameStart, which lets Update run.
	/// </summary>
	protected IEnumerator LoadingUIClose()
	{
		while (!SingletonTemplate<SceneManager>.Instance.IsDone)
		{
			yield return null;
		}

		if (m_cPauseUI != null)
		{
			m_cPauseUI.BattleStart();
		}

		Time.timeScale = GlobalVariables.g_fTimeScale;
		m_bInGameStart = true;
	}

	/// <summary>
	/// Zero-based index of the active enemy wave; code in this class adds 1 to get the wave number.
	/// </summary>
	public int GetCurWave()
	{
		return m_nCurEnemyWaveStats;
	}

	public override void SetInGameStart()
	{
		m_fPlayElaspedTime = 0.0f;
		m_bInGameStart = true;
	}

	/// <summary>
	/// Prepares a wave. The first call shows wave 0's actors with the zoomed-in camera. Later calls
	/// move to the next enemy wave and hide the previous one.
	/// </summary>
	protected override void setWave(bool _bIsFirstWave = false)
	{
		// Marks a wave change in progress, so Update routes to updateWave until the flag clears.
		GlobalVariables.g_bIsMovingWave = true;

		if (m_cUpdateCamera != null)
		{
			m_cUpdateCamera.isPlayMoving = false;
		}
		m_bFoeAllDie = false;

		if (InGameLoader.gObjBackground != null)
		{
			if (InGameLoader.gObjBackground.animation != null)
			{
				InGameLoader.gObjBackground.animation.Play();
			}
		}

		m_eCameraWalkStats = eCAMERAWALKSTATS.WAVE_ZOOM_IN;

		m_cUpdateCamera.setWaveInitCamera();

		// Only the first call activates wave 0 allies and enemies; later waves are already active
		// from SetEnemies.
		if (_bIsFirstWave == true)
		{
			m_cUpdateCamera.setPosition(UpdateCamera.POS_IN_GAME_WAVE_ZOOM_IN_CAMERA);
			SetInGameState(eINGAMESTATS.WAVE_CAMERA_WALK_FOR_FIRST);


			for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; i++)
			{
				if (m_cActorAllyList[m_nCurAllyWaveStats][i] != null)
				{
					m_cActorAllyList[m_nCurAllyWaveStats][i].gameObject.SetActive(true);
				}
			}

			for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; i++)
			{
				if (m_cActorEnemyList[m_nCurEnemyWaveStats][i] != null)
				{
					m_cActorEnemyList[m_nCurEnemyWaveStats][i].gameObject.SetActive(true);
				}
			}
		}
		else
		{
			SetInGameState(eINGAMESTATS.WAVE_START_BRIGHT_START);

			//Destroy elapsed time prefab
			InGameLoader.DestroyWaveTiming();

			// Advances the enemy wave before hiding the previous one, so index - 1 is the wave
			// just finished.
			m_nCurEnemyWaveStats++;
			m_gObjWarning.SetActive(false);

			//이전 맵 몬스터들은 전부 꺼 준다.
			for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats - 1].Count; i++)
			{
				if (m_cActorEnemyList[m_nCurEnemyWaveStats - 1][i] != null)
				{
					m_cActorEnemyList[m_nCurEnemyWaveStats - 1][i].gameObject.SetActive(false);
				}
			}
			
			// Foe HP sums are zeroed here. Update recomputes current foe HP from the live actors
			// each frame.
			m_fTotalFoeHP = 0;
			m_fCurrFoeHP = 0;
			m_fCurrFriendsHP = 0;

			if (m_cWaveTweenPosition != null)
			{
				m_cWaveTweenPosition.TweenPlay(false);
			}

			if (m_cBattleGauge != null)
			{
				m_cBattleGauge.Init();
			}
		}
	}

	/// <summary>
	/// Per-frame driver. State-specific cases return early; otherwise it checks for a cleared wave,
	/// advances wave movement, or runs combat with the ally HP floor.
	/// </summary>
	void Update()
	{
		if (m_bInGameStart == false)
		{
			return;
		}

		if (GlobalVariables.g_bIsPause)
			return;

		// While a wave viewer exists, all battle updates are paused.
		if (m_cWaveViewer != null)
		{
			return;
		}

		UpdateActorCollision();

		switch (GlobalVariables.g_eInGameState)
		{
			// Time.deltaTime is scaled, so with timeScale at 0.5 the 1.0 threshold takes about two
			// real seconds before normal speed returns.
			case eINGAMESTATS.RESULT_SLOW_PLAY:
				m_fElaspedTime += Time.deltaTime;

				if (m_fElaspedTime >= 1.0f)
				{
					Time.timeScale = 1.0f;

					m_fElaspedTime = 0.0f;
				}
				return;

			// Sends each living ally toward its win-pose spot, zooms the camera out 0.4 below
			// default, and moves to WIN_POSE_PLAY in the same frame.
			case eINGAMESTATS.WIN_POSE_SET_POSITION:
				{
					m_fElaspedTime = 0.0f;

					for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
					{
						ObjectActor cActor =
							m_cActorAllyList[m_nCurAllyWaveStats][i];

						if (cActor != null)
						{
							if (cActor.getStats != eOBJECTACTORSTATS.DEAD)
							{
								// Target X = -1 + 0.75 * (3 - formation): formation 3 goes to
								// -1.0, and formation 0 goes to 1.25.
								cActor.startSortMove(0.5f, -1.0f + 0.75f * (4 - cActor.m_nFormation - 1));
							}
						}
					}

					Vector3 nZoomOutPos = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;
					nZoomOutPos.y -= 0.4f;
					m_cUpdateCamera.setZoom(0.5f, 1.8f, nZoomOutPos);

					SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);
				}
				return;

			// Each living ally plays Win once its move ends. The state moves on only when every
			// ally is in place, the zoom has stopped and at least one second has passed.
			case eINGAMESTATS.WIN_POSE_PLAY:
				{
					bool bIsSortComple = true;

					for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
					{
						ObjectActor cActor =
							m_cActorAllyList[m_nCurAllyWaveStats][i];

						if (cActor != null)
						{
							if (cActor.getStats != eOBJECTACTORSTATS.DEAD)
							{
								cActor.updateSortMove();

								if (cActor.isSortComplete == false)
								{
									bIsSortComple = false;
								}
								else
								{
									cActor.playAnimation(eANIMATIONCLIP.Win);
								}
							}
						}
					}

					m_fElaspedTime += Time.deltaTime;
					if (bIsSortComple == true)
					{
						if (m_cUpdateCamera.isPlayZoom == false && m_fElaspedTime >= 1.0f)
						{
							SetInGameState(eINGAMESTATS.RESULT);
						}
					}
				}
				return;

			// Waits one second and for any revival direction to end before calling setWave(false)
			// for the next enemy wave.
			case eINGAMESTATS.WAVE_READY:
				m_fElaspedTime += Time.deltaTime;

				if (m_fElaspedTime >= 1.0f && GlobalVariables.g_bRevivalDirection == false)
				{
					setWave(false);
					m_fElaspedTime = 0.0f;
				}
				return;

			// Waits until no active living ally is still congregating, then uses the same zoom-out
			// and win pose as above.
			case eINGAMESTATS.WIN_POSE_SET_CONGREGATE:
				{
					bool bIsCongregateComple = true;

					for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
					{
						ObjectActor cActor =
							m_cActorAllyList[m_nCurAllyWaveStats][i];

						if (cActor != null)
						{
							if (cActor.getStats != eOBJECTACTORSTATS.DEAD)
							{
								if (cActor.gameObject.activeSelf)
								{
									if (cActor.m_bStartCongregate)
									{
										cActor.updateSortMove();

										bIsCongregateComple = false;
									}
								}
							}
						}
					}

					if (bIsCongregateComple)
					{
						Vector3 nZoomOutPos = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;
						nZoomOutPos.y -= 0.4f;
						m_cUpdateCamera.setZoom(0.5f, 1.8f, nZoomOutPos);

						SetInGameState(eINGAMESTATS.WIN_POSE_PLAY);
					}
				}
				return;

			// Finishes the battle once and sets NONE, so this case does not repeat.
			case eINGAMESTATS.RESULT:
				Finish(m_bIsWin);


				SetInGameState(eINGAMESTATS.NONE);
				return;


			// On each wave's zoom-out, starts that wave's story while dialog chunks remain. Once
			// the queue is empty, only the tween plays.
			case eINGAMESTATS.WAVE_CAMERA_ZOOM_OUT:
				{
					if (m_cWaveTweenPosition != null)
					{
						m_cWaveTweenPosition.TweenPlay(true);
					}

					/////////////////////////////////// 중간 스테이지 시작 컷
					if (m_DialogList.Count > 0) //대사가 남아있다면 계속
					{
						InGameLoader.m_cInGameStarter.BlockClose();

						// Wave 1 maps to Wawe_1_1, wave 2 to Wawe_2_1, and any later wave to
						// Wawe_3_1.
						int nCurrentWave = m_nCurEnemyWaveStats + 1;

						if (nCurrentWave == 1)
						{
							m_eStoryStep = eStoryStep.Wawe_1_1_Dialog;
						}
						else if (nCurrentWave == 2)
						{
							m_eStoryStep = eStoryStep.Wawe_2_1_Dialog;
						}
						else
						{
							m_eStoryStep = eStoryStep.Wawe_3_1_Dialog;
						}

						// In wave 3 the boss appearance plays first. State EVENT holds Update
						// here, and the dialog starts 7 seconds later.
						if (nCurrentWave == 3)
						{
							//보스웨이브시 보스의 전용 다이얼로그로 스토리 시작
							for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
							{
								ObjectActor actor = m_cActorEnemyList[m_nCurEnemyWaveStats][i];

								if (actor == null)
									continue;

								if (actor.m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS)
								{
									// Setting the global state directly keeps this case from
									// running again on the next frame.
									GlobalVariables.g_eInGameState = eINGAMESTATS.EVENT;
									m_cActorBoss = actor;
									actor.GetComponent<ActorGilgaMesh_Direction>().StartAppearDirection();
									StartCoroutine(NextStory(7.0f, eINGAMESTATS.RIGHT_BEFORE_WAVE_LABEL));

									return;
								}
							}
						}

						// Other waves switch state right away, so the zoom-out case runs once, and
						// dialog starts after one second.
						GlobalVariables.g_eInGameState = eINGAMESTATS.RIGHT_BEFORE_WAVE_LABEL;
						StartCoroutine(NextStory(1.0f, eINGAMESTATS.RIGHT_BEFORE_WAVE_LABEL));
					}
				}
				return;

			// During guided events and scripted events, Update does no combat work.
			case eINGAMESTATS.MEET_EVENT:
			case eINGAMESTATS.EVENT:
				return;
		}

		if (m_bIsGameOver == true)
		{
			return;
		}

		// Combat needs the active enemy wave list to exist.
		if (m_cActorEnemyList == null || m_cActorEnemyList[m_nCurEnemyWaveStats] == null)
			return;

		// A wave counts as cleared only when every non-null enemy is dead and none still active is
		// playing its death animation; then WAVE_READY starts the one-second delay before the next
		// wave.
		if (m_bIsIdle == true && m_fCurrFoeHP <= 0)
		{
			if (GlobalVariables.g_bSpecialDirectionTiming == true)
			{
				return;
			}

			for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
			{
				if (m_cActorEnemyList[m_nCurEnemyWaveStats][i] == null)
				{
					continue;
				}
				else if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].getStats != eOBJECTACTORSTATS.DEAD)
				{
					return;
				}
				else if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].gameObject.activeSelf)
				{
					if (m_cActorEnemyList[m_nCurEnemyWaveStats][i].m_bIsDeadPlayAni == true)
					{
						return;
					}
				}
			}
			m_bIsIdle = false;

			m_listDropItemGameObject.Clear();


			SetInGameState(eINGAMESTATS.WAVE_READY);
		}
		else if (GlobalVariables.g_bIsMovingWave == true)
		{
			updateWave();
		}
		else
		{
			if (m_cActorAllyList == null || m_cActorEnemyList == null)
			{
				return;
			}

			// 마지막 우리군 생존
			int tempFriendIndex = 0;
			bool isbEnableCameraWalk = true;
			ObjectActor pTempAlly = null;
			bool isbAttackAble = true;

			m_fCurrFriendsHP = 0;
			// Recomputes current ally HP from live actors each frame and counts survivors for the
			// last-ally warning.
			for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
			{
				ObjectActor cActor =
					m_cActorAllyList[m_nCurAllyWaveStats][i];

				if (cActor != null)
				{
					if (cActor.getStats != eOBJECTACTORSTATS.DEAD)
					{
						// Ally health never stays below 30% of full here: with full HP 1000, a
						// hero at 250 is set back to 300. Only scripted code sets lower values.
						if (cActor.healthPoint <= cActor.fullHealthPoint * 0.3f)
						{
							cActor.healthPoint = cActor.fullHealthPoint * 0.3f;
						}

						// Allies are frozen during the opening dialog and the boss skill, cutscene
						// and final steps, while enemies keep updating.
						if (m_eStoryStep != eStoryStep.Wawe_1_1_Dialog &&
							m_eStoryStep != eStoryStep.Wawe_3_4_Skill &&
							m_eStoryStep != eStoryStep.Wawe_3_5_Dialog && 
							m_eStoryStep != eStoryStep.Wawe_3_6_Dialog) //시나리오 상황 아니면
						{
							cActor.updateObject();
						}
						m_fCurrFriendsHP += cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);
						m_cHeroIconList.SetHeroHP(cActor.m_nUIIconIndex, (int)cActor.healthPoint, (int)cActor.fullHealthPoint);

						pTempAlly = cActor;

						// Any living ally whose clip is within Attack_001..CastLoop blocks the
						// idle switch below, so a wave ends only after attacks finish.
						if (isbAttackAble &&
							(cActor.CurrAnimeClip >= eANIMATIONCLIP.Attack_001 && cActor.CurrAnimeClip <= eANIMATIONCLIP.CastLoop))
						{
							isbAttackAble = false;
						}

						tempFriendIndex++;
					}
				}
			}

			// With one living ally left, the warning shows below 50% HP and hides otherwise.
			if (tempFriendIndex == 1)
			{
				if (pTempAlly != null)
				{
					if (pTempAlly.CurrentHPProb < 0.5f)
					{
						UpdateWarning();
					}
					else
					{
						m_gObjWarning.SetActive(false);
					}
				}
			}

			if (m_cActorEnemyList == null || m_cActorEnemyList[m_nCurEnemyWaveStats] == null)
			{
				return;
			}

			m_fCurrFoeHP = 0.0f;
			for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
			{
				ObjectActor cActor = m_cActorEnemyList[m_nCurEnemyWaveStats][i];

				if (cActor != null)
				{
					if (cActor.getStats != eOBJECTACTORSTATS.DEAD)
					{
						m_fCurrFoeHP += cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);

						cActor.updateObject();
					}
				}
			}

			// Foes at zero HP with no ally attacking set m_bIsIdle. On a later frame the
			// cleared-wave check above then moves to WAVE_READY.
			if (m_fCurrFoeHP <= 0 && isbAttackAble
				&& GlobalVariables.g_bSpecialDirectionTiming == false)
			{
				m_fCurrFoeHP = 0;

				// In the last story step, allies keep their current animation rather than
				// returning to idle.
				if (m_eStoryStep != eStoryStep.Wawe_3_6_Dialog)
				{
					for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
					{
						ObjectActor cActor =
							m_cActorAllyList[m_nCurAllyWaveStats][i];

						if (cActor != null)
						{
							if (cActor.getStats != eOBJECTACTORSTATS.DEAD)
							{
								cActor.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
							}
						}
					}
				}

				m_bIsIdle = true;
			}

			// 전진 시간.
			if (isbEnableCameraWalk == true)
			{
				startBattleCameraWalk(eCAMERAWALKSTATS.WALK_FRONT);
			}
			else
			{
				startBattleCameraWalk(eCAMERAWALKSTATS.WALK_BACK);
			}

			// Camera following is limited to story phases where m_bCameraMovable is true.
			if (m_bCameraMovable == true)
			{
				CameraUpdate();
			}
		}
	}

	/// <summary>
	/// In PLAY state, eases the camera's X toward the midpoint between the leftmost living ally and
	/// the rightmost living enemy. With no living enemy it does not move.
	/// </summary>
	void CameraUpdate()
	{
		if (GlobalVariables.g_eInGameState != eINGAMESTATS.PLAY)
		{
			return;
		}

		Vector3 vPos = this.m_cUpdateCamera.transform.localPosition;

		float fMin = 10000.0f;
		float fMax = -10000.0f;

		for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
		{
			ObjectActor cActor =
				m_cActorAllyList[m_nCurAllyWaveStats][i];

			if (cActor != null)
			{
				if (cActor.getStats != eOBJECTACTORSTATS.DEAD)
				{
					if (fMin >= cActor.transform.localPosition.x)
						fMin = cActor.transform.localPosition.x;
				}
			}
		}

		bool isvalid = false;
		foreach (ObjectActor actor in m_cActorEnemyList[m_nCurEnemyWaveStats])
		{
			if (actor == null)
			{
				continue;
			}
			else if (actor != null)
			{
				if (actor.getStats != eOBJECTACTORSTATS.DEAD)
				{
					if (fMax <= actor.transform.localPosition.x)
					{
						fMax = actor.transform.localPosition.x;
						isvalid = true;
					}
				}
			}
		}

		if (isvalid == false)
		{
			return;
		}

		// Example: leftmost ally at -3 and rightmost enemy at 5 gives a target X of 1. At 60 fps
		// the lerp factor is about 5/60 ≈ 0.083 of the gap per frame.
		vPos.x = ((fMax + fMin) / 2.0f);

		m_cUpdateCamera.transform.localPosition = Vector3.Lerp(m_cUpdateCamera.transform.localPosition, vPos, Time.deltaTime * 5.0f);
	}

	/// <summary>
	/// Empty override; waves here advance through WAVE_READY in Update and setWave.
	/// </summary>
	public override void ReadyForNextWave()
	{

	}

	/// <summary>
	/// Sets m_bCollisionBlock on all allies and on every actor in the active enemy wave, so guided
	/// events can hold one or both sides still.
	/// </summary>
	private void SetAllyEnemyMotionBlock(bool _allyEnable, bool _enemyEnable)
	{
		for(int i = 0; i < m_AllyActors.Count; ++i)
		{
			m_AllyActors[i].m_bCollisionBlock = _allyEnable;
		}

		for (int i = 0; i < m_cActorEnemyList[m_nCurEnemyWaveStats].Count; ++i)
		{
			ObjectActor actor
				= m_cActorEnemyList[m_nCurEnemyWaveStats][i];

			actor.m_bCollisionBlock = _enemyEnable;
		}
	}

	/// <summary>
	/// Dialog and guided-skill completion callback. Each branch matches the current step, changes
	/// state and camera as needed, sets the next step, and usually schedules the next NextStory.
	/// </summary>
	private void EndDialog(params System.Object[] args)
	{
		// Clearing the wave-move flag lets Update return to combat after the dialog.
		GlobalVariables.g_bIsMovingWave = false;
		m_cDialog.gameObject.SetActive(false);

		// After the opening wave-1 dialog: resume play, queue the second wave-1 chunk after one
		// second, zoom to default and let the camera follow.
		if (m_eStoryStep == eStoryStep.Wawe_1_1_Dialog)
		{
			m_eStoryStep = eStoryStep.Wawe_1_2_Dialog;

			SetInGameState(eINGAMESTATS.PLAY);
			StartCoroutine(NextStory(1.0f, eINGAMESTATS.RIGHT_BEFORE_WAVE_LABEL));

			Vector3 nZoomOutPos = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;
			m_cUpdateCamera.setZoom(0.5f, 2.8f, nZoomOutPos);

			m_bCameraMovable = true;
			m_cUpdateCamera.isPlayMoving = false;
		}
		else if (m_eStoryStep == eStoryStep.Wawe_1_2_Dialog)
		{
			// Holds both sides still and shows the first guided skill (icon 0) at once.
			SetAllyEnemyMotionBlock(true, true);

			StartCoroutine(NextStory(0.0f, eINGAMESTATS.MEET_EVENT));

			m_eStoryStep = eStoryStep.Wawe_1_3_Skill;
		}
		else if (m_eStoryStep == eStoryStep.Wawe_1_3_Skill)
		{
			// The guided skill was used, so movement is released and play resumes.
			SetAllyEnemyMotionBlock(false, false);
			SetInGameState(eINGAMESTATS.PLAY);
		}
		///////////////////////////2웨이브 시작
		else if (m_eStoryStep == eStoryStep.Wawe_2_1_Dialog)
		{
			// Same pattern as wave 1, except the second chunk waits seven seconds and the camera
			// does not start following.
			SetInGameState(eINGAMESTATS.PLAY);
			StartCoroutine(NextStory(7.0f, eINGAMESTATS.RIGHT_BEFORE_WAVE_LABEL));
			m_eStoryStep = eStoryStep.Wawe_2_2_Dialog;
			Vector3 nZoomOutPos = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;
			m_cUpdateCamera.setZoom(0.5f, 2.8f, nZoomOutPos);
			m_cUpdateCamera.isPlayMoving = false;

		}
		else if (m_eStoryStep == eStoryStep.Wawe_2_2_Dialog)
		{
			// Holds both sides and shows the second guided skill (icon 3).
			SetAllyEnemyMotionBlock(true, true);

			SetInGameState(eINGAMESTATS.MEET_EVENT);
			StartCoroutine(NextStory(0.0f, eINGAMESTATS.MEET_EVENT));
			m_eStoryStep = eStoryStep.Wawe_2_3_Skill;
		}
		else if (m_eStoryStep == eStoryStep.Wawe_2_3_Skill)
		{
			SetAllyEnemyMotionBlock(false, false);
			SetInGameState(eINGAMESTATS.PLAY);
		}
		/////////////////////////////////// 보스 시작
		else if (m_eStoryStep == eStoryStep.Wawe_3_1_Dialog)
		{
			//보스는 대사가 끝난 직후 스킬을 사용한다.
			for (int i = 0; i < 4; i++)
			{
				// Gives each of the four allies a very large global cool time before the boss
				// section.
				m_AllyActors[i].SetGlobalCoolTime(9999999.0f);
			}

			SetInGameState(eINGAMESTATS.PLAY);
			StartCoroutine(NextStory(7.0f, eINGAMESTATS.RIGHT_BEFORE_WAVE_LABEL));
			m_eStoryStep = eStoryStep.Wawe_3_2_Dialog;

			// Zooms toward the boss camera position and stops the camera from following the fight.
			Vector3 nZoomOutPos = UpdateCamera.POS_IN_GAME_BOSS_ZOOM_IN_CAMERA;
			m_cUpdateCamera.setZoom(0.5f, 3.2f, nZoomOutPos);
			m_cUpdateCamera.isPlayMoving = false;
			m_bCameraMovable = false;

		}
		else if (m_eStoryStep == eStoryStep.Wawe_3_2_Dialog)
		{
			// The third guided event is the team skill. The team-skill direction gets the hero
			// inventory map, applies the team skill and is forced on.
			SetAllyEnemyMotionBlock(true, true);
			SetInGameState(eINGAMESTATS.MEET_EVENT);
			StartCoroutine(NextStory(0.0f, eINGAMESTATS.MEET_EVENT));
			m_eStoryStep = eStoryStep.Wawe_3_4_Skill;

			m_cTeamSkillDirection.GetInvenDic = m_InvenheroInfos;
			m_cTeamSkillDirection.ApplyTeamSkill();
			m_cTeamSkillDirection.ForceOn();
		}
		else if (m_eStoryStep == eStoryStep.Wawe_3_4_Skill)
		{
			// After the team skill, the boss's attack speed is set to 0.9999. Eight seconds later,
			// NextStory plays the next chunk in EVENT state.
			m_cActorBoss.InGameAblillity.setStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED, 0.9999f);
			SetInGameState(eINGAMESTATS.PLAY);
			StartCoroutine(NextStory(8.0f, eINGAMESTATS.EVENT));

			m_eStoryStep = eStoryStep.Wawe_3_5_Dialog;
		}
		else if (m_eStoryStep == eStoryStep.Wawe_3_5_Dialog)
		{
			//컷씬 재생
			const float BOSS_FOV = 3.6f;

			// Boss cutscene: fixes the camera at the default position with a field of view scaled
			// for aspect ratio.
			Vector3 nWallRunCameraPos = UpdateCamera.POS_IN_GAME_DEFAULT_CAMERA;
	
			float fRatio = 16.0f / 9.0f;
			float fCurRatio = Camera.main.aspect;

			// FOV = 3.6 * (16/9) / aspect. At 16:9 it stays 3.6. At 4:3 it is 3.6 * 1.778 / 1.333
			// = 4.8, which keeps the framing on narrower screens.
			float fFOV = BOSS_FOV * (fRatio / fCurRatio);
			
			m_cUpdateCamera.setFieldOfView(fFOV);
			m_cUpdateCamera.setPosition(nWallRunCameraPos);
			m_cUpdateCamera.isPlayMoving = false;

			string strject = "War-Horse/Action/Avatar/c_Cut_Knight_A";

			// Instantiates the knight cut-scene object from the graphic asset bundle.
			GameObject goCutKnightA
				= Instantiate(Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, strject)) as GameObject;

			// Sorting order 300 draws the cut-scene object over the battle.
			Util.setSortingOrder(goCutKnightA, 300);

			// The flash sound plays at once and again one second later through
			// SoundPlayDarksmokeFlash.
			Invoke("SoundPlayDarksmokeFlash", 1.0f);
			
			AudioSource cAudio = sAudioManager.getInstance().EffectSoundPlay("Darksmoke_Flash", true);

			// Counts down from 3 because m_AllyActors[0] is the formation-3 hero, so portrait
			// slots 3, 2, 1, 0 match ally indices 0, 1, 2, 3.
			int nCurrSurvivalHero = 3;

			for (int i = 0; i < (int)eACTOR_CORD_DISTINCTION.MAX; ++i)
			{
				// Lines the allies up from X -5.5 in 1.4 steps and disables their skill buttons.
				m_AllyActors[i].Position =
					new Vector3(-5.5f + (1.4f * i), -0.45f, InGameMainBase.POS_Z[i]);

				m_cSkillIconList[i].ButtonDisableAll();

				// Only the first ally, the formation-3 hero, survives, at 30% of total health.
				if (i == 0)
				{
					m_AllyActors[i].InGameAblillity.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, m_AllyActors[i].InGameAblillity.m_fTotalHealthPoint * 0.3f);
				}
				else
				{
					// The other allies lose their body effects and HP plane, play Intro_Down and
					// drop to zero health.
					Transform cTransform = m_AllyActors[i].effectBody.transform;

					for (int j = 0; j < cTransform.childCount; ++j)
					{
						cTransform.GetChild(j).gameObject.SetActive(false);
					}

					m_AllyActors[i].m_cHPPlane.gameObject.SetActive(false);

					bool isDownPlayed = 
						Util.playAnimation(m_AllyActors[i].gameObject, eANIMATIONCLIP.Intro_Down, 0.0f);

					m_AllyActors[i].InGameAblillity.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, 0.0f);
				}

				m_cHeroIconList.SetHeroHP
					(nCurrSurvivalHero--, m_AllyActors[i].InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT),
					m_AllyActors[i].InGameAblillity.m_fTotalHealthPoint);
				m_AllyActors[i].updateHPBar();
			}

			// The last dialog chunk starts after five seconds.
			StartCoroutine(NextStory(5.0f, eINGAMESTATS.RIGHT_BEFORE_WAVE_LABEL));
			m_eStoryStep = eStoryStep.Wawe_3_6_Dialog;
		}
		else if (m_eStoryStep == eStoryStep.Wawe_3_6_Dialog)
		{
			// Only allies are held still, so the boss can act.
			SetAllyEnemyMotionBlock(true, false);

			SetInGameState(eINGAMESTATS.PLAY);

			// The boss casts skill 999993. One second later NextStory finds the queue empty and
			// runs the ending.
			m_cActorBoss.OnSkillUIDFromAI(999993, 1);
			StartCoroutine(NextStory(1.0f, eINGAMESTATS.RIGHT_BEFORE_WAVE_LABEL));
		}
	}

	/// <summary>
	/// After the delay, sets the global state, then either shows a guided skill pointer
	/// (MEET_EVENT) or plays the next dialog chunk. When no chunks are left, it runs the ending and
	/// leaves for the lobby.
	/// </summary>
	IEnumerator NextStory(float _fDelay, eINGAMESTATS _eStats = eINGAMESTATS.RIGHT_BEFORE_WAVE_LABEL)
	{
		yield return new WaitForSeconds(_fDelay);

		GlobalVariables.g_eInGameState = _eStats;

		if (_eStats == eINGAMESTATS.MEET_EVENT)
		{
			// Reads the next guided event and advances the counter, so the events run in array
			// order: icon 0, icon 3, team skill.
			int nSkillType = m_arrSkillEvent[m_nSkillEventCount++];

			if (nSkillType == TEAM_SKILL)
			{
				m_cPointer.SetEvent(m_cTeamSkillDirection.m_gObjTeamSkillBG);
				bTeamskillEvent = true;
			}
			else
			{
				// The pointed button's cooldown is reset so the player can press it right away.
				// The pointer targets the button's frame child.
				m_cSkillIconList[nSkillType].m_cSkillButtons[0].CoolTimeReset();

				Transform trButtonPos = m_cSkillIconList[nSkillType].m_cSkillButtons[0].transform.FindChild("NGUI_Battle_Icon_frame_1");

				GameObject btnGameObject = trButtonPos.gameObject;
				m_cPointer.SetEvent(btnGameObject);

			}
		}
		else
		{
			if (m_DialogList.Count > 0)
			{
				GlobalVariables.g_bIsMovingWave = true;
				m_cDialog.gameObject.SetActive(true);

				// Dequeues the next chunk with EndDialog as its completion callback.
				m_cDialog.TriggerDialog(m_DialogList.Dequeue(), EndDialog);
				// Lines move on by themselves after 10 seconds if the player does not tap.
				m_cDialog.EnableAutoSkip(true, 10.0f);
			}
			else
			{
				// The ending waits 2.8 seconds, and a skip during that wait cancels it.
				yield return new WaitForSeconds(2.8f);

				if (m_bBattleStorySkip == true)
					yield break;

				// Every ally plays Dead with its death sound, and its HP is set to zero in the
				// portrait and HP bar.
				for (int i = 0; i < m_AllyActors.Count; ++i)
				{
					m_AllyActors[i].playAnimation(eANIMATIONCLIP.Dead);
					sAudioManager.getInstance().BattleSoundPlay(m_AllyActors[i].m_cCharInfo.getSoundPath((int)CharacterBase.eSOUNDPATH.DEATH));
					m_AllyActors[i].InGameAblillity.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, 0.0f);
					m_cHeroIconList.SetHeroHP(i, m_AllyActors[i].InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT),
						m_AllyActors[i].InGameAblillity.m_fTotalHealthPoint);
					m_AllyActors[i].updateHPBar();
				}


				// The lobby transition starts before the intro tutorial trigger and the success
				// analytics event are sent.
				StartCoroutine(MoveToLbby());

				TutorialManager.Instance.ON_TUTORIAL = true;
				TutorialManager.Instance.TriggerTutorial(TutorialInfo.eIndex.INTRO, 1);
				SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent("Account", "GreenDragon_Suc", string.Empty, 1L, false);
			}
		}

		yield break;
	}

	void SoundPlayDarksmokeFlash()
	{
		sAudioManager.getInstance().EffectSoundPlay("Darksmoke_Flash", true);
	}

	/// <summary>
	/// Runs the base finish and records the result.
	/// </summary>
	private void Finish(bool _bIsWin)
	{
		InGameFinish();
		m_bIsWin = _bIsWin;
	}

	/// <summary>
	/// Death hook from the actors. An ally death removes its full HP from the ally total and
	/// empties its portrait bar. A foe death removes its HP from the foe total, and a chapter boss
	/// death sets the loader's boss-dead flag.
	/// </summary>
	public override void updateDead(ref ObjectActor _cActor, Vector3 _vPos, bool _bAlly)
	{
		if (_bAlly == true)
		{
			m_fTotalFriendsHP -= _cActor.fullHealthPoint;
			m_cHeroIconList.SetHeroHP(_cActor.m_nUIIconIndex, 0.0f, (int)_cActor.fullHealthPoint);
		}
		else
		{
			m_fTotalFoeHP -= _cActor.fullHealthPoint;

			if (_cActor.m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS)
			{
				InGameLoader.m_bIsBossDead = true;
			}
		}
	}

	/// <summary>
	/// Routes a skill press to the first non-employed ally whose inventory formation matches. The
	/// search stops once an ally accepts the skill.
	/// </summary>
	public override void OnSkill(int _nIndex, int _nFormation)
	{
		if (bTeamskillEvent)
		{
			return;
		}

		for (int i = 0; i < m_cActorAllyList[m_nCurAllyWaveStats].Count; ++i)
		{
			if (m_cActorAllyList[m_nCurAllyWaveStats][i].m_bIsEmployed == true)
				continue;

			if (m_cActorAllyList[m_nCurAllyWaveStats][i].m_cInvenHeroInfo.m_nFormation != _nFormation)
				continue;

			if (m_cActorAllyList[m_nCurAllyWaveStats][i].OnSkill(_nIndex) == true)
			{
				return;
			}
		}
	}

	/// <summary>
	/// Pointer finish callback. In wave 3 it zooms to the boss camera at the maximum in-game FOV
	/// over one second. In every wave it then advances the story through EndDialog.
	/// </summary>
	private void OnFinishUseSkill(params System.Object[] _arglist)
	{
		int nCurrentWave = m_nCurEnemyWaveStats + 1;

		if (nCurrentWave == 3)
		{
			Vector3 nZoomOutPos = UpdateCamera.POS_IN_GAME_BOSS_ZOOM_IN_CAMERA;
			float fFOV = Settings.INGAME_MAX_FOV;

			m_cUpdateCamera.setZoom(1.0f, fFOV, nZoomOutPos);
			m_cUpdateCamera.isPlayMoving = false;
		}

		EndDialog();

	}

	/// <summary>
	/// Skip button entry. It does nothing once the lobby transition has started.
	/// </summary>
	public void OnSkip()
	{
		if (m_bBattleStorySkip == true)
			return;

		ExitOk();
	}

	private void ExitCancel(params System.Object[] _args)
	{
	}

	/// <summary>
	/// Same guard as OnSkip. It leaves for the lobby, marks the intro tutorial done and logs a skip
	/// analytics event.
	/// </summary>
	private void ExitOk(params System.Object[] _args)
	{
		if (m_bBattleStorySkip == true)
			return;

		StartCoroutine(MoveToLbby());
		TutorialManager.Instance.ForceDoneTutorial(TutorialInfo.eIndex.INTRO);
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent("Account", "GreenDragon_Skip", string.Empty, 1L, false);
	}

	/// <summary>
	/// Resets the formation, stops any dialog, fades out picture and music, then loads the lobby
	/// once the fade tween's delay plus duration has passed.
	/// </summary>
	IEnumerator MoveToLbby()
	{
		UserInfo.getInstance().InitFormation();

		if (m_cDialog != null)
		{
			this.m_cDialog.OnStop();
		}

		// These flags stop further skip handling and freeze Update at once, before the fade
		// starts.
		m_bBattleStorySkip = true;
		m_bInGameStart = false;
		m_FadeInTween.PlayForward();

		sAudioManager.getInstance().BGMFadeOut();

		// Waits out the fade so the battle UI is hidden only after the screen is covered.
		yield return new WaitForSeconds(m_FadeInTween.duration + m_FadeInTween.delay);

		m_gObjInGameStarter.SetActive(false);
		this.m_gObjUIRoot.transform.localPosition = Vector3.zero;
		m_gObjBattleDepth.SetActive(false);
		m_gObjResultUI.SetActive(false);

		Camera[] tempCams = Camera.allCameras;
		
		// Loads the lobby scene with argument 4.
		SingletonTemplate<SceneManager>.Instance.LoadLevel("Lobby", 4);
		
	}

	/// <summary>
	/// Releases the intro table, unloads this scene's audio categories, clears the skill combo set
	/// in InitializeSkill, and drops references to actors, UI and camera objects before the base
	/// cleanup.
	/// </summary>
	public override void OnDestroy()
	{
		m_BaseIntroTable = null;
		ManagerBase<IntroTableManager>.getInstance().clearValues();
		
		sAudioManager.getInstance().Unload(eAudioCategory.SkillActive);
		sAudioManager.getInstance().Unload(eAudioCategory.SkillCast);
		sAudioManager.getInstance().Unload(eAudioCategory.SkillEffect);
		sAudioManager.getInstance().Unload(eAudioCategory.Battle);

		// Resets the combo set by InitializeSkill so later battles do not inherit the intro's
		// elemental skill.
		BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().SetSkillCombo(null);

		m_InvenheroInfos.Clear();
		m_InvenheroInfos = null;

		m_AllyActors.Clear();
		m_AllyActors = null;

		m_DialogList.Clear();
		m_DialogList = null;

		Util.Del<BattleStoryPointer>(ref m_cPointer);
		Util.Del<GameObject>(ref m_gObjUIRoot);
		Util.Del<GameObject>(ref m_gObjInGameStarter);
		Util.Del<UITweener>(ref m_FadeInTween);
		Util.Del<GameObject>(ref m_gObjBattleDepth);
		Util.Del<GameObject>(ref m_gObjInGameResult);

		Util.Del<ObjectActor>(ref m_cActorBoss);
		Util.Del<IntroData>(ref m_BaseIntroTable);
		Util.Del<Camera>(ref m_cMainCamera);
		Util.Del<ObjectActor>(ref m_AllyActors);
		Util.Del<Queue<List<StageDialogInfo>>>(ref m_DialogList);
		Util.Del<GameObject>(ref m_gObjNGUIObj);
		Util.Del<ObjectActor>(ref m_cActorAllyList);
		Util.Del<ObjectActor>(ref m_cActorEnemyList);

		if (m_cAvatarAllyList != null)
		{
			m_cAvatarAllyList.Clear();
		}

		m_cAvatarAllyList = null;

		if (m_cAvatarEnemyList != null)
		{
			m_cAvatarEnemyList.Clear();
		}
		m_cAvatarEnemyList = null;

		Util.Del<StageInfo>(ref m_cStageInfo);
		Util.Del<StageDetailInfo>(ref m_cStageDetailInfo);
		Util.Del<ScriptBackGround>(ref m_cBackGround);
		Util.Del<UIBattleStartDirection>(ref m_cWaveViewer);

		Util.Del<GameObject>(ref m_gObjPlayers);
		Util.Del<GameObject>(ref m_gObjEnemies);
		Util.Del<GameObject>(ref m_gObjProjectile);

		Util.Del<UIInGameResult>(ref m_cResultUI);
		Util.Del<GameObject>(ref m_gObjResultUI);

		Util.Del<UIInGamePause>(ref m_cPauseUI);
		Util.Del<GameObject>(ref m_gObjPauseUI);

		Util.Del<TopStageTitle>(ref m_cTopInfo);
		Util.Del<GameObject>(ref m_gObjTopInfo);

		Util.Del<HeroIconList>(ref m_cHeroIconList);
		Util.Del<GameObject>(ref m_gObjHeroIconDummy);

		Util.Del<InGameMonsterDropItem>(ref m_listDropInfo);

		Util.Del<GameObject>(ref m_objAutoSkillOnBtn);
		Util.Del<GameObject>(ref m_objAutoSkillOffBtn);

		Util.Del<GameObject>(ref m_listDropItemGameObject);

		Util.Del<UIInGameSkillIconList>(ref m_cSkillIconList);

		Util.Del<GameObject>(ref m_gObjWarningDummy);
		Util.Del<GameObject>(ref m_gObjWarning);

		Util.Del<InGameUIRoot>(ref m_cUIRoot);

		Util.Del<DropGoldObject>(ref m_listGolds);

		Util.Del<NormalSkillDirectionMachine>(ref m_cNormalSkillDirection);
		Util.Del<TeamSkillDirectionMachine>(ref m_cTeamSkillDirection);

		Util.Del<InGameWaveTweenPosition>(ref m_cWaveTweenPosition);

		Util.Del<UpdateCamera>(ref m_cUpdateCamera);
		Util.Del<WaveBright>(ref m_cWaveBright);

		Util.Del<GameObject>(ref m_gObjProjectileNode);

		Util.Del<RandomGenerator>(ref m_cRandGenerator);
		Util.Del<InGameSubtitle>(ref m_cDialog);

		// The base cleanup runs last, after this class has released everything it owns.
		base.OnDestroy();
	}
}
