/*
 * Drives one in-game character: Awake builds the helper objects, the knockback tween arguments and
 * the condition-value slots, then init (after base.init) copies a material, finds effect nodes,
 * caches collider bounds and loads the grace and weapon effects. CreateHP_Plane attaches the HP
 * bar and the condition progress bar. Each frame, Update runs death fading, world-boss knockback
 * easing, HP bar refresh, special movement and colour blinking, while updateObject calls move and,
 * for monsters, the AI. move turns MOVE_SPEED into a per-frame step along the transform's right
 * axis, and CheckMoveAble clamps the actor to the arena limits.
 */
using UnityEngine;
using System;
using COMMONTYPE;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 캐릭터의 실제 행동을 정의한 컴포넌트
/// </summary>
public partial class ObjectActor : BaseObject
{
    /// <summary>
    /// The getter returns the plane that CreateHP_Plane loads into m_cHPPlane; the setter ignores
    /// the assigned value and only refreshes the bar through updateHPBar.
    /// </summary>
    public HP_Plane updateHP_Plane
    {
        get { return m_cHPPlane; }
        set { updateHPBar(); }
    }

    #region : Get/Set

    #region BOOL ACTOR STATE

    /// <summary>
    /// 충돌 데미지를 받는 상태인가?
    /// </summary>
    public bool IsCollisionDamageCheck()
    {
        // Any isIlseom value other than -1 blocks damage. The checks run in order (isIlseom,
        // isPull, isTeleportAttack), and true comes back only when none of them holds.
        if (isIlseom != -1)
        {
            // 이동 및 충돌 무시 진입
            return false;
        }

        if (isPull)
        {
            // 끌려오는 중엔 데미지 무시
            return false;
        }

        if (isTeleportAttack)
        {
            // 순간이동 시전 중엔 데미지 무시
            return false;
        }

        return true;
    }

    /// <summary>
    /// 이동제어를 하는 바디가 충돌 반응하는가?
    /// </summary>
    public bool IsCollisionMoveableCheck()
    {
        // Only isIlseom gates movement collision here; being pulled or teleport-attacking still
        // lets the moving body react, unlike IsCollisionDamageCheck.
        if (isIlseom != -1)
        {
            // 일섬 진입중에는 충돌 무시
            return false;
        }

        return true;
    }
    #endregion

    /// <summary>
    /// 스킬홀딩 Process 중복 대응
    /// </summary>
    public virtual void SkillProcess(ref SkillInfo _cSkillInfo, ref List<ObjectActor> _listTarget, bool _bUsedBubbleSpeech)
    {
        // The skill is marked in use only when SetSkillAnimation reports true. The info is stored
        // after that call, so any change SetSkillAnimation made through ref is what m_cSkillInfo
        // keeps.
        m_bIsUseSkill = SetSkillAnimation(ref _cSkillInfo) == true;

        m_cSkillInfo = _cSkillInfo;
    }

    /// <summary>
    /// 보스류의 Sprtie Top&Bottom 갱신을 위해 따로 Ref를 잡아서 갱신을 시키려고
    /// </summary>
    public UpdateHealthPoint updateHealthPoint
    {
        get { return m_cUpdateHPBar; }
        set
        {
            // Only a null assignment disables the component currently held; a non-null value is
            // enabled and immediately refreshed through updateHPBar.
            if (value == null)
            {
                if (m_cUpdateHPBar != null)
                    (m_cUpdateHPBar as Behaviour).enabled = false;
            }

            m_cUpdateHPBar = value;

            if (m_cUpdateHPBar != null)
            {
                (m_cUpdateHPBar as Behaviour).enabled = true;
                updateHPBar();
            }
        }
    }

    /// <summary>
    /// 캐릭터 현재 HP 셋팅 버프 적용 완료된 HPPoint
    /// </summary>
    public float healthPoint
    {
        // get : 버프 적용 완료된 HPPoint
        get { return m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT); }
        // Writes are ignored once the actor is flagged dead, is in the DEAD state, or already has
        // 0 or less HP, so this setter cannot revive. Otherwise the value is capped at max HP:
        // with max 500, setting 650 stores 500. Values below zero are not raised.
        set
        {
            // 가드
            if (m_bIsDead || getStats == eOBJECTACTORSTATS.DEAD || 0 >= m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT))
                return;

            m_cTotalAbilityInfo.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, Mathf.Min(value, m_cTotalAbilityInfo.m_fTotalHealthPoint));
        }
    }
    /// <summary>
    /// 캐릭터 최대 hp셋팅 버프 적용 완료된 hp
    /// </summary>
    public float fullHealthPoint
    {
        // m_fTotalHealthPoint is the cap the healthPoint setter uses; changing it here does not
        // lower the current HP that is already stored.
        get { return m_cTotalAbilityInfo.m_fTotalHealthPoint; }
        set { m_cTotalAbilityInfo.m_fTotalHealthPoint = value; }
    }
    #endregion

    #region : Awake
    /// <summary>
    /// Runs before init, so the helpers, tween hash and condition slots built here are ready when
    /// init and Update use them.
    /// </summary>
    private void Awake()
    {
        // 트윈 매니저 초기화
        iTween.Init(gameObject);

        // 오브젝트 트랜스폼 셋팅
        m_tmObjectTransform = gameObject.transform;

        // 행동 보조 객체들
        m_cStateMachine = new ActorStateMachine(this);
        m_cExceptionFunctions = new ObjectExceptionFunctions(this);
        m_cGameObjectPool = new ObjectActorGameObjectPool(this);
        m_cSpecialMovingController = new ActorSpecialMovingCotroller(this);

        bMoveableFreeFront = true;

        // Ease의 Delay 등옵션을 위한 해쉬
        m_knockBackHash = new Hashtable();
        m_knockBackHash.Clear();
        // iTween argument set for knockback: duration, target, zero delay, linear ease, and
        // completion/update callbacks invoked by method name on this gameObject. Vector3 is a
        // struct, so the "position" entry holds a boxed copy of m_vFinalPos as it is now; later
        // changes to the field do not show through this entry.
        m_knockBackHash.Add("time", Settings.TIME_KNOCK_BACK);
        m_knockBackHash.Add("position", m_vFinalPos);
        m_knockBackHash.Add("delay", 0f);
        m_knockBackHash.Add("oncompletetarget", gameObject);
        m_knockBackHash.Add("oncomplete", "onCompleteHandlerForEase");
        m_knockBackHash.Add("onupdatetarget", gameObject);
        m_knockBackHash.Add("onupdate", "onUpdateHandlerForEase");
        m_knockBackHash.Add("easetype", iTween.EaseType.linear);

        // 컨디션 값 타입별 초기화
        m_arrConditionValue = new object[(int)(eCONDITION_TOKEN.MAX)];
        // Every condition token gets a default that fits its type: int tokens get -1, null tokens
        // get null, float tokens get 0, and all others get false. A token that matches more than
        // one predicate takes the first match in this order.
        for (int i = 0; i < (int)eCONDITION_TOKEN.MAX; i++)
        {
            if(true == IsIntType_ConditionValue((eCONDITION_TOKEN)i))
            {
                m_arrConditionValue[i] = -1;
                continue;
            }
            if (true == IsNullType_ConditionValue((eCONDITION_TOKEN)i))
            {
                m_arrConditionValue[i] = null;
                continue;
            }
            if (true == IsFloatType_ConditionValue((eCONDITION_TOKEN)i))
            {
                m_arrConditionValue[i] = 0.0f;
                continue;
            }
            m_arrConditionValue[i] = false;
        }

        // 뎀지 이중초기화 방지
        for (int i = 0; i < m_bDamageUICount.Length; i++)
            m_bDamageUICount[i] = false;

        // 이동중단 여부
        m_bBlockMoving = false;

        // EFFECT CH_Body
        m_gObjEffectBody = Common.Util.getFindChild(this.gameObject, "CH_Body");
    }
    #endregion

    #region : Update
    /// <summary>
    /// Update
    /// </summary>
    private void Update()
    {
        // The death fade runs before the pause check, so it keeps updating while the game is
        // paused.
        UpdateDeadAlpha();
        
        // Pause, then the frame-rate throttle, cut off everything below, including knockback,
        // cooldowns and the HP bar.
        if (GlobalVariables.g_bIsPause)
            return;

        // Optimize
        if (!m_cFrameRateMgr.update(Time.deltaTime))
            return;

        // 보스 넉백
        if (GlobalVariables.g_eGameMode == eGAMEMODE.WORLD_BOSS && m_bIsKnockBackAble == true && m_eStats == eOBJECTACTORSTATS.KNOCKBACK)
        {
            // Progress is normalised so that it reaches 1 after TIME_KNOCK_BACK worth of time.
            // With TIME_KNOCK_BACK 0.5, timeScale 1 and 16 ms frames, each frame adds 0.032 and
            // the value passes 1 on the 32nd frame.
            m_fElapseKnockTime += Time.deltaTime * Time.timeScale * (1.0f / Settings.TIME_KNOCK_BACK);

            Vector3 vTemp = Position;

            // Only x is eased, with easeOutCubic from the origin to the goal; y and z keep their
            // current values.
            vTemp.x = Ease.Run(EaseType.easeOutCubic, m_vOriginPosition.x, m_vGoalPosition.x, m_fElapseKnockTime);

            Position = vTemp;

            // Past 1 the progress is reset and the state leaves KNOCKBACK, so this block stops
            // running, and then the same completion handler the iTween hash names is called.
            if (m_fElapseKnockTime > 1.0f)
            {
                m_fElapseKnockTime = 0.0f;
                m_eStats = eOBJECTACTORSTATS.UNKNOWN;
                onCompleteHandlerForEase();
            }
        }

        // 공통 쿨타임 갱신
        GlobalCoolUpdate();
        // 죽은 애니메이션 갱신
        if (m_bIsDeadPlayAni)
        {
            // The death timer only advances while the object is active. After 1 second, unless a
            // revival is in progress, the object is deactivated and this frame's HP bar and colour
            // work are skipped.
            if (gameObject.activeSelf)
            {
                m_fDeadPlayAniElapsedTime += Time.deltaTime;

                if ((m_fDeadPlayAniElapsedTime > 1.0f) && (m_bRevivalDirection == false))
                {
                    // 죽은 에니 모션 업데이트 중지
                    m_bIsDeadPlayAni = false;
                    // 죽인다
                    gameObject.SetActive(false);

                    m_fDeadPlayAniElapsedTime = 0.0f;

                    return;
                }
            }

        }
        // HP PLANE
        updateHPBar();

        // 특수 이동 갱신
        if (m_cSpecialMovingController != null) m_cSpecialMovingController.Update();

        #region : 캐릭터 사망 &저주 처리 색상 제어

        // Colour blinking runs only for an actor that is unchanged, not stealthed, alive and not
        // showing a damage colour; any one of these suppresses it.
        if (!isChange)
        {
            if (!isStealth)
            {
                if (this.healthPoint > 0.0f)
                {
                    if (!isDamageChange)
                    {
                        // 캐릭터 색(버프&상태이상) 처리
                        updateActorColorBlink();
                    }
                }
            }
        }
        #endregion

        // The speech bubble follows the actor only while both the message object and its transform
        // exist.
        if (m_cSkillActMsg != null)
        {
            if (m_tmSkillMsg != null)
            {
                m_cSkillActMsg.UpdateBubblePosition(this);
            }
        }
    }
    #endregion

    /// <summary> : 이벤트 버프 계산을 여기서 한번 작업해 주자 </summary>
    public void SetEventBuff()
    {
        // A fresh AbillityInfo collects only the event buffs, so earlier event values are not
        // added onto.
        AbillityInfo cBuffRate = new AbillityInfo();

        // Buff times are refreshed first so that GetValueByBuffType sees the current state;
        // expired or absent buffs give 0 or less and are skipped.
        BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().BuffTimeUpdate();

        for(int i = 0; i < (int)eEventBuffType.COUNT; i++)
        {
            int nValue = BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().GetValueByBuffType((eEventBuffType)i);

            if(nValue <= 0)
                continue;

            // Only INGAME_GOLD is mapped to an option, as GOLD_BONUS_PER; the other buff types
            // pass through without effect.
            switch((eEventBuffType)i)
            {
                case eEventBuffType.INGAME_GOLD:
                    cBuffRate.addOptionAbillity(ITEMTYPE.eOPTION.GOLD_BONUS_PER, nValue);
                    break;
            }
        }

        setBuffComplete(cBuffRate, true);
    }

    /// <summary> : HP PLANE 바 컨트롤 하는 트랜스폼 설정 </summary>
    public void SetHpBarTransform()
    {
        // If Rotation_root is not found, m_tmHPNode keeps whatever it held before.
        GameObject temp_Object = Common.Util.getFindChild(this.gameObject, "Rotation_root");

        if(temp_Object != null)
        {
            m_tmHPNode = temp_Object.transform;
        }
    }

    #region : init
    /// <summary>
    /// 초기화 매니저에서 초기화 처리
    /// </summary>
    public override bool init()
    {
        // Returns false when the base init fails, and later when Object_Root is missing, although
        // by that point the materials and effects are already set up.
        if (!base.init()) 
            return false;
        // 원위치
        m_bRevivalDirection = false;

        // 배우들 몬스터들은 애니메이션 이벤트가 transform.FInd("_kokoman") 이곳에 붙어있다
        GameObject pParentGO = Common.Util.getFindChild(this.gameObject, "_kokoman");

        // 재질 먼저 찾아보고 없으면 찾아본다
        m_mrs = gameObject.GetComponentsInChildren<Renderer>(true);

        // The material is taken first from the _kokoman child, where the animation events live.
        // Instantiate makes a copy and assigns it back, so colour changes affect only this actor.
        if (pParentGO != null)
        {
            // 재질 복사
            if (pParentGO.renderer != null)
            {
                if (pParentGO.renderer.material != null)
                {
                    m_material = Instantiate(pParentGO.renderer.material) as Material;

                    if (m_material != null)
                    {
                        if (pParentGO != null)
                        {
                            pParentGO.renderer.material = m_material;
                        }
                    }
                }
            }
        }

        // Fallback: the first child renderer whose material name does not contain "Player_Shadow"
        // is copied, so the shadow is never the tinted material.
        if (m_material == null && m_mrs != null)
        {
            for (int i = 0; i < m_mrs.Length; i++)
            {
                if (m_mrs[i].material != null)
                {
                    if (!m_mrs[i].material.name.Contains("Player_Shadow"))
                    {
                        // 재질 복사
                        m_material = Instantiate(m_mrs[i].material) as Material;

                        if (m_material != null)
                        {
                            m_mrs[i].material = m_material;
                            break;
                        }
                    }
                }
            }
        }


        // 얼굴 겟또
        m_cFacial = gameObject.GetComponent<ObjectChangeFacial>();

        // 캐릭터의 원래 y값 저장
        m_fCharacterOriginY = m_tmObjectTransform.position.y;

        // 원래 색 저장
        if (m_material != null)
        {
            // The stored original colour is forced opaque, whatever alpha the material had.
            m_colOrigin = m_material.color;
            m_colOrigin.a = 1.0f;
        }

        // 눈 이팩트 노드 찾기
        foreach (Transform target in gameObject.transform.GetComponentsInChildren<Transform>())
        {
            // Without includeInactive, GetComponentsInChildren skips inactive children. If several
            // nodes share a name, the last one visited wins.
            if (target.name.Equals("Ap_Bip_Head_Eff"))
            {
                m_tmObjectEyeNode = target;
            }

            if (target.name.Equals("Ap_Bip_Body_Eff"))
            {
                m_tmObjectBodyNode = target;
            }
        }

        m_gObjEffectWeapon = Common.Util.getFindChild(this.gameObject, "pxMesh_All");

        // CH_Body's local scale is set to the inverse of its parent's scale, so effects under it
        // cancel that parent's scaling: a parent scale of 2 gives 0.5. World raid bosses skip this
        // step.
        if (m_eActorType != eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS)
        {
            if (m_gObjEffectBody != null)
            {
                Vector3 vScale = m_gObjEffectBody.transform.localScale;
                vScale.x = 1.0f / m_gObjEffectBody.transform.parent.localScale.x;
                vScale.y = 1.0f / m_gObjEffectBody.transform.parent.localScale.y;
                vScale.z = 1.0f / m_gObjEffectBody.transform.parent.localScale.z;

                m_gObjEffectBody.transform.localScale = vScale;
            }
        }

        // 타워면 뒤집기 제외
        if (m_eHeroType != eACTOR_INGAME_TYPE.TOWER)
        {
            // The flip depends on which side the actor is on; towers are never flipped.
            objectInverse(m_bIsAlly);
        }

        // grace 넣기
        {
            // The grace effect is loaded under CH_Body only when that node exists and the resource
            // path is non-empty.
            var strPath = m_cCharInfo.getResPath((int)eCHARACTER_PART.GRACE);

            if (m_gObjEffectBody != null && strPath != null)
            {
                if (0 < strPath.Length)
                {
                    Debug.Log(strPath);
                    m_gObjCH_BodyOriginEffect = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEffectBody, strPath);
                }
            }
        }

        // 무기 이펙트 넣기
        {
            // The weapon effect goes under pxMesh_All, using the same non-empty path rule as the
            // grace effect.
            var strPath = m_cCharInfo.getResPath((int)eCHARACTER_PART.WEAPON);

            if (m_gObjEffectWeapon != null && strPath != null)
            {
                if (0 < strPath.Length)
                {
                    Debug.Log(strPath);
                    var obj = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEffectWeapon, strPath);
                }
            }
        }

        // 움직임시 바닥 이팩트 생성
        if (m_eHeroType != eACTOR_INGAME_TYPE.TOWER)
        {
            createMoveDust(false);
        }

        // 이팩트가 붙을 부모 오브젝트 검색
        m_gObjEffectParent = GameObject.Find("Object_Root");

        // 이팩트는 실행 시킨 곳의 부모에 이팩트가 붙어있어서 이팩트가 있는 곳에서 빼서 Object쪽으로 옮긴다
        if (m_gObjEffectParent == null)
        {
            // 큰일남 이거 검색 실패
            if (Application.loadedLevelName != "1_Chapter_1_Stage_2_Night")
                Debug.LogError("몸체를 실는곳이 갱기렸어요~");
            // Effects are reparented under Object_Root, so init fails when it is missing.
            return false;
        }

        // 투사체를 날릴 Y값 설정
        m_fProjectilePosY = m_bIsAlly ? (Position.y + 0.3f + 0.1f) : 0.2f;

        // 캐릭터 충돌처리용 변수설정
        SphereCollider cTempCollider = gameObject.GetComponent<SphereCollider>();
        // The sphere's centre and radius are cached as x-axis bounds, and then the collider itself
        // is disabled.
        if (cTempCollider != null)
        {
            // 뒤집혀 있으면
            if (m_bIsInverse == true)
            {
                // Example with centre.x 0.5 and radius 1. Not inverted: front 1.5, back -0.5,
                // centre 0.5. Inverted: front -1.5, back 0.5, and the centre is -0.5 unless
                // m_bNeedRotation keeps it at 0.5.
                if (m_bNeedRotation == false)
                    m_fColliderCenter = -cTempCollider.center.x;
                else
                    m_fColliderCenter = cTempCollider.center.x;

                m_fColliderRadius = cTempCollider.radius;
                m_fColliderFrontBound = -cTempCollider.center.x - cTempCollider.radius;
                m_fColliderBackBound = -cTempCollider.center.x + cTempCollider.radius;
            }
            else
            {
                m_fColliderCenter = cTempCollider.center.x;
                m_fColliderRadius = cTempCollider.radius;
                m_fColliderFrontBound = cTempCollider.center.x + cTempCollider.radius;
                m_fColliderBackBound = cTempCollider.center.x - cTempCollider.radius;
            }
            cTempCollider.enabled = false;
        }
        // 어벤들 확인합니다~
        MonsterInfo cMonsterInfo = (m_cCharInfo as MonsterInfo);
        // Avatar grade and enchant come from the monster info, or else from the inventory hero; if
        // neither exists, the previous values stay.
        if (cMonsterInfo != null)
        {
            m_eAvatarGrade = cMonsterInfo.m_eGrade;
            m_nAvatarEnchant = cMonsterInfo.m_nEnchant;
        }
        else if (m_cInvenHeroInfo != null)
        {
            m_cInvenHeroInfo.getEquipAvatarGrade(out m_eAvatarGrade, out m_nAvatarEnchant);
        }

        if (m_arrElementDamage == null)
        {
            // One slot per element option, inclusive of both ends, and every slot is zeroed on
            // each init.
            m_arrElementDamage = new int[(int)ITEMTYPE.eOPTION.ELEMENT_END - (int)ITEMTYPE.eOPTION.ELEMENT_START + 1];
        }
        for (int i = 0; i < m_arrElementDamage.Length; i++)
        {
            m_arrElementDamage[i] = 0;
        }
        // 원거리 캐릭터 애니메이션 이벤트 형식으로 나가도록 수정
        // Bezier & lighting ----> _kokoman
        animeSetEvent();

        // Allies take a knockback distance from the table indexed by class; enemies always use
        // 1.0.
        if (m_bIsAlly == true)
            m_fKnockbackDistance = Settings.KNOCK_BACK_DISTANCE[(int)m_cCharInfo.m_eClassType];
        else
            m_fKnockbackDistance = 1.0f;

        return true;
    }
    #endregion

    /// <summary>
    /// Hp바 만들어라
    /// </summary>
    public void CreateHP_Plane(bool _bBoss)
    {
        // HP_Plane
        {
            int nIndex = (int)AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GAME_UI;

            GameObject pkParent;

            // The bar hangs from the HP node when there is one, otherwise from the actor root.
            if (HPNode != null)
            { pkParent = HPNode.gameObject; }
            else
            { pkParent = this.gameObject; }

            string strClassName;
            if (false == _bBoss)
                strClassName = "Prefabs/InGame/Object/HP_Plane";
            else
                strClassName = "Prefabs/InGame/Object/HP_Plane_Boss";

            //  인게임 말구 인벤, HUD
            string strFunctionName = "Awake";

            GameObject pkObject = Common.Util.LoadGameObjectWithScript<HP_Plane>((AssetBundleManager.eASSETBUNDLE_KEY)nIndex, out m_cHPPlane, pkParent, strClassName, strFunctionName, true);

            if (m_cHPPlane != null)
            {
                m_eElementType = BaseListManager<DamageAttributeManager, DamageAttributeInfo, int>.getInstance().GetLastAttributeNormalDamage(this);

                bool bCriticalUI = true;
                // Enemy boss bars hide critical UI in WEEK_RAID and WORLD_BOSS modes; every other
                // bar shows it.
                if (m_bIsAlly == false && GlobalVariables.g_eGameMode == eGAMEMODE.WEEK_RAID && _bBoss == true)
                {
                    bCriticalUI = false;
                }
                else if (m_bIsAlly == false && GlobalVariables.g_eGameMode == eGAMEMODE.WORLD_BOSS && _bBoss == true)
                {
                    bCriticalUI = false;
                }

                // The avatar frame is shown for world raid bosses and for the GILGAMESH class.
                bool bAvatarFrame = m_eActorType == eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS || m_cCharInfo.m_eClassType == eCLASS.GILGAMESH;
                // Allies init with the ally flag and no boss or avatar frame. Non-boss avatar
                // monsters are shown as HERO type. Every other case uses the actor's own type.
                if (m_bIsAlly == true)
                {
                    m_cHPPlane.Init(true, m_eHeroType, m_eElementType, false, false, bCriticalUI);
                }
                else if (m_cCharInfo is MonsterInfo)
                {
                    MonsterInfo Info = m_cCharInfo as MonsterInfo;
                    if (Info != null)
                    {
                        if (Info.IsAvatarMonster && _bBoss == false)
                        {
                            m_cHPPlane.Init(false, eACTOR_INGAME_TYPE.HERO, m_eElementType, _bBoss, bAvatarFrame, bCriticalUI);
                        }
                        else
                        {
                            m_cHPPlane.Init(false, m_eHeroType, m_eElementType, _bBoss, bAvatarFrame, bCriticalUI);
                        }
                    }
                    else
                    {
                        m_cHPPlane.Init(false, m_eHeroType, m_eElementType, _bBoss, bAvatarFrame, bCriticalUI);
                    }
                }
                else
                {
                    m_cHPPlane.Init(false, m_eHeroType, m_eElementType, _bBoss, bAvatarFrame, bCriticalUI);
                }

                // 타워면 뒤집기 제외
                if (m_eHeroType != eACTOR_INGAME_TYPE.TOWER)
                {
                    // The bar's x and y are divided by the absolute actor scale so the bar is not
                    // stretched or mirrored along with the body. Actor scale (2,-2,1) turns a bar
                    // of (1,1,1) into (0.5,0.5,1); z is always reset to 1.
                    Vector3 vMyScale = gameObject.transform.localScale;
                    m_cHPPlane.gameObject.transform.localScale = new Vector3(
                    m_cHPPlane.gameObject.transform.localScale.x / Mathf.Abs(vMyScale.x),
                    m_cHPPlane.gameObject.transform.localScale.y / Mathf.Abs(vMyScale.y),
                    1.0f);
                }

                // hp바 값, 위치 업데이트
                if (HPNode == null)
                {
                    // Without an HP node, the bar is given the actor's world position to place
                    // itself.
                    Vector3 vPosition = m_tmObjectTransform.position;
                    m_cHPPlane.HpNodeIsNull(ref vPosition);
                }
            }
        }
        {
            // The condition progress bar is created under the actor root even when the HP plane
            // failed to load.
            int nIndex = (int)AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GAME_UI;
            GameObject pkParent = this.gameObject;
            string strClassName = "Prefabs/InGame/Object/ConditionProgress_Plane";
            //  인게임 말구 인벤, HUD
            string strFunctionName = "Awake";

            GameObject pkObject = Common.Util.LoadGameObjectWithScript<ConditionProgress_Plane>((AssetBundleManager.eASSETBUNDLE_KEY)nIndex, out m_cConditionProgressPlane, pkParent, strClassName, strFunctionName, true);

            if (m_cConditionProgressPlane != null)
            {
                m_cConditionProgressPlane.Init(this);
            }
        }
    }

    /// <summary> : 이동 사운드 중지 </summary>
    public void MoveSoundStop()
    {
        if (m_asMoveSound != null)
        { m_asMoveSound.Stop(); }
    }

    /// <summary> : 아군 몸체에 IFF 벨트 넣기 </summary>
    public void createIFFBelt()
    {
        // Only allies that have a CH_Body node get the belt, scaled down to 0.7.
        if (!m_bIsAlly) return;
        if (m_gObjEffectBody == null) return;

        var obj = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjEffectBody, InGameLoader.PATH_IFF_BELT_ALLY);
        if (obj != null)
            obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    }

    /// <summary> : 캐릭터 능력치를 업데이트한다 </summary>
    public void setCharacterAbility(ref CharacterBase _CharacterBase)
    {
        // Resets m_cAbillityInfo and reloads it from the character data; m_cTotalAbilityInfo,
        // which the HP properties read, is not touched here. Nothing happens when the info object
        // is null.
        if (m_cAbillityInfo != null)
        {
            m_cAbillityInfo.init(true);
            m_cAbillityInfo.setBasicAbillity(_CharacterBase);
        }
    }

    /// <summary> : Basic Abillity 수정 </summary>
    public void setBasicAbillity(ITEMTYPE.eOPTION _eOptionType, float _fValue)
    {
        if (m_cAbillityInfo != null)
        {
            m_cAbillityInfo.setStatValue(_eOptionType, _fValue);
        }
    }

    /// <summary>
    /// 캐릭터 타입에 따른 구분 업데이트
    /// </summary>
    public override void updateObject()
    {
        // 캐릭터 이동
        move();

        // 몬스터의 동작
        if (m_eHeroType == eACTOR_INGAME_TYPE.MONSTER)
        {
            // The AI runs only for monsters that have an AI manager and whose attack events are
            // currently allowed.
            if (m_cAIProcessManager != null)
            {
                if (IsAtkEventAble())
                {
                    m_cAIProcessManager.AIUpdate();
                }
            }
        }
    }

    /// <summary> : 원거리 대응 이벤트로 인한 공격용 업데이트 처리 </summary>
    protected virtual bool UpdateAtkProcess()
    {
        // A true result tells move that this frame was spent on attacking, so no step is taken.
        if (GlobalVariables.g_bSpecialDirectionTiming)
            return false;

        AttackTimer += Time.deltaTime * Time.timeScale;

        if (m_bIsAttackMotion)
        {
            // The attack interval is 100 / ATTACK_SPEED: speed 100 gives 1 s and 200 gives 0.5 s.
            // With speed 0 the interval is infinite and no attack starts. When the interval is
            // reached, Attack_001 plays and the timer resets. Once the timer passes twice the
            // interval, the flags clear, and on the next frame the attack replays, so one cycle
            // takes about two intervals.
            float fTestTime = 100.0f / m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED);
            if (AttackTimer >= fTestTime)
            {
                // 공격 모션 셋중
                if (!m_bSkillAnimation)
                {
                    // 컨디션 시작 및 이팩트
                    m_bSkillAnimation = true;
                    bool bAni = playAnimation(eANIMATIONCLIP.Attack_001);
                    // 공격 모션 시작시 AttackTimer 리셋
                    AttackTimer = 0.0f;
                }
                // 렌지일때 원거리 그래픽 지우기 타이밍
                else if (AttackTimer > (fTestTime + fTestTime))
                {
                    m_bSkillAnimation = false;
                    m_bIsUseSkill = false;
                }
                m_bAtkStart = true;
            }
            return true;
        }
        // 공격시작
        // 공격 모션 끝나면 다음 이동까지 대기
        if (m_bAtkStart)
        {
            // After the attack motion ends, the actor waits RANGE_ACTOR_ATK_MOVE_GAP seconds
            // before it may move again.
            m_fElapseGapTime += Time.deltaTime;

            // 시간이 넘어갈 경우
            if (m_fElapseGapTime > Settings.RANGE_ACTOR_ATK_MOVE_GAP)
            {
                m_bAtkStart = false;
                m_fElapseGapTime = 0f;
            }
            return true;
        }
        return false;
    }

    #region : 이동 처리

    /// <summary>
    /// This uses the same frame-rate manager as Update, so a throttled frame skips movement
    /// entirely.
    /// </summary>
    public override void move()
    {
        // Optimize
        if (!m_cFrameRateMgr.update(Time.deltaTime))
            return;

        // 스킬 이펙트 생성 타이밍일 경우
        if (isChangeToRange)
        {
            if (UpdateAtkProcess())
                return;
        }


        // A non-moveable actor is still clamped through CheckMoveAble before the method returns.
        if (!IsMoveAble())
        {
            CheckMoveAble();
            return;
        }

        float pkTemp = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.MOVE_SPEED);

        bool bInverse = m_bIsInverse;

        if (m_cSpecialMovingController != null)
        {
            switch (m_cSpecialMovingController.MovingType())
            {
                // Critical and rising-reset movement zero the speed, which the 0.02 floor below
                // turns into a tiny step. A back-jump skill reverses the direction.
                case ENUM_MOVING_TYPE.CRITICAL:
                case ENUM_MOVING_TYPE.RISINGRESET:
                    pkTemp = 0;
                    break;
                case ENUM_MOVING_TYPE.BACK_JUMP_SKILL:
                    bInverse = !bInverse;
                    break;
            }
        }

        // Speed is scaled by 0.01 with a floor of 0.02: MOVE_SPEED 150 gives 1.5 units per second,
        // and 0 gives 0.0002.
        m_fCalcMoveSpd = Mathf.Max(0.02f, pkTemp) * 0.01f;

        // Inverted actors move along +right and the others along -right; the Min caps the speed at
        // 500.
        m_vFinalPos = m_tmObjectTransform.right * (bInverse ? 1 : -1) *
            Mathf.Min(500, m_fCalcMoveSpd);
        // 목표 위치

        m_vFinalPos *= ((int)(Time.deltaTime * 1000) / 1000f) * Time.timeScale;

        #region : 화면 아웃 처리

        // The bounds check uses the current position, not the step about to be taken; when
        // blocked, running tweens stop and no translation happens.
        if (!CheckMoveAble())
        {
            // 타임 이징 없이 그냥 멈춘다
            iTween.Stop(gameObject);
            return;
        }
        #endregion

        // 위치 갱신
        m_tmObjectTransform.Translate(m_vFinalPos, Space.World);

        // 특화 zoom in 관련된 정보
        m_bIsZoomInArea = Mathf.Abs(m_tmObjectTransform.position.x) < 4;
    }

    /// <summary>
    /// max check
    /// </summary>
    private bool CheckMoveAble()
    {
        //날아가는 중이므로 무시한다.
        if (m_bIsKnockBackAble == false)
            return false;

        //업데이트 마지막 부분이동할 수 없으니 강제로 위치 잡아줌
        bool bAbleCol = false;
        // bAbleCol marks the outer arena wall at DIST_BLOCK; bMaxCol marks the MAX_MOVEABLE_X
        // limit.
        bool bMaxCol = false;

        // 목표 충돌 길이
        float fFuturePositionX = m_tmObjectTransform.position.x + m_fColliderCenter;
        // The leading edge is the collider centre pushed by half the radius toward the facing
        // side, not by the full radius.
        float fColliderRadiusHalf = m_fColliderRadius * 0.5f;

        if (isInverse)
        {
            fFuturePositionX -= fColliderRadiusHalf;
            if (m_tmObjectTransform.position.x <= -InGameMainBase.DIST_BLOCK ||
                fFuturePositionX > InGameMainBase.DIST_BLOCK)
            {
                bAbleCol = true;
                if (isHorror)
                    m_bBlockMoving = true;
            }
            else if (m_tmObjectTransform.position.x < MAX_MOVEABLE_X)
            {
                bMaxCol = true;
            }
        }
        else
        {
            fFuturePositionX += fColliderRadiusHalf;
            if (m_tmObjectTransform.position.x >= InGameMainBase.DIST_BLOCK ||
                fFuturePositionX < -InGameMainBase.DIST_BLOCK)
            {
                bAbleCol = true;
                if (isHorror)
                    m_bBlockMoving = true;
            }
            else if (m_tmObjectTransform.position.x > MAX_MOVEABLE_X)
            {
                bMaxCol = true;
            }
        }

        if (bAbleCol || bMaxCol)
        {
            if (bAbleCol)
            {
                // Snapping is by the sign of x: the actor is placed half a radius inside whichever
                // wall it crossed, at ±(DIST_BLOCK - radius / 2).
                if (m_tmObjectTransform.position.x > 0f)
                {
                    m_tmObjectTransform.position = new Vector3(InGameMainBase.DIST_BLOCK - fColliderRadiusHalf,
                        m_tmObjectTransform.position.y, m_tmObjectTransform.position.z);
                }
                else
                    m_tmObjectTransform.position = new Vector3(-InGameMainBase.DIST_BLOCK + fColliderRadiusHalf,
                        m_tmObjectTransform.position.y, m_tmObjectTransform.position.z);
            }
            else if (bMaxCol)
                m_tmObjectTransform.position = new Vector3(MAX_MOVEABLE_X,
                    m_tmObjectTransform.position.y, m_tmObjectTransform.position.z);

            // This tests max HP, not current HP; an actor with a zero maximum that is not reviving
            // is deactivated here.
            if(fullHealthPoint <= 0.0f && !m_bRevivalDirection)
                gameObject.SetActive(false);

            // The state becomes IDLE when movement is blocked and MOVE otherwise, and false tells
            // the caller not to translate.
            if (m_bBlockMoving)
                setStats(eOBJECTACTORSTATS.IDLE);
            else
                setStats(eOBJECTACTORSTATS.MOVE);

            return false;
        }

        // Under horror the block flag stays set even when the actor is back inside the bounds.
        if (!isHorror)
            m_bBlockMoving = false;

        return true;
    }
    #endregion

    public void processDodge()
    {
        // Dodging is only a switch of the state machine; all dodge behaviour comes from the DODGE
        // state.
        m_cStateMachine.SetState(eSTATE.DODGE);
    }
}
