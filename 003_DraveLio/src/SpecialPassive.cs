/*
 * Runs one conditional passive skill for one actor. SetSkillInfo picks one condition handler from
 * the skill's special-passive type. Event code then calls CheckSpecialPassive with the type (and
 * sometimes an actor), while Update polls six state-based types every frame during play. When a
 * handler's condition holds, it collects targets through SkillTargetCategorization.SetApplyTarget
 * into m_listTarget and attaches SkillBuffDeBuffPassive components through SetSkillBuffDebuff. The
 * state-based handlers undo the effect with ClearBuffDebuff when the condition stops holding.
 * m_listTarget is shared state: several handlers treat a null list as "not yet applied".
 */
using System;
using System.Collections.Generic;
using COMMONTYPE;

/// <summary>
/// 특수 스킬 로직 함수
/// </summary>

public class SpecialPassive : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Handler signature. Element 0 is always the eSPECIAL_PASSIVE_TYPE, and
    /// HP_LOW_SUCCESS_BY_ATTACK also reads an ObjectActor at element 1.
    /// </summary>
    public delegate bool InvokeSpecialPassive(params object[] _arglist);

    /// <summary>
    /// Stays null until SetSkillInfo maps a known type to a handler; CheckSpecialPassive treats
    /// null as "nothing to run".
    /// </summary>
    public InvokeSpecialPassive m_delFunc;   // 특수 스킬 로직 함수
    public ObjectActor m_cActor;    // 특수 스킬 시전자
    /// <summary>
    /// Targets of the last application. Several handlers apply only while this is null, and
    /// ClearBuffDebuff sets it back to null, so its null state acts as an on/off latch.
    /// </summary>
    public List<  ObjectActor  > m_listTarget;    // 특수 스킬 타겟
    private SkillInfo m_cSkillInfo; // 특수 스킬 정보

    /// <summary>
    /// Caster-side buff component, created lazily and reused only on the SetSkillBuffDebuff path
    /// that passes no target list.
    /// </summary>
    private SkillBuffDeBuffPassive m_cBuff;

    /// <summary>
    /// 스킬 셋
    /// </summary>
    /// <param name="_cSkillInfo"></param>
    /// <param name="_cActor"></param>
    public void SetSkillInfo(SkillInfo _cSkillInfo, ObjectActor _cActor)
    {
        // SetSkillInfo must run before the first Update, because Update reads m_cSkillInfo without
        // a null check.
        m_cActor = _cActor;
        m_cSkillInfo = _cSkillInfo;
        // Writes the caster onto the SkillInfo object itself, so the same instance passed by ref
        // to SetApplyTarget and the buff components carries its owner.
        m_cSkillInfo.m_cActor = _cActor;

        // A type with no case here leaves m_delFunc null; the next CheckSpecialPassive call then
        // destroys this component.
        switch(m_cSkillInfo.m_eSpecialPassiveType)
        {
            case eSPECIAL_PASSIVE_TYPE.KILL_SUCCESS: //처치성공
                m_delFunc = Kill_Success;
                break;
            case eSPECIAL_PASSIVE_TYPE.CHECK_HP: //사시나무, 치유의바람, 악마처럼(자신)
                m_delFunc = Check_HP;
                break;
            case eSPECIAL_PASSIVE_TYPE.MELEE_COLLISION: //근접방해(적에게부터 받는 스택, 이펙트)
                m_delFunc = Melee_Collision;
                break;
            case eSPECIAL_PASSIVE_TYPE.ALIVE_ALLY_HIGH: //연대기둥(자신)
                m_delFunc = Alive_Ally_High;
                break;
            case eSPECIAL_PASSIVE_TYPE.HP_LOW_SUCCESS_BY_ATTACK: //의리(자신혹은 적의 체력비율이 %이하일경우 스택 및 이펙트셋)
                m_delFunc = HP_Low_Success_ByAttack;
                break;
            case eSPECIAL_PASSIVE_TYPE.KNIGHT_WITHOUT: //약점간파(기사없을경우 이펙트셋)
                m_delFunc = Knight_Without;
                break;
            case eSPECIAL_PASSIVE_TYPE.NORMAL_MONSTER_HIT: //가브리엘의횃불(일반몬스터에게 적중당함경우 이펙트셋)
                m_delFunc = Normal_Monster_Hit;
                break;
            case eSPECIAL_PASSIVE_TYPE.SPECIAL_PROJECTILE: //윌의전설(확률)
                m_delFunc = Special_Projectile;
                break;
            case eSPECIAL_PASSIVE_TYPE.ALIVE_ENEMY: //이펙트셋(아군(경우 참,거짓),적)
                m_delFunc = Alive_Enemy;
                break;
            case eSPECIAL_PASSIVE_TYPE.CHECK_HP_ALLY: //이펙트셋(아군(경우 참,거짓),적)
                m_delFunc = Check_HP_Ally;
                break;
            case eSPECIAL_PASSIVE_TYPE.ALIVE_ALLY_LOW: //이펙트셋(아군(경우 참,거짓),적)
                m_delFunc = Alive_Ally_Low;
                break;
            case eSPECIAL_PASSIVE_TYPE.EXIST_ROGUE: //도적 생존시
                m_delFunc = Exist_Rogue;
                break;
            case eSPECIAL_PASSIVE_TYPE.ALLY_DEAD: //아군 사망시
                m_delFunc = Ally_Dead;
                break;

        }

    }

    /// <summary>
    /// 실행조건을 만족하는지 체크하고 실행한다.
    /// _logictype에 따른 인자 묶음이 들어온다.
    /// </summary>
    /// <param name="_arglist">실행조건 체크에 필요한 인자</param>
    /// <returns>실행여부</returns>
    public bool CheckSpecialPassive(params object[] _arglist)
    {
        // No handler means the skill type is unsupported or SetSkillInfo never ran; the component
        // removes itself rather than staying attached with nothing to do.
        if (m_delFunc == null)
        {
            UnityEngine.Object.Destroy(this);
            return false;
        }
        // Returns the handler's result. Most handlers return true once the type check passes,
        // whether or not anything was applied; Special_Projectile returns whether its roll
        // succeeded.
        return m_delFunc(_arglist);
    }

    /// <summary>
    /// Polls the state-based conditions each frame so buffs can switch on and off as the battle
    /// changes. The event-driven types are left to CheckSpecialPassive callers.
    /// </summary>
    private void Update()
    {
        // Polling stops outside the PLAY state and during wave transitions, so live counts and HP
        // ratios are not read while they are in flux.
        if (GlobalVariables.g_eInGameState != eINGAMESTATS.PLAY)
            return;

        if (GlobalVariables.g_bIsMovingWave)
            return;

        // Each polled call passes the skill's own type as the single argument, so the handler's
        // type check always passes here.
        switch (m_cSkillInfo.m_eSpecialPassiveType)
        {
            case eSPECIAL_PASSIVE_TYPE.ALIVE_ALLY_HIGH: //연대기둥(자신)
                Alive_Ally_High(m_cSkillInfo.m_eSpecialPassiveType);
                break;
            case eSPECIAL_PASSIVE_TYPE.KNIGHT_WITHOUT: //약점간파(기사없을경우 이펙트셋)
                Knight_Without(m_cSkillInfo.m_eSpecialPassiveType);
                break;
            case eSPECIAL_PASSIVE_TYPE.ALIVE_ENEMY: //이펙트셋(아군(경우 참,거짓),적)
                Alive_Enemy(m_cSkillInfo.m_eSpecialPassiveType);
                break;
            case eSPECIAL_PASSIVE_TYPE.CHECK_HP_ALLY: //이펙트셋(아군(경우 참,거짓),적)
                Check_HP_Ally(m_cSkillInfo.m_eSpecialPassiveType);
                break;
            case eSPECIAL_PASSIVE_TYPE.ALIVE_ALLY_LOW: //이펙트셋(아군(경우 참,거짓),적)
                Alive_Ally_Low(m_cSkillInfo.m_eSpecialPassiveType);
                break;
            case eSPECIAL_PASSIVE_TYPE.EXIST_ROGUE: //도적 생존시
                Exist_Rogue(m_cSkillInfo.m_eSpecialPassiveType);
                break;
        }
    }

    #region 조건 함수
    /// <summary>
    /// 1. [111] 처치성공
    /// </summary>
    /// <param name="_arglist">eSPECIAL_PASSIVE_TYPE</param>
    /// <returns></returns>
    private bool Kill_Success(params object[] _arglist)
    {
        // The three guards shared by every handler: a null array, a null first element, or a
        // mismatched type returns false without touching targets.
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.KILL_SUCCESS)
            return false;

        if (m_listTarget == null)
            m_listTarget = new List<ObjectActor>();

        // SetApplyTarget receives the list by ref and fills it. Each call here re-collects targets
        // and applies the buff again, with no latch.
        SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);

        // Every handler passes a list, so SetSkillBuffDebuff always takes its per-target branch
        // from this class.
        SetSkillBuffDebuff(true, m_listTarget);
        sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
        return true;
    }

    /// <summary>
    /// 2. [112] 지정한(자신)체력 이하일경우
    /// </summary>
    /// <param name="_arglist">eSPECIAL_PASSIVE_TYPE, this</param>
    /// <returns></returns>
    private bool Check_HP(params object[] _arglist)
    {
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.CHECK_HP)
            return false;

        // The invoke value is in thousandths of the HP ratio. For example, 300 becomes 0.3, so the
        // condition holds when the caster is at 30% HP or less.
        bool bCondition = m_cActor.CurrentHPProb <= (float)(m_cSkillInfo.m_nInvokePassiveValue / 1000.0f);

        // Heal-over-time buffs are latched: they are applied once when the condition first holds
        // and stay until ClearBuffDebuff runs after HP rises above the threshold.
        if (null != m_cSkillInfo.m_cBuffInfo && m_cSkillInfo.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.DOT_HEAL_PER)
        {
            if (bCondition)
            {
                // Allocating the list here also arms the latch, so later frames with the condition
                // still true do nothing.
                if (m_listTarget == null)
                {
                    m_listTarget = new List<ObjectActor>();


                    SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);
                    SetSkillBuffDebuff(true, m_listTarget);
                    sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
                }
            }
            else
            {
                // Terminates the buff on remembered targets and nulls m_listTarget, so the next
                // drop below the threshold applies it again.
                ClearBuffDebuff();
            }
        }
        else
        {
            if (bCondition)
            {
                if (m_listTarget == null)
                {
                    m_listTarget = new List<ObjectActor>();
                }

                // In this non-latched branch targets are re-collected on every call. The filter
                // below keeps the buff from stacking on the same actor.
                SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);

                if (m_listTarget != null)
                {
                    bool bApply = true;
                    // Keeps only targets whose buff table has no entry with this skill's UID. An
                    // empty result applies nothing and plays no sound.
                    List<ObjectActor> listApplyTarget = new List<ObjectActor>();
                    for (int i = 0; i < m_listTarget.Count; i++)
                    {
                        bApply = true;
                        for (int j = 0; j < m_listTarget[i].SkillMgr.m_listBuffTableSkill.Count; j++)
                        {
                            if (m_cSkillInfo.m_nUID == m_listTarget[i].SkillMgr.m_listBuffTableSkill[j].m_cSkillInfo.m_nUID)
                            {
                                bApply = false;
                                break;
                            }
                        }

                        if (bApply)
                            listApplyTarget.Add(m_listTarget[i]);
                    }

                    if (listApplyTarget.Count > 0)
                    {
                        SetSkillBuffDebuff(true, listApplyTarget);
                        sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
                    }
                }
            }
            else
            {
                ClearBuffDebuff();
            }
        }
        // Returns true whether or not anything was applied or cleared.
        return true;
    }

    /// <summary>
    /// 3. [113]근접방해
    /// </summary>
    /// <param name="_arglist">eSPECIAL_PASSIVE_TYPE</param>
    /// <returns></returns>
    private bool Melee_Collision(params object[] _arglist)
    {
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.MELEE_COLLISION)
            return false;

        // Range(0, 1000) on ints yields 0 to 999, and the test is inclusive. An invoke value of
        // 250 succeeds on 0 through 250, which is 251 chances in 1000.
        int nRandom = UnityEngine.Random.Range(0, 1000);
        if (nRandom <= m_cSkillInfo.m_nInvokePassiveValue)
        {
            if (m_listTarget == null)
                m_listTarget = new List<ObjectActor>();

            SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);

            SetSkillBuffDebuff(true, m_listTarget);
            sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
        }

        return true;
    }

    /// <summary>
    /// 4. 아군 생존수 000 이상일 경우 
    /// </summary>
    /// <param name="_arglist">eSPECIAL_PASSIVE_TYPE</param>
    /// <returns></returns>
    private bool Alive_Ally_High(params object[] _arglist)
    {
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.ALIVE_ALLY_HIGH)
            return false;

        if (InGameLoader.m_cInGameMain == null)
            return false;

        // Counts the caster's own side: the ally live count for an ally caster, and the enemy live
        // count otherwise.
        int nAllyCount = m_cActor.m_bIsAlly ? InGameLoader.m_cInGameMain.m_nAllyLiveCount : InGameLoader.m_cInGameMain.m_nEnemyLiveCount;

        // With nobody alive it returns false without clearing, so any applied buff stays in place.
        if (nAllyCount <= 0)
            return false;

        // The threshold is truncated to an int. For example, 2500 becomes 2, so two or more living
        // members on the side trigger it.
        bool bIsInvoke = (nAllyCount >= (int)(m_cSkillInfo.m_nInvokePassiveValue / 1000.0f));

        if(bIsInvoke)
        {
            // Applies only on the transition into the condition, while m_listTarget is null.
            if (m_listTarget == null)
            {
                m_listTarget = new List<ObjectActor>();

                SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);
                SetSkillBuffDebuff(true, m_listTarget);
                sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
            }
        }
        else
        {
            // Dropping below the count removes the buff and re-arms the latch.
            ClearBuffDebuff();
        }

        return true;
    }

    /// <summary>
    /// Triggered by an attack event. It compares the HP ratio of the actor passed at element 1, not
    /// the caster's, against the invoke value in thousandths, and applies on every qualifying call.
    /// </summary>
    private bool HP_Low_Success_ByAttack(params object[] _arglist)
    {
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.HP_LOW_SUCCESS_BY_ATTACK)
            return false;

        if (_arglist[1] == null)
            return false;

        // A non-ObjectActor argument makes the as-cast yield null and the call return false.
        ObjectActor actor = _arglist[1] as ObjectActor;

        if (actor == null)
            return false;

        bool bIsInvoke = (actor.CurrentHPProb <= (float)(m_cSkillInfo.m_nInvokePassiveValue / 1000.0f));
        if(bIsInvoke)
        {
            if (m_listTarget == null)
                m_listTarget = new List<ObjectActor>();

            SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);

            SetSkillBuffDebuff(true, m_listTarget);
            sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
        }

        return true;
    }

    /// <summary>
    /// 5. 기사(경우 없음) 일때(버프는 함수로 그대로 유지) 기사 생존유무 또한 기사 없음에 단순 유무가 아닌 생존체크도 있어야 한다.
    /// </summary>
    /// <param name="_arglist">eSPECIAL_PASSIVE_TYPE</param>
    /// <returns></returns>
    private bool Knight_Without(params object[] _arglist)
    {
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.KNIGHT_WITHOUT)
            return false;

        if (InGameLoader.m_cInGameMain == null)
            return false;

        bool bCheck = true;
        // Checks the caster's own side, through NowAllyList or NowEnemyList.
        List<ObjectActor> list = m_cActor.m_bIsAlly ? InGameLoader.m_cInGameMain.NowAllyList : InGameLoader.m_cInGameMain.NowEnemyList;
        // Find returns the first living knight in the list. The side counts as having no knight
        // only when no knight in it is alive.
        ObjectActor actor = list.Find((_Actor) => _Actor.m_cCharInfo.m_eClassType.Equals(eCLASS.KNIGHT) && !_Actor.IsDead);
        if (actor != null)
        {
            if (actor.IsDead)
                bCheck = false;

        }
        else
        {
            bCheck = false;
        }

        // No living knight means the condition holds: apply once while latched, and clear as soon
        // as a living knight is found.
        if (!bCheck)
        {
            if (m_listTarget == null)
            {
                m_listTarget = new List<ObjectActor>();

                SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);
                SetSkillBuffDebuff(true, m_listTarget);
                sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
            }
        }
        else
        {
            ClearBuffDebuff();
        }
        

        return true;
    }

    /// <summary>
    /// 6. 일반몬스터 일때
    /// </summary>
    /// <param name="_arglist">eSPECIAL_PASSIVE_TYPE</param>
    /// <returns></returns>
    private bool Normal_Monster_Hit(params object[] _arglist)
    {
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.NORMAL_MONSTER_HIT)
            return false;

        // Applies once per latch. Nothing in this class clears m_listTarget on this path, so after
        // the first call further calls on this component add nothing.
        if (m_listTarget == null)
        {
            m_listTarget = new List<ObjectActor>();

            SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);

            SetSkillBuffDebuff(true, m_listTarget);
            sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
        }

        return true;
    }

    /// <summary>
    /// 7. 특별투사체(도적사망)일때
    /// </summary>
    /// <param name="_arglist">eSPECIAL_PASSIVE_TYPE</param>
    /// <returns></returns>
    private bool Special_Projectile(params object[] _arglist)
    {
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.SPECIAL_PROJECTILE)
            return false;

        int nRandom = UnityEngine.Random.Range(0, 1000);

        // Same inclusive roll as Melee_Collision. An invoke value of 0 still succeeds when the
        // roll is 0.
        bool bInvoke = m_cSkillInfo.m_nInvokePassiveValue >= nRandom;
        if(bInvoke)
        {
            if (m_listTarget == null)
                m_listTarget = new List<ObjectActor>();

            SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);

            SetSkillBuffDebuff(true, m_listTarget);
            sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
        }

        // The result reflects the roll, so the caller can tell whether the effect fired.
        return bInvoke;
    }
    


    /// <summary>
    /// 8. 적 생존수가 기준치(000 기준) 이상일 경우 이펙트 셋
    /// </summary>
    /// <param name="_arglist">eSPECIAL_PASSIVE_TYPE</param>
    /// <returns></returns>
    private bool Alive_Enemy(params object[] _arglist)
    {
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.ALIVE_ENEMY)
            return false;

        if (InGameLoader.m_cInGameMain == null)
            return false;

        // Counts the opposing side: enemies for an ally caster, and allies for an enemy caster.
        int nEnemyCount = m_cActor.m_bIsAlly ? InGameLoader.m_cInGameMain.m_nEnemyLiveCount : InGameLoader.m_cInGameMain.m_nAllyLiveCount;

        // An empty opposing side returns false and leaves any applied buff in place.
        if (nEnemyCount <= 0)
            return false;

        // The threshold is truncated. For example, 3000 or 3999 both mean three or more living
        // opponents.
        bool bInvoke = ((int)(m_cSkillInfo.m_nInvokePassiveValue / 1000.0f) <= nEnemyCount);
        if (bInvoke)
        {
            if (m_listTarget == null)
            {
                m_listTarget = new List<ObjectActor>();
            }

            SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);

            // Same UID filter as Check_HP, so repeated polling does not stack the buff on an actor
            // that already has it.
            if (m_listTarget != null)
            {
                bool bApply = true;
                List<ObjectActor> listApplyTarget = new List<ObjectActor>();
                for (int i = 0; i < m_listTarget.Count; i++)
                {
                    bApply = true;
                    for (int j = 0; j < m_listTarget[i].SkillMgr.m_listBuffTableSkill.Count; j++)
                    {
                        if (m_cSkillInfo.m_nUID == m_listTarget[i].SkillMgr.m_listBuffTableSkill[j].m_cSkillInfo.m_nUID)
                        {
                            bApply = false;
                            break;
                        }
                    }

                    if (bApply)
                        listApplyTarget.Add(m_listTarget[i]);
                }

                if (listApplyTarget.Count > 0)
                {
                    SetSkillBuffDebuff(true, listApplyTarget);
                    sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
                }
            }
        }
        else
        {
            ClearBuffDebuff();
        }

        return true;
    }

    /// <summary>
    /// 9. 아군 HP수가 x% 이하 일경우
    /// </summary>
    /// <param name="_arglist">eSPECIAL_PASSIVE_TYPE</param>
    /// <returns></returns>
    private bool Check_HP_Ally(params object[] _arglist)
    {
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.CHECK_HP_ALLY)
            return false;

        if (InGameLoader.m_cInGameMain == null)
            return false;

        // MyHPRatio is compared as a 0–1 fraction against the invoke value in thousandths.
        float ratio = InGameLoader.m_cInGameMain.MyHPRatio();

        // A ratio of zero or less returns false without clearing the buff.
        if (ratio <= 0.0f)
            return false;

        // The comparison is strict. With an invoke value of 500, a ratio of exactly 0.5 does not
        // trigger it.
        bool bInvoke = (ratio < (float)(m_cSkillInfo.m_nInvokePassiveValue / 1000.0f));
        if (bInvoke)
        {
            if (m_listTarget == null)
            {
                m_listTarget = new List<ObjectActor>();
            }

            SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);

            if (m_listTarget != null)
            {
                bool bApply = true;
                List<ObjectActor> listApplyTarget = new List<ObjectActor>();
                for (int i = 0; i < m_listTarget.Count; i++)
                {
                    bApply = true;
                    for (int j = 0; j < m_listTarget[i].SkillMgr.m_listBuffTableSkill.Count; j++)
                    {
                        if (m_cSkillInfo.m_nUID == m_listTarget[i].SkillMgr.m_listBuffTableSkill[j].m_cSkillInfo.m_nUID)
                        {
                            bApply = false;
                            break;
                        }
                    }

                    if (bApply)
                        listApplyTarget.Add(m_listTarget[i]);
                }

                if (listApplyTarget.Count > 0)
                {
                    SetSkillBuffDebuff(true, listApplyTarget);
                    sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
                }
            }
        }
        else
        {
            ClearBuffDebuff();
        }

        return true;
    }

    /// <summary>
    /// 10. 아군 생존수가 최대 몇명수가 같거나 작다
    /// </summary>
    /// <param name="_arglist">eSPECIAL_PASSIVE_TYPE</param>
    /// <returns></returns>
    private bool Alive_Ally_Low(params object[] _arglist)
    {
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.ALIVE_ALLY_LOW)
            return false;

        if (InGameLoader.m_cInGameMain == null)
            return false;

        int nAllyCount = m_cActor.m_bIsAlly ? InGameLoader.m_cInGameMain.m_nAllyLiveCount : InGameLoader.m_cInGameMain.m_nEnemyLiveCount;

        if (nAllyCount <= 0)
            return false;

        // The threshold is not truncated here. For example, 2500 gives 2.5, so two living members
        // qualify and three do not.
        bool bInvoke = (nAllyCount <= (float)(m_cSkillInfo.m_nInvokePassiveValue / 1000.0f));
        if (bInvoke)
        {
            if (m_listTarget == null)
            {
                m_listTarget = new List<ObjectActor>();
            }

            SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);

            if (m_listTarget != null)
            {
                bool bApply = true;
                List<ObjectActor> listApplyTarget = new List<ObjectActor>();
                for (int i = 0; i < m_listTarget.Count; i++)
                {
                    bApply = true;
                    for (int j = 0; j < m_listTarget[i].SkillMgr.m_listBuffTableSkill.Count; j++)
                    {
                        if (m_cSkillInfo.m_nUID == m_listTarget[i].SkillMgr.m_listBuffTableSkill[j].m_cSkillInfo.m_nUID)
                        {
                            bApply = false;
                            break;
                        }
                    }

                    if (bApply)
                        listApplyTarget.Add(m_listTarget[i]);
                }

                if (listApplyTarget.Count > 0)
                {
                    SetSkillBuffDebuff(true, listApplyTarget);
                    sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
                }
            }
        }
        else
        {
            ClearBuffDebuff();
        }

        return true;
    }

    /// <summary>
    /// 11. 도적이 생존해 있을때
    /// </summary>
    /// <param name="_arglist">eSPECIAL_PASSIVE_TYPE</param>
    /// <returns></returns>
    private bool Exist_Rogue(params object[] _arglist)
    {
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.EXIST_ROGUE)
            return false;

        if (InGameLoader.m_cInGameMain == null)
            return false;

        bool bCheck = true;
        List<ObjectActor> list = m_cActor.m_bIsAlly ? InGameLoader.m_cInGameMain.NowAllyList : InGameLoader.m_cInGameMain.NowEnemyList;
        // The condition holds while at least one rogue on the caster's own side is alive.
        ObjectActor actor = list.Find((_Actor) => _Actor.m_cCharInfo.m_eClassType.Equals(eCLASS.ROGUE) && !_Actor.IsDead);
        if (actor != null)
        {
            if (actor.IsDead)
                bCheck = false;
                
        }
        else
        {
            bCheck = false;
        }

        // This is the opposite of Knight_Without: apply while the condition holds, and clear when
        // no living rogue remains.
        if(bCheck)
        {
            if (m_listTarget == null)
            {
                m_listTarget = new List<ObjectActor>();

                SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);
                SetSkillBuffDebuff(true, m_listTarget);
                sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
            }
        }
        else
        {
            ClearBuffDebuff();
        }

        return true;
    }

    #endregion

    /// <summary>
    /// Event-driven handler for an ally death. It applies once while m_listTarget is null, and
    /// nothing in this class clears it on this path.
    /// </summary>
    private bool Ally_Dead(params object[] _arglist)
    {
        if (_arglist == null)
            return false;

        if (_arglist[0] == null)
            return false;

        if ((int)_arglist[0] != (int)eSPECIAL_PASSIVE_TYPE.ALLY_DEAD)
            return false;

        if (InGameLoader.m_cInGameMain == null)
            return false;

        // The same latch as Normal_Monster_Hit: only the first qualifying call collects targets
        // and applies.
        if (m_listTarget == null)
        {
            m_listTarget = new List<ObjectActor>();

            SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);
            SetSkillBuffDebuff(true, m_listTarget);
            sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
        }

        return true;
    }

    /// <summary>
    /// Attaches and configures buff components. Passing a list buffs each target; passing null
    /// buffs only the caster, through the reused m_cBuff.
    /// </summary>
    private void SetSkillBuffDebuff(bool _bCheckCondition, List<ObjectActor> _listTarget = null)
    {
        // A false condition does nothing. It skips ThisInvoke as well, so the component stays
        // active.
        if (!_bCheckCondition)
            return;

        int exist = -1;
        // Caster-only path. Towers never receive the buff, and the caster's component is created
        // once and reconfigured on later calls.
        if (_listTarget == null)
        {
            if (m_cActor == null)
                return;

            if (m_cActor.m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
                return;

            //초기 주인공 소환시에는 타겟을 알수가 없기 때문에 실행시 타겟을 검색 후 타겟에 따른 함수 실행
            if (m_cBuff == null)
            {
                m_cBuff = m_cActor.gameObject.AddComponent<SkillBuffDeBuffPassive>();
            }
            if(m_cBuff != null)
            {
                // 스킬 중첩 체크 - 스킬 적용 진입 여부 판단.
                exist = m_cActor.SkillMgr.IsDuplicateBuffSkill(ref m_cSkillInfo);

                if (exist == 0) // 최고 스킬 레벨 이미 진입해 있다면 더 이상 적용하지 않는다.
                {
                    // Even when the buff is not applied because the best level is already active,
                    // a timed skill is still retired through ThisInvoke.
                    ThisInvoke();
                    return;
                }

                // Configures the reused component with the caster and skill, then plays the skill
                // sound.
                m_cBuff.SetSkillBuffDeBuff(ref m_cActor, ref m_cSkillInfo);
                sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
                
                // 패시브로 적용되는 버프형 스킬은 이력을 남긴다.
                if (m_cBuff.m_cSkillInfo.m_cBuffInfo != null)
                {
                    // Adds the component to the caster's buff table only if that exact component
                    // is not already there, so the table holds it once.
                    SkillBuffDeBuffPassive finder = m_cActor.SkillMgr.m_listBuffTableSkill.Find((_skill) => _skill.Equals(m_cBuff));
                    if (finder == null)
                        m_cActor.SkillMgr.m_listBuffTableSkill.Add(m_cBuff);

                    UnityEngine.Debug.ColorLog(m_cBuff.name, new UnityEngine.Color(20.0f / 255.0f, 220.0f / 255.0f, 70.0f / 255.0f));
                }

            }
            
        }
        else
        {
            bool isPlaied = false; // 사운드는 한타겟만 넣어줘도 된다.

            for (int i = 0; i < _listTarget.Count; i++)
            {
                // Towers are skipped, so they are never buffed by this path.
                if (_listTarget[i].m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
                    continue;

                // 스킬 중첩 체크 - 스킬 적용 진입 여부 판단.
                ObjectActor a = _listTarget[i];
                exist = a.SkillMgr.IsDuplicateBuffSkill(ref m_cSkillInfo);

                if (exist == 0) // 최고 스킬 레벨 이미 진입해 있다면 더 이상 적용하지 않는다.
                    continue;

                // Each qualifying target gets a new component, unlike the caster path, which
                // reuses m_cBuff.
                SkillBuffDeBuffPassive cBuff = _listTarget[i].gameObject.AddComponent<SkillBuffDeBuffPassive>();

                if(cBuff != null)
                {
                    cBuff.SetSkillBuffDeBuff(ref a, ref m_cSkillInfo);
                    isPlaied = true;
                    if (cBuff.m_cSkillInfo.m_cBuffInfo != null)
                    {
                        // Records the new component in the target's buff table. This is the table
                        // that the UID filters and ClearBuffDebuff search.
                        SkillBuffDeBuffPassive finder = a.SkillMgr.m_listBuffTableSkill.Find((_skill) => _skill.Equals(cBuff));
                        if (finder == null)
                            a.SkillMgr.m_listBuffTableSkill.Add(cBuff);

                        UnityEngine.Debug.ColorLog(cBuff.name, new UnityEngine.Color(20.0f / 255.0f, 220.0f / 255.0f, 70.0f / 255.0f));
                    }
                }
            }

            // The sound plays at most once for the whole batch, and not at all if every target was
            // skipped.
            if (isPlaied)
                sAudioManager.getInstance().SkillSoundPlay(m_cSkillInfo.m_strSkillSoundKey);
        }

        // Reached after either branch, so a timed skill is retired even when no target received
        // the buff.
        ThisInvoke();

        
    }

    /// <summary>
    /// Retires skills that have a view duration. After one application the component leaves the
    /// caster's special-passive list and is disabled, which stops Update from polling it.
    /// </summary>
    private void ThisInvoke()
    {
        if (m_cSkillInfo.m_fViewDuration != 0f)
        { // 지속시간이 있는 스킬은 1회 실행 후 목록에서 제거하고 비활성화한다.
            bool isRemove = m_cActor.SkillMgr.m_listSpecialPassive.Remove(this);

            // Disabling the component stops Update. CheckSpecialPassive can still be called
            // directly on it.
            this.enabled = false;
        }
    }

    /// <summary>
    /// Undoes an application on the remembered targets. Each target's first buff table entry whose
    /// skill info equals this skill is terminated.
    /// </summary>
    private void ClearBuffDebuff()
    {
        if(m_listTarget!=null)
        {
            for (int i = 0; i < m_listTarget.Count; i++)
            {
                // Matching uses Equals on the SkillInfo object. Only the first match on each
                // target is terminated.
                SkillBuffDeBuffPassive cBuffTalbe = m_listTarget[i].SkillMgr.m_listBuffTableSkill.Find((_skill) => _skill.m_cSkillInfo.Equals(m_cSkillInfo));
                if (cBuffTalbe != null)
                    cBuffTalbe.Terminate();
            }

            m_listTarget.Clear();
            // Nulling, and not only clearing, the list re-arms the latched handlers so they apply
            // again on the next qualifying call.
            m_listTarget = null;
        }
    }
}
