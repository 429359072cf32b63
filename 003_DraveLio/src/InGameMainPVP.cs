/*
 * Runs one PVP arena match on top of InGameMainBase. Awake registers a fixed nine-step loading
 * sequence with InOrderDelegateManager, and most steps finish their work and call CallNext to move
 * on. Those steps build the stage and background, then the player's formation heroes plus
 * mercenary (LoadAlly) and the opponent's (LoadEnemy) into the last wave list of each side. Once
 * SetInGameStart sets m_bInGameStart, Update drives the fight each frame, counting down a match
 * clock and summing each side's HP to decide a win or loss. Finish then reports the result to the
 * server and sets arena points, and EndGame shows the result screen when the server answers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameDB;

/// <summary>
/// 인게임 로직
/// </summary>
public class InGameMainPVP : InGameMainBase
{
	protected HeroIconList		m_cEnemyHeroIconList = null;
	public UnityEngine.GameObject m_gObjEnemyHeroIconDummy = null;
	
	/// <summary>
	/// Clears both actor wave lists and points each side's current wave index at the first wave.
	/// </summary>
	public InGameMainPVP() : base()
	{
		m_cActorAllyList		 = null;
		m_cActorEnemyList		= null;
		
		m_nCurAllyWaveStats		= 0;
		m_nCurEnemyWaveStats	= 0;
	}
	
	/// <summary>
	/// Arena points for this match. Finish sets 30 on a win and 15 on a loss and shows them in the
	/// result UI; in FREE mode they are also added to the account's battle value and sent in the
	/// end log.
	/// </summary>
	private int 	m_nArenaPoint	= 0;
	/// <summary>
	/// Match clock in seconds. Update counts it down while play runs and shows it in the top bar;
	/// at zero the match is decided by comparing survivor counts.
	/// </summary>
	private float	m_fArenaTimeOut	= 120.0f; // 2분
	
	// 컴포넌트 초기화
	protected override void Awake()
	{
		// Fresh avatar maps for each side. The starting account level and exp are captured here so
		// the result screen can show the change since before the match.
		m_cAvatarAllyList			= new Dictionary<int, ObjectAvatar>();
		m_cAvatarEnemyList      	= new Dictionary<int, ObjectAvatar>();
		m_nInGameStartAccountLevel	= UserInfo.getInstance().m_cAccountInfo.level;
		m_nInGameStartAccountExp	= (int)UserInfo.getInstance().m_cAccountInfo.exp;
		m_bIsBossStage				= false;
		
		// Blocking distance is 12 in DEFENCE game mode and 5.9 in every other mode.
		DIST_BLOCK = GlobalVariables.g_eGameMode == GlobalVariables.GAME_MODE.DEFENCE ? 12.0f : 5.9f;
		
		// Registers the loading steps in run order. A step runs only after the previous one calls
		// CallNext, so reordering entries changes what is ready when later steps execute.
		SingletonTemplate<InOrderDelegateManager>.Instance.SetDelegateList(eInOrderType.IN_GAME, new InOrderDelegateBase.delegateFunc[] {
			First_Load,
			InitUI,
			StartGame_1,
			StartGame_2,
			StartGame_3,
			StartGame_4,
			StartGame_5,
			InitializeSkill,
			InGameStart
		});
		// Starts the sequence by running First_Load.
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME);
		
		// 컷신씬에서 넘어오기때문에 이 경우 true니까 여기서 false
		ManagerBase<StageDialogManager>.getInstance().ON_DIALOG	= false;
		
		// Calls DefferedGarbageCollect by name every 2 seconds, the first time 2 seconds after
		// Awake.
		this.InvokeRepeating("DefferedGarbageCollect", 2.0f, 2.0f);
	}
	
	// 스킬 초기화
	override protected void InitializeSkill(params object[] _arglist)
	{
		// 전체 스킬 UI를 Enable 시킨다
		m_bAutoSkillUIEnable = true;
		// 오토스킬 강제 셋팅
		m_objAutoSkillOnBtn.SetActive(GlobalVariables.g_bAutoSkillPlay);
		// The button's visibility and the auto-skill state both follow
		// GlobalVariables.g_bAutoSkillPlay, so they start out in agreement.
		SetAutoSkill(GlobalVariables.g_bAutoSkillPlay, false);
				
		// This is the last loading step before InGameStart; it reports 90 percent and advances.
		SingletonTemplate<LoadingInstance>.Instance.SetProgress(90);
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME);
	}
	
	// Stage 구성
	override protected void setInGameStageInfo()
	{
		// Stage data comes from a fixed chapter lookup in StageManager. A missing chapter sends
		// the player back to the main UI and leaves m_cStageInfo unset.
		ChapterInfo cChapter = ManagerBase<StageManager>.getInstance().getItem<ChapterInfo>(3, 2) as ChapterInfo;
		if(cChapter == null)
		{
			Debug.Log("chapter is null");
			ReturnUIMain();
			return;
		}
		
		// Uses the chapter's first stage UID. Only negative values abort here, so 0 goes on to the
		// StageInfo lookup.
		int nStageUID = cChapter.getStageUIDFromArray(0);
		if(nStageUID <= -1)
		{
			Debug.Log("nStageUID <= 0");
			ReturnUIMain();
			return;	
		}
		m_cStageInfo = ManagerBase<StageManager>.getInstance().getItem<StageInfo>(1, nStageUID) as StageInfo;
		
		// A null StageInfo is only logged and does not abort the load.
		if(m_cStageInfo == null)
			Debug.Log("m_cStageInfo is null : " + nStageUID);
		
		// The top bar shows the arena stage layout and the full starting time from
		// m_fArenaTimeOut.
		if(m_cTopInfo != null)
		{
			m_cTopInfo.SetArenaStageinfo();
			m_cTopInfo.SetArenaTimeOutText(m_fArenaTimeOut);
		}
	}
	
	private void setEnemyList()
	{
	}
	
	// NextStroy 이후에 대기 -> 실제 플레이 시작
	public override void SetInGameStart()
	{
		// Called after loading ends. Zeroing the play clock and setting m_bInGameStart lets Update
		// run match logic from the next frame.
		m_fPlayElaspedTime	= 0.0f;
		m_bInGameStart		= true;
		
	}
		
	// StartGame_1
	private void StartGame_1(params object[] _arglist)
	{
		// Stage info must be set before StartGame, and both must run before StartGame_3 rolls a
		// detail stage from m_cStageInfo.
		setInGameStageInfo();
		StartGame();
		
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME);
	} // StartGame_1
	
	// StartGame_2
	private void StartGame_2(params object[] _arglist)
	{
		// FOV Default로 교체
		UpdateCameraFov(false);
		
		// Auto Play 모드
		m_cUpdateCamera.isPlayMoving = true;
		
		UserInfo cUserInfo = UserInfo.getInstance();
		if(cUserInfo == null)
		{
			// 예외처리
			ReturnUIMain();
			// On failure the IN_GAME sequence is removed, so none of the remaining steps run after
			// the return to the main UI.
			SingletonTemplate<InOrderDelegateManager>.Instance.RemoveInOrderClass(eInOrderType.IN_GAME);
			return;
		}
		
		// Both preloaded team lists must be non-empty. If either side is empty, the load is
		// abandoned the same way.
		if(
			SingletonTemplate<SceneManager>.Instance.m_cInGamePreLoadingProcess.m_listPlayAllyList.Count == 0 ||
			SingletonTemplate<SceneManager>.Instance.m_cInGamePreLoadingProcess.m_listPlayEnemyList.Count == 0
			)
		{
			ReturnUIMain();
			SingletonTemplate<InOrderDelegateManager>.Instance.RemoveInOrderClass(eInOrderType.IN_GAME);
			return;
		}
		
		setStart();
		
		// Missing UI or projectile roots are only logged; loading carries on.
		if(m_gObjNGUIObj == null ||
			m_gObjProjectile == null)
		{
			Debug.LogError("오브젝트 연결이 잘못 되었습니다.");
		}
		
		Init();
		
		// Update ignores the match until SetInGameStart turns this back on.
		m_bInGameStart = false;
		
		// 결과창 내리기
		if(m_cResultUI != null)
			m_cResultUI.gameObject.SetActive(false);
		
		// Play begins on the first ally wave, with no wave transition in progress.
		m_nCurAllyWaveStats		= 0;
		GlobalVariables.g_bIsMovingWave	= false;
		
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME);
	} // StartGame_2
	
	// StartGame_3
	/// <summary>
	/// 배경 및 배경 장식물, 몬스터, 캐릭터를 로드한다. (UI 파트 제외)
	/// </summary>
	/// <param name="_arglist"></param>
	private void StartGame_3(params object[] _arglist)
	{
		// 드롭 아이템 리스트
		m_listDropInfo		 = new List<InGameMonsterDropItem>();
		// New empty wave lists for both sides. LoadAlly and LoadEnemy write their actors into the
		// last entry of each.
		m_cActorAllyList	= new List<List<ObjectActor>>();
		m_cActorEnemyList	= new List<List<ObjectActor>>();
		
		int nStageNum = -1;
		do
		{
			// Rolls a stage number from the random generator. This loop re-rolls while the result
			// is -1, and the next loop re-rolls while it is 0.
			nStageNum = m_cStageInfo.getStage(m_cRandGenerator.getRandom());
		} while(nStageNum == -1);
		
		// 0값은 없는 stage
		while(nStageNum == 0)
		{
			nStageNum = m_cStageInfo.getStage(m_cRandGenerator.getRandom());
		}
		
		// Looks up the StageDetailInfo for the rolled number. When it is null, the step returns
		// without calling CallNext, so the sequence stops here.
		m_cStageDetailInfo = ManagerBase<StageManager>.getInstance().getItem<StageDetailInfo>(0, nStageNum) as StageDetailInfo;
		
		if(m_cStageDetailInfo == null)
		{
			Debug.Log("detail info is null");
			return;
		}

		// Team HP totals restart from zero for this match.
		m_fTotalFriendsHP = 0.0f;
		m_fTotalFoeHP = 0.0f;
		
		if (m_cHeroIconList != null)
		{
			m_cHeroIconList.Init();
		}

		// Background prefab path. In FREE arena mode the resource value under BGF_Beachon is used,
		// in any other mode the value under BGF_Beachon_2, appended to Resources/Prefabs/.
		string strPath = "Resources/Prefabs/";
		string Bichon;
		if (GlobalVariables.g_eArenaMode == eArenaMode.FREE)
		{
			Bichon = MultiTypeBaseListManager<ResourceManager>.getInstance().getValue<string>(6, "BGF_Beachon");
		}
		else
		{
			Bichon = MultiTypeBaseListManager<ResourceManager>.getInstance().getValue<string>(6, "BGF_Beachon_2");
		}
		string strFileName = strPath + Bichon;
	
		LoadStagePrefab(ref strFileName);
		
		// Background music runs as a parallel coroutine; the sequence moves on without waiting for
		// it.
		Coroutine tempCouroutine = StartCoroutine(StartBGM());
		
		SingletonTemplate<InOrderDelegateManager>.Instance.CallNext(eInOrderType.IN_GAME);
	} // StartGame_3

	// StartGame_4
	private void StartGame_4(params object[] _arglist)
	{
		// Resets the load counter before LoadAlly counts the living ally actors it refreshes.
		// Unlike the earlier steps, this step does not call CallNext itself.
		nLoadCount = 0;

		Coroutine tempCouroutine = StartCoroutine(LoadAlly());
	}

	// StartGame_5
	private void StartGame_5(params object[] _arglist)
	{
		nLoadCount = 0;

		// Resets the load counter before LoadEnemy counts living enemy actors. This step does not
		// call CallNext itself either.
		Coroutine tempCouroutine = StartCoroutine(LoadEnemy());
	}

	/// <summary>
	/// Number of non-dead actors refreshed by the last LoadAlly or LoadEnemy run; StartGame_4 and
	/// StartGame_5 reset it to 0 before each.
	/// </summary>
	private int nLoadCount = 0;
	/// <summary>
	/// Builds the player's side into the last ally wave. First comes the ALLY_SALE mercenary, if
	/// any, with its shield model and guardian; then every owned hero whose m_nFormation is
	/// non-zero. The only yield is at the end, so the whole body runs inside the StartCoroutine
	/// call.
	/// </summary>
	private IEnumerator LoadAlly()
	{
		// A single scene object named UI_EMPLOY_Character is re-initialised for every hero and
		// destroyed after the loop.
		CharacterBase cInGameCharacter	= GameObject.Find("UI_EMPLOY_Character").GetComponent<CharacterBase>();
		HeroInfo cHeroInfo		 	 	= BaseListManager<HeroManager, HeroInfo, int>.getInstance().getItem(eCHAR.CONAS60) as HeroInfo;
		ObjectActor cActor		 	 	= new ObjectActor();
		List<ObjectActor>	cInActorList 	= m_cActorAllyList[m_cActorAllyList.Count - 1];
		
		InvenHeroInfo cInvenHeroInfo = ManagerBase<EmployInfo>.getInstance().getHeroInfo(eEMPLEE_CATEGORY.ALLY_SALE);
		int tempCount = 0;

		if(cInvenHeroInfo != null)
		{
			cActor.setAblility(ref cInvenHeroInfo);
		
			// Drops any entry equal to this actor before it is added again below.
			if(cInActorList.Contains(cActor) == true)
			{
				cInActorList.Remove(cActor);
			}
			
			// 용병은 벽을 달고 있는다
			foreach(InvenItemInfo cInvenItemInfo in cInvenHeroInfo.m_cEquipItem)
			{
				if(cInvenItemInfo.m_cItemInfo.m_eItemType == ITEMTYPE.eLIST.SHIELD)
				{
					cActor.SetShieldPrefab(cInvenItemInfo.m_cItemInfo.m_strModelPrefab);
				}
			}
			
			// 소환수
			ManagerBase<EmployInfo>.getInstance().EnabledGuardian(ref cActor);
			
			cInActorList.Add(cActor);
		}

		List<InvenHeroInfo> cHeroList = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().m_listInven;
		foreach (InvenHeroInfo c in cHeroList)
		{
			// Heroes with formation 0 are not in the lineup and are skipped.
			if (c.m_nFormation != 0)
			{
				cInGameCharacter.Init();

				cActor = new ObjectActor();
				cInvenHeroInfo = c;

				cInGameCharacter.initCharacter(c.m_cHeroInfo.m_strHeroView, c.m_cHeroInfo.m_strModelName, ref cInvenHeroInfo,
					ref cActor, eOBJECTACTORSTATS.WALK, true, c.m_cHeroInfo.m_strArmor);

				cInGameCharacter.InitActorAbil(c.m_cHeroInfo.m_strHeroName, ref cInvenHeroInfo, c.m_cHeroInfo.m_eAlign, ref cActor);

				cInvenHeroInfo.DefaultEvolution();

				// Table scale is stored in tenths, so 12 becomes 1.2 on every axis, and the UI
				// scale follows it.
				float ScaleValue = (float)(c.m_cHeroInfo.m_nScale / 10.0f);

				cActor.SetOriScale(ScaleValue, ScaleValue, ScaleValue);
				cActor.gameObject.transform.localScale = cActor.getDefaultScale();
				cActor.SetUIScale(ScaleValue);

				if (cActor.isAttackModuleActive(eATTACKMODULE_TYPE.SPLASH))
				{
					AttackModule cActAttackModule = cActor.m_listAttackModule[eATTACKMODULE_TYPE.SPLASH];
					Vector3 rotate = cActAttackModule.anchor.localEulerAngles;
					// Spreads splash anchors around a circle. The step is 360 divided by the
					// hero's attack count, times the hero's index in the whole inventory list,
					// formation-0 entries included. With 4 attacks and index 2, y = 90 × 2 = 180
					// degrees.
					rotate.y = (360.0f / c.m_cHeroInfo.m_nAttackCount) * cHeroList.IndexOf(c);
					cActAttackModule.anchor.localEulerAngles = rotate;
				}

				cInActorList.Add(cActor);

				// The animation event helper is added on first use and then bound to this hero's
				// actor.
				AnimationAddEvent cAAE = cInGameCharacter.GetComponent<AnimationAddEvent>();
				if (cAAE == null)
				{
					cInGameCharacter.gameObject.AddComponent<AnimationAddEvent>();
					cAAE = cInGameCharacter.GetComponent<AnimationAddEvent>();
				}

				cAAE.Init(cActor);

				// 캐릭터 초기값 이동 스크립트
				GameObject initPosSelf = new GameObject();
				// The holder object is named after the hero's in-game prefab. Any existing object
				// with that name is destroyed first, so the new holder takes the name.
				string strFindName = ObjectActorList.getHeroInGamePrefabName((eCHAR)c.m_cHeroInfo.m_nUID);
				if (GameObject.Find(strFindName) != null)
				{
					Destroy(GameObject.Find(strFindName));
					strFindName = ObjectActorList.getHeroInGamePrefabName((eCHAR)c.m_cHeroInfo.m_nUID);
				}

				initPosSelf.transform.localPosition = Vector3.zero;
				initPosSelf.name = strFindName;

				// The character goes under the holder, raised by the hero's height, and the holder
				// goes under this component's object.
				cInGameCharacter.transform.parent = initPosSelf.transform;
				cInGameCharacter.gameObject.layer = m_nLayer;
				cInGameCharacter.transform.localPosition = new Vector3(0.0f, cActor.m_pHeroHeight, 0.0f);

				initPosSelf.transform.parent = gameObject.transform;

				// A new UICharacterMoveSelf gets a 0.2 cast time. In every case it is then set to
				// its start state in the in-game scene.
				UICharacterMoveSelf cCharMoveSelf = initPosSelf.GetComponent<UICharacterMoveSelf>();
				if (cCharMoveSelf == null)
				{
					initPosSelf.AddComponent<UICharacterMoveSelf>();
					cCharMoveSelf = initPosSelf.GetComponent<UICharacterMoveSelf>();
					cCharMoveSelf.SetCastTime(0.2f);
				}

				cCharMoveSelf.SetStartFood();
				cCharMoveSelf.SetSceneState(UICharacterMoveSelf.eSCENESTATE.INGAME);

				// 장비에 따른 설정
				foreach (InvenItemInfo cInvenItemInfo in c.m_cEquipItem)
				{
					// WEAPON or ACCESSORY items pick the attack module from the item target and
					// record the weapon icon ID. RANGE and CHAIN targets also take the item's
					// projectile index.
					if (cInvenItemInfo.m_cItemInfo.m_eItemType == ITEMTYPE.eLIST.WEAPON || cInvenItemInfo.m_cItemInfo.m_eItemType == ITEMTYPE.eLIST.ACCESSORY)
					{
						switch (cInvenItemInfo.m_cItemInfo.m_eTarget)
						{
							case eITEM_TARGET.MELEE:
								cActor.changeAttackModule(eATTACKRANGE_TYPE.MELEE);
								cActor.m_eBrokenItemType = ITEMTYPE.eLIST.WEAPON;
								cActor.m_nUIIconDefaultWeaponID = cInvenItemInfo.m_cItemInfo.m_nUID;
								break;
							case eITEM_TARGET.RANGE:
								cActor.changeAttackModule(eATTACKRANGE_TYPE.RANGE);
								AttackModule cAttackModule = cActor.m_listAttackModule[eATTACKMODULE_TYPE.RANGE];
								cActor.m_eBrokenItemType = ITEMTYPE.eLIST.WEAPON;
								cActor.m_nUIIconDefaultWeaponID = cInvenItemInfo.m_cItemInfo.m_nUID;
								cAttackModule.m_nProjectile_Index = cInvenItemInfo.m_cItemInfo.m_nProjectIdx;
								break;
							case eITEM_TARGET.SPLASH:
								cActor.changeAttackModule(eATTACKRANGE_TYPE.SPLASH);
								cActor.m_eBrokenItemType = ITEMTYPE.eLIST.WEAPON;
								cActor.m_nUIIconDefaultWeaponID = cInvenItemInfo.m_cItemInfo.m_nUID;
								break;
							case eITEM_TARGET.CHAINLIGHTNING:
								cActor.changeAttackModule(eATTACKRANGE_TYPE.CHAIN);
								cActor.m_eBrokenItemType = ITEMTYPE.eLIST.WEAPON;
								cActor.m_nUIIconDefaultWeaponID = cInvenItemInfo.m_cItemInfo.m_nUID;

								cAttackModule = cActor.m_listAttackModule[eATTACKMODULE_TYPE.CHAIN];
								cAttackModule.m_nProjectile_Index = cInvenItemInfo.m_cItemInfo.m_nProjectIdx;
								break;
						}
					}

					// A SPECIAL item forces a ranged module with its projectile. The break ends
					// the equipment loop, so items listed after it are not applied.
					if (cInvenItemInfo.m_cItemInfo.m_eItemType == ITEMTYPE.eLIST.SPECIAL)
					{
						cActor.changeAttackModule(eATTACKRANGE_TYPE.RANGE);
						AttackModule cAttackModule = cActor.m_listAttackModule[eATTACKMODULE_TYPE.RANGE];

						cAttackModule.m_nProjectile_Index = cInvenItemInfo.m_cItemInfo.m_nProjectIdx;
						break;
					}
					else if (cInvenItemInfo.m_cItemInfo.m_eItemType == ITEMTYPE.eLIST.ARMOR)
					{
						// Armor only sets the armor icon ID.
						cActor.m_nUIIconDefaultArmorID = cInvenItemInfo.m_cItemInfo.m_nUID;
					}
				}

				tempCount += (int)cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);
				// Heroes start in the CHAT state and then receive active buffs.
				cActor.changeState(eOBJECTACTORSTATS.CHAT);

				ApplyBuffInfo(ref cActor);
			}
		}

		// Writes the filled list back into the last ally wave slot.
		m_cActorAllyList[m_cActorAllyList.Count - 1] = cInActorList;

		cInGameCharacter.gameObject.SetActive(false);
		// Hides and destroys the shared template character once all heroes are built.
		DestroyObject(cInGameCharacter.gameObject);

		// 아군
		foreach (List<ObjectActor> cObjectList in m_cActorAllyList)
		{
			// Each non-null, non-dead actor in every ally wave gets one updateObject call and adds
			// one to nLoadCount.
			foreach (ObjectActor cObject in cObjectList)
			{
				if (cObject != null)
				{
					if (cObject.getStats == eOBJECTACTORSTATS.DEAD)
						continue;

					nLoadCount++;
					cObject.updateObject();
				}
			}
		}

		yield return null;
	}
	
	/// <summary>
	/// Mirrors LoadAlly for the opponent: the ENEMY_EMPLOY mercenary, then each OtherHeroManager
	/// hero with a non-zero formation, added to the last enemy wave. Enemies get MONSTER alignment
	/// in FREE arena mode and ENEMY otherwise, and their splash anchors are not rotated.
	/// </summary>
	private IEnumerator LoadEnemy()
	{
		GameObject obj	= GameObject.Find("UI_EMPLOY_Character");
		CharacterBase cInGameCharacter	= obj.GetComponent<CharacterBase>();
		
		HeroInfo cHeroInfo		= BaseListManager<HeroManager, HeroInfo, int>.getInstance().getItem(eCHAR.CONAS60) as HeroInfo;
		ObjectActor cActor		= new ObjectActor();
		List<ObjectActor> 	cInActorList = m_cActorEnemyList[m_cActorEnemyList.Count - 1];
		
		InvenHeroInfo cInvenHeroInfo = ManagerBase<EmployInfo>.getInstance().getHeroInfo(eEMPLEE_CATEGORY.ENEMY_EMPLOY);
		if(cInvenHeroInfo != null)
		{	
			cActor.setAblility(ref cInvenHeroInfo);
			if(cInActorList.Contains(cActor) == true)
			{
				cInActorList.Remove(cActor);
			}
			
			// 용병은 벽을 달고 있는다
			foreach(InvenItemInfo cInvenItemInfo in cInvenHeroInfo.m_cEquipItem)
			{
				if(cInvenItemInfo.m_cItemInfo.m_eItemType == ITEMTYPE.eLIST.SHIELD)
				{
					cActor.SetShieldPrefab(cInvenItemInfo.m_cItemInfo.m_strModelPrefab);
				}
			}
			
			// 소환수
			ManagerBase<EmployInfo>.getInstance().EnabledGuardian(ref cActor);
			
			cInActorList.Add(cActor);
		}
		
		
		// Opponent heroes come from OtherHeroManager, the same manager that supplies the matching
		// info in Finish.
		List<InvenHeroInfo> cHeroList = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_listInven;
		foreach (InvenHeroInfo c in cHeroList)
		{
			if(c.m_nFormation != 0)
			{	
				cInGameCharacter.Init();
				cActor = new ObjectActor();
				cInvenHeroInfo = c;
				cInGameCharacter.initCharacter(c.m_cHeroInfo.m_strHeroName, c.m_cHeroInfo.m_strModelName, 
					ref cInvenHeroInfo, ref cActor, (GlobalVariables.g_eArenaMode == eArenaMode.FREE ? eUNIT_ALIGN.MONSTER : eUNIT_ALIGN.ENEMY), false);
	
				cInGameCharacter.InitActorAbil(c.m_cHeroInfo.m_strHeroName, ref cInvenHeroInfo,
					(GlobalVariables.g_eArenaMode == eArenaMode.FREE ? eUNIT_ALIGN.MONSTER : eUNIT_ALIGN.ENEMY), ref cActor);
				
				cInvenHeroInfo.DefaultEvolution();
				
				float ScaleValue = (float)(c.m_cHeroInfo.m_nScale / 10.0f);
				cActor.SetOriScale(ScaleValue,ScaleValue,ScaleValue);
				cActor.gameObject.transform.localScale = cActor.getDefaultScale();
				cActor.SetUIScale(ScaleValue);
				
				cInActorList.Add(cActor);
				
				AnimationAddEvent cAAE = cInGameCharacter.GetComponent<AnimationAddEvent>();
				if(cAAE == null)
				{
					cInGameCharacter.gameObject.AddComponent<AnimationAddEvent>();
					cAAE = cInGameCharacter.GetComponent<AnimationAddEvent>();
				}
				
				cAAE.Init(cActor);
				
				// 캐릭터 초기값 이동 스크립트
				GameObject initPosSelf = new GameObject();
				// 19	팅커벨_01(T) (UNITCODE : 19)
				// 19	19
				// 16	팅커벨_01 (UNITCODE : 16)

				string strFindName = "";
				// The holder name comes from getHeroInGamePrefabName. Which branch runs depends on
				// cHeroInfo, which is looked up once before the loop.
				if(cHeroInfo.m_nUID == 19)
				{
					strFindName = ObjectActorList.getHeroInGamePrefabName((eCHAR)19);
				}
				else if(cHeroInfo.m_nUID == 16)
				{
					strFindName = ObjectActorList.getHeroInGamePrefabName((eCHAR)c.m_cHeroInfo.m_nUID);
				}
				else
				{
					strFindName = ObjectActorList.getHeroInGamePrefabName((eCHAR)c.m_cHeroInfo.m_nUID);
				}
				
				if(GameObject.Find(strFindName) != null)
				{
					Destroy(GameObject.Find(strFindName));
					
					if(cHeroInfo.m_nUID == 19)
					{
						strFindName = ObjectActorList.getHeroInGamePrefabName((eCHAR)19);
					}
					else if(cHeroInfo.m_nUID == 16)
					{
						strFindName = ObjectActorList.getHeroInGamePrefabName((eCHAR)c.m_cHeroInfo.m_nUID);
					}
					else
					{
						strFindName = ObjectActorList.getHeroInGamePrefabName((eCHAR)c.m_cHeroInfo.m_nUID);
					}
				}
				
				initPosSelf.transform.localPosition =  Vector3.zero;
				initPosSelf.name = strFindName;
				
				cInGameCharacter.transform.parent = initPosSelf.transform;
				cInGameCharacter.gameObject.layer = m_nLayer;
				cInGameCharacter.transform.localPosition = new Vector3(0.0f, cActor.m_pHeroHeight, 0.0f);
				
				initPosSelf.transform.parent = gameObject.transform;
				
				UICharacterMoveSelf cCharMoveSelf = initPosSelf.GetComponent<UICharacterMoveSelf>();
				// An existing UICharacterMoveSelf is only switched to the in-game scene, while a
				// new one also gets the 0.2 cast time. SetStartFood is not called on the enemy
				// side.
				if(cCharMoveSelf != null)
				{
					cCharMoveSelf.SetSceneState(UICharacterMoveSelf.eSCENESTATE.INGAME);
				}
				else
				{
					initPosSelf.AddComponent<UICharacterMoveSelf>();
					cCharMoveSelf = initPosSelf.GetComponent<UICharacterMoveSelf>();
					cCharMoveSelf.SetCastTime(0.2f);
					cCharMoveSelf.SetSceneState(UICharacterMoveSelf.eSCENESTATE.INGAME);
				}
				
				// 장비에 따른 셋팅
				foreach (InvenItemInfo cInvenItemInfo in c.m_cEquipItem)
				{
					if(cInvenItemInfo.m_cItemInfo.m_eItemType == ITEMTYPE.eLIST.WEAPON || cInvenItemInfo.m_cItemInfo.m_eItemType == ITEMTYPE.eLIST.ACCESSORY)
					{
						switch (cInvenItemInfo.m_cItemInfo.m_eTarget)
						{
						case eITEM_TARGET.MELEE:
							cActor.changeAttackModule(eATTACKRANGE_TYPE.MELEE);
							cActor.m_eBrokenItemType = ITEMTYPE.eLIST.WEAPON;
							cActor.m_nUIIconDefaultWeaponID = cInvenItemInfo.m_cItemInfo.m_nUID;
							break;
						case eITEM_TARGET.RANGE:
							cActor.changeAttackModule(eATTACKRANGE_TYPE.RANGE);
							AttackModule cAttackModule = cActor.m_listAttackModule[eATTACKMODULE_TYPE.RANGE];
							cActor.m_eBrokenItemType = ITEMTYPE.eLIST.WEAPON;
							cActor.m_nUIIconDefaultWeaponID = cInvenItemInfo.m_cItemInfo.m_nUID;
							cAttackModule.m_nProjectile_Index = cInvenItemInfo.m_cItemInfo.m_nProjectIdx;
							break;
						case eITEM_TARGET.SPLASH:
							cActor.changeAttackModule(eATTACKRANGE_TYPE.SPLASH);
							cActor.m_eBrokenItemType = ITEMTYPE.eLIST.WEAPON;
							cActor.m_nUIIconDefaultWeaponID = cInvenItemInfo.m_cItemInfo.m_nUID;
							break;
						case eITEM_TARGET.CHAINLIGHTNING:
							cActor.changeAttackModule(eATTACKRANGE_TYPE.CHAIN);
							cActor.m_eBrokenItemType = ITEMTYPE.eLIST.WEAPON;
							cActor.m_nUIIconDefaultWeaponID = cInvenItemInfo.m_cItemInfo.m_nUID;
							
							cAttackModule = cActor.m_listAttackModule[eATTACKMODULE_TYPE.CHAIN];
							cAttackModule.m_nProjectile_Index = cInvenItemInfo.m_cItemInfo.m_nProjectIdx;
							break;
						}
					}

					// Here too, a SPECIAL item ends the equipment loop early.
					if (cInvenItemInfo.m_cItemInfo.m_eItemType == ITEMTYPE.eLIST.SPECIAL)
					{
						cActor.changeAttackModule(eATTACKRANGE_TYPE.RANGE);
						AttackModule cAttackModule = cActor.m_listAttackModule[eATTACKMODULE_TYPE.RANGE];
						
						cAttackModule.m_nProjectile_Index = cInvenItemInfo.m_cItemInfo.m_nProjectIdx;
						break;
					}

					if (cInvenItemInfo.m_cItemInfo.m_eItemType == ITEMTYPE.eLIST.ARMOR)
					{
						cActor.m_nUIIconDefaultArmorID = cInvenItemInfo.m_cItemInfo.m_nUID;
					}
				}
				
				// Buffs are applied before the CHAT state here, the reverse of LoadAlly's order.
				ApplyBuffInfo(ref cActor);
				
				cActor.changeState(eOBJECTACTORSTATS.CHAT);
			}
		}
				
		m_cActorEnemyList[m_cActorEnemyList.Count - 1]	= cInActorList;
		
		cInGameCharacter.gameObject.SetActive(false);
		// Hides and destroys the shared template once the enemy side is built.
		Destroy(cInGameCharacter.gameObject);
		
		// 적군
		foreach (List<ObjectActor> cObjectList in m_cActorEnemyList)
		{
			// Each non-null, non-dead enemy in every wave is refreshed once and counted in
			// nLoadCount.
			foreach(ObjectActor cObject in cObjectList)
			{
				if(cObject != null)
				{
					if(cObject.getStats == eOBJECTACTORSTATS.DEAD)
						continue;
							
					nLoadCount++;
					cObject.updateObject();
				}
			}
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Per-frame match logic. It runs only after SetInGameStart, while the game is not paused and
	/// no wave viewer is shown. It handles the clock, the delayed result screen, wave transitions
	/// and both sides' updates in that order, returning early at each stage.
	/// </summary>
	void Update()
	{
		if(m_bInGameStart == false)
		   return;
		
		if(GlobalVariables.g_bIsPause == true)
			return;
		
		if(m_cWaveViewer != null)
			return;
		
		// While time remains, the clock ticks down by frame time and the top bar is refreshed.
		if(m_fArenaTimeOut > 0.0f)
		{
			m_fArenaTimeOut -= Time.deltaTime;
			
			m_cTopInfo.SetArenaTimeOutText(m_fArenaTimeOut);
			
			// Time-out decision: the living, active actors of the current wave are counted per
			// side and set to idle. The player wins only with strictly more survivors, so 3
			// against 3 or 2 against 3 is a loss.
			if(m_fArenaTimeOut <= 0.0f)
			{
				int nAllyCnt	= 0;
				int nFoeCnt		= 0;
				
				// ally
				foreach(ObjectActor cActor in m_cActorAllyList[m_nCurAllyWaveStats])
				{
					if(cActor != null)
					{
						if(cActor.getStats == eOBJECTACTORSTATS.DEAD)
							continue;
						
						if(cActor.gameObject.activeSelf == false)
							continue;
						
						cActor.playAnimation(eANIMATIONCLIP.Idle_001);
						
						nAllyCnt++;
					}
				}
					
				// foe
				foreach(ObjectActor cActor in m_cActorEnemyList[m_nCurEnemyWaveStats])
				{
					if(cActor != null)
					{
						if(cActor.getStats == eOBJECTACTORSTATS.DEAD)
							continue;
							
						if(cActor.gameObject.activeSelf == false)
							continue;

						cActor.playAnimation(eANIMATIONCLIP.Idle_001);

						nFoeCnt++;
					}
				}
				
				// Clamping the clock to 0 keeps the countdown branch from running again.
				m_fArenaTimeOut = 0.0f;
				if(nAllyCnt > nFoeCnt)
				{
					InGameWin();
					m_bIsShowResult = true;
				}
				else
				{
					setResult(false);
					m_bIsShowResult = true;
					m_bIsGameOver = true;
				}
				return;
			}
		}
		
		// 결과창
		if(m_bIsShowResult == true)
		{
			// After the outcome, the result waits one second of frame time. It then resets the
			// time scale to 1 and calls Finish with m_bIsWin.
			m_fElaspedTime += Time.deltaTime;
			if(m_fElaspedTime >= 1.0f)
			{
				m_bIsShowResult	= false;
				Time.timeScale = 1.0f;
				m_fElaspedTime = 0.0f;
				
				Finish(m_bIsWin);
				
				m_fArenaTimeOut = 0.0f;
			}
			return;
		}
		else if (m_bIsGameOver == true)
			return;
		
		UpdateActorCollision();
		
		m_fPlayElaspedTime += Time.deltaTime * Time.timeScale;
		
		// After a wave is cleared, the next wave starts only once no projectiles remain under the
		// projectile root and every tracked drop object is gone. Then setWave runs and the drop
		// list is cleared.
		if(m_bIsIdle == true && m_fCurrFoeHP <= 0.0f)
		{
			if(m_gObjProjectile.transform.childCount > 0)
				return;
			
			// 드랍 처리 대기
			foreach(GameObject cObj in m_listDropItemGameObject)
			{
				if(cObj != null)
					return;
			}
			
			m_bIsIdle = false;

			setWave();
		
			// 진행된 드랍 아이템은 날려준다.			
			m_listDropItemGameObject.Clear();
		}
		
		// While the wave is moving, only updateWave runs.
		if(GlobalVariables.g_bIsMovingWave == true)
		{
			updateWave();
			return;
		}
		
		if(m_cActorAllyList == null || m_cActorEnemyList == null)
			return;
		
		// Ally HP is summed again each frame from living actors, and each actor's icon shows its
		// current and full HP.
		m_fCurrFriendsHP = 0;
		
		// 아군 처리
		int nCollaborativeCount = 0;
		ObjectActor cCollaborative = null;

		foreach(ObjectActor cActor in m_cActorAllyList[m_nCurAllyWaveStats])
		{
			if (cActor != null)
			{
				if (cActor.getStats == eOBJECTACTORSTATS.DEAD)
					continue;

				cActor.updateObject();
				m_fCurrFriendsHP += cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);

				m_cHeroIconList.SetHeroHP(cActor.m_nUIIconIndex, (int)cActor.healthPoint, (int)cActor.fullHealthPoint);

				cCollaborative = cActor;
				++nCollaborativeCount;
			}
		}

		// The low-HP warning applies only when exactly one ally is alive. Below half HP it is
		// updated, otherwise it is hidden; with two or more allies alive it is left as it was.
		if (nCollaborativeCount == 1)
		{
			if (cCollaborative != null)
			{
				if (cCollaborative.CurrentHPProb < 0.5f)
					UpdateWarning();
				else
					m_gObjWarning.SetActive(false);
			}
		}
		
		if(m_cActorEnemyList == null)
			return;
		
		if(m_cActorEnemyList[m_nCurEnemyWaveStats] == null)
			return;
		
		// Enemy HP is summed again the same way from living actors.
		m_fCurrFoeHP = 0;
		
		// 적군 처리
		foreach(ObjectActor cActor in m_cActorEnemyList[m_nCurEnemyWaveStats])
		{
			if(cActor != null)
			{
				if(cActor.getStats == eOBJECTACTORSTATS.DEAD)
					continue;
				
				m_fCurrFoeHP += cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT);
				cActor.updateObject();
			}
		}
				
		// 적군 몬스터가 전멸했으나 다른 wave가 있으면 다음 wave로 넘어간다.
		if(m_fCurrFoeHP <= 0 )
		{
			// 아군 처리
			m_fCurrFoeHP = 0;

			// Foe HP is checked before ally HP, so if both sides reach 0 in the same frame the
			// player wins. Surviving allies go idle.
			foreach(ObjectActor cActor in m_cActorAllyList[m_nCurAllyWaveStats])
			{
				if(cActor != null)
				{
					if(cActor.getStats == eOBJECTACTORSTATS.DEAD)
						continue;
					
					cActor.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
				}
			}
							
			// 다음 웨이브 있는지
			if(m_nCurEnemyWaveStats + 1 >= m_cActorEnemyList.Count)
			{
				// With no later enemy wave the player wins. Otherwise m_bIsIdle holds the next
				// wave until the projectile and drop checks pass.
				InGameWin();
				m_bIsShowResult = true;
				return;
			}
			else
			{
				// 웨이브가 있다.
				m_bIsIdle = true;
			}
		}
		else if(m_fCurrFriendsHP <= 0 )
		{
			// 적군 처리
			m_fCurrFriendsHP = 0;
			// All allies are down: the remaining enemies go idle and the loss result is set.
			foreach(ObjectActor cActor in m_cActorEnemyList[m_nCurEnemyWaveStats])
			{
				if(cActor != null)
				{
					if(cActor.getStats == eOBJECTACTORSTATS.DEAD)
						continue;
					
					cActor.playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
				}
			}
			
			setResult(false);
			m_bIsShowResult = true;
			m_bIsGameOver = true;
			return;
		}
		
		// While both sides are still fighting, the camera keeps the battle zoom-in walk.
		startBattleCameraWalk(eCAMERAWALKSTATS.BATTLE_ZOOM_IN);
	}

	/// <summary>
	/// Closes the match and reports it. Battle power is summed over every actor in every wave on
	/// both sides, and the first actor of each side's first wave is picked. Success of the result
	/// packet leads to EndGame, and failure leads to ReturnUIMain.
	/// </summary>
	private void Finish(bool _bIsWin)
	{
		InGameFinish();
		
		if(m_cResultUI == null)
		{
			Debug.LogError("m_cResultUI is null");
			return;
		}
		
		ObjectActor cActorAlly = null;
		ObjectActor cActorFoe = null;
		
		int nAllyBattlePower = 0;
		int nFoeBattlePower = 0;
		
		for(int i = 0; i < m_cActorAllyList.Count; ++i)
		{
			for( int j = 0; j < m_cActorAllyList[i].Count; ++j)
			{
				if(m_cActorAllyList[i][j] != null)
				{
					// GetBattlePower is called with true for allies and false for enemies.
					nAllyBattlePower += m_cActorAllyList[i][j].m_cInvenHeroInfo.GetBattlePower(true);
				}
			}
		}
		
		if (cActorAlly == null)
			cActorAlly = m_cActorAllyList[0][0];
		
		for(int i = 0; i < m_cActorEnemyList.Count; ++i)
		{
			for( int j = 0; j < m_cActorEnemyList[i].Count; ++j)
			{
				if(m_cActorEnemyList[i][j] != null)
				{
					nFoeBattlePower += m_cActorEnemyList[i][j].m_cInvenHeroInfo.GetBattlePower(false);
				}
			}
		}
		
		if (cActorFoe == null)
  			cActorFoe = m_cActorEnemyList[0][0];
		
		// Control objects are enabled again before the result flow.
		InGameLoader.ActiveControlObjs(true);
		
		UserInfo cUserInfo = UserInfo.getInstance();
		if(cUserInfo == null || cActorAlly == null || cActorFoe == null)
		{
			// 예외처리
			ReturnUIMain();

			return;
		}

		if (_bIsWin == true)
			m_nArenaPoint = 30;
		else
			m_nArenaPoint = 15;
		
		m_cResultUI.SetArenaPoint(m_nArenaPoint);
		
		ArenaMatchingInfo	cMatchInfo	= BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().GetMatchingInfo();
		
		// NETWORK
		if(GlobalVariables.g_eArenaMode == eArenaMode.FREE)
		{
			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("CS_SetUserFootHold", EndGame);
			SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("CS_SetUserFootHold", ReturnUIMain);
			SingletonTemplate<NetworkInstance>.Instance.sendPacket("CS_SetUserFootHold", _bIsWin == true ? 1 : 0);
		
			// FREE mode sends a 1/0 win flag and updates the local battle value right away. The
			// other mode sends the matched score with the flag, and its values come back as the
			// reply arguments that EndGame reads.
			UserInfo.getInstance().m_cAccountInfo.battle += m_nArenaPoint;
		}
		else
		{
			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("CS_SetUserFootHold_Score", EndGame);
			SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("CS_SetUserFootHold_Score", ReturnUIMain);
			// The score comes from OtherHeroManager's matching info.
			SingletonTemplate<NetworkInstance>.Instance.sendPacket("CS_SetUserFootHold_Score", cMatchInfo.nScore, _bIsWin == true ? 1 : 0);
		}
	}
	
	// 대전이 끝났을 때
	private void EndGame(params object[] _agrlist)
	{
		// 대전이 모두 끝난 후 조각이나 재료는 소지되지 않고 날라간다
		GameEndActorProcess();
		
		// Runs as the success callback of the result packet. Nothing is shown if the result UI is
		// missing or the reply has no first argument.
		if(m_cResultUI == null)
		{
			Debug.LogError("m_cResultUI is null");
			return;
		}
		
		if(_agrlist == null)
			return;
		
		if(_agrlist[0] == null)
			return;
		
		// The result sound and screen follow m_bIsWin, which was set during the match.
		PlayInGameResultSound(m_bIsWin, 2);
		
		// 결과화면 출력
		m_cResultUI.gameObject.SetActive(true);
		
		if(GlobalVariables.g_eArenaMode == eArenaMode.FREE)
		{
			m_cResultUI.ShowPVPResult(m_bIsWin, m_nInGameStartAccountLevel, m_nInGameStartAccountExp, 0, 0);
			SuccessArenaInfoToSendLog();
		}
		else
		{
			// In score mode the first two reply arguments are converted through ToString and
			// int.Parse and passed to the result screen, so both must be integer text.
			m_cResultUI.ShowPVPResult(m_bIsWin, m_nInGameStartAccountLevel, m_nInGameStartAccountExp,
					int.Parse(_agrlist[0].ToString()), 
					int.Parse(_agrlist[1].ToString()));
			
			// Score mode requests the ranking list and logs the match when it arrives; FREE mode
			// logs right away.
			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("CS_GetRankingInfoList", SuccessArenaInfoToSendLog);
			SingletonTemplate<NetworkInstance>.Instance.sendPacket("CS_GetRankingInfoList");
		}
		
        // Counts one arena play toward the achievement guide.
        ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.ARENA_ALL, AchievementGuideInfo.eConditionType.NONE,
                                                                     AchievementGuideInfo.eActionType.PLAY_COUNT, 1, AchievementGuideInfo.eGradeType.NONE);
				
		// Restores normal time speed.
		Time.timeScale = 1.0f;
	}
	
	/// <summary>
	/// Sends the end-of-match log with the opponent account, a 1/0 win flag and the play time
	/// truncated to whole seconds. Only FREE mode includes the arena points. The analytics event
	/// fires only when matching info exists.
	/// </summary>
	private void SuccessArenaInfoToSendLog(params object[] _arglist)
	{
		ArenaMatchingInfo cMatchInfo = null;
		
		if(GlobalVariables.g_eArenaMode == eArenaMode.FREE)
		{
			cMatchInfo	= BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().GetMatchingInfo();
			if(cMatchInfo != null)
			{
				SendLog.SL_FreeArenaEnd(cMatchInfo.m_cAccount,
					m_bIsWin == true ? 1 : 0,
					(int)InGameLoader.m_cInGameMain.ElapsedPlayTime,
					m_nArenaPoint);
			}
		}
		else
		{
			cMatchInfo	= BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().GetMatchingInfo();
			if(cMatchInfo != null)
			{
				SendLog.SL_RankArenaEnd(cMatchInfo.m_cAccount,
				m_bIsWin == true ? 1 : 0,
				(int)InGameLoader.m_cInGameMain.ElapsedPlayTime);
			}
		}
		
		if(cMatchInfo != null)
			SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_ArenaEnd(m_bIsWin, cMatchInfo.m_cAccount.level);
	}
		
	#region 드랍아이템
	
	public override void updateDead(ref ObjectActor _cActor, Vector3 _vPos, bool _bAlly)
	{
		// Only ally deaths are shown: the hero icon drops to 0 HP against its full HP. Enemy
		// deaths do nothing here.
		if(_bAlly) // 캐릭터가 죽은 상황
		{
			 m_cHeroIconList.SetHeroHP(_cActor.m_nUIIconIndex, 0, (int)_cActor.fullHealthPoint);
		}
		else
		{
		}
	}
	#endregion
	
	/// <summary>
	/// 스킬 선택했을 때 하나의 캐릭터가 발동이 되지 못 할 때는 다른 캐릭터가 발동될 수 있도록 제어한다.
	/// </summary>
	/// <param name="_nIndex">스킬 UI 인덱스</param>
	/// <param name="_nFormation">진형</param>
	public override void OnSkill(int _nIndex, int _nFormation)
	{
		// Placement에서 Recovery로 넘어가면 스킬을 사용할 수 없다
		if (IsAbleSkillState() == false)
			return;
		
		// Searches current-wave allies in list order, skipping possessed ones and other
		// formations. The first actor whose OnSkill succeeds ends the search, so a failed cast
		// passes to the next actor of the same formation.
		foreach (ObjectActor cActor in m_cActorAllyList[m_nCurAllyWaveStats])
		{
			// 소환수가 빙의한 상태
			if(cActor.m_bIsEmployed == true)
				continue;
				
			if (cActor.m_cInvenHeroInfo.m_nFormation != _nFormation)
				continue;

			if (cActor.OnSkill(_nIndex) == true)
				break;
		}
	}
	
	/// <summary>
	/// Only the base cleanup runs.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
	}

}
