/*
 * Drives one skill of one battle actor through its life. Setup decides whether the skill fires by
 * itself. The per-frame SkillUpdate checks gates and ticks timers. The chain SetActiveSkillStart,
 * EndCastTime, InvokeSkill, StartSkillProcess then picks targets, hands them to the actor and
 * usually starts the cooldown. Timing runs through five DelayEvent entries in m_listDelay, indexed
 * by ENUM_DELAY_TYPE, whose callbacks move the chain on or clear m_bInvokeActive. Monster-AI
 * skills fire through AISkillStart instead of the auto-start path, and a lasting area skill
 * re-hits its zone from SkillUpdate until its time runs out.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


#region SkillObject : AIBase

/// <summary>
/// One instance per skill of an actor. m_cActor, m_cSkillInfo and m_listDelay are not declared here
/// and come from AIBase.
/// </summary>
public class SkillObject : AIBase
{
    /// <summary>
    /// Set when the skill fires, or is spent without firing, and cleared by PassCoolTime or
    /// EndSkillCoolTime; while it is set, SetActiveSkillStart refuses to run unless the actor's
    /// m_bEquipSkillPlaying is true.
    /// </summary>
    private bool                        m_bInvokeActive = false;
    /// <summary>
    /// When true, SkillUpdate starts the skill on its own on any frame the gates allow.
    /// </summary>
    private bool                        m_bIsAutoStart = false;

    /// <summary>
    /// Only a skill set up in slot 0 or 1 with _bEquipment can be one; it governs the speech
    /// bubble, the cut-in and how global cooldowns are shared.
    /// </summary>
    public bool                         m_bIsEquipmentSkill = false;
    /// <summary>
    /// Filled only for equipment skills of non-employed heroes; when set, StartSkillProcess does
    /// not start the cooldown itself.
    /// </summary>
    private UISkillButton               m_cUISkillButton = null;

    /// <summary>
    /// Reused target buffer, refilled by SkillTargetCategorization.SetApplyTarget and narrowed by
    /// SetRangeSkillTarget; it is created in the setup methods, so those must run before
    /// SkillUpdate.
    /// </summary>
    private List<ObjectActor>           m_listTarget = null;

    /// <summary>
    /// While true, SkillUpdate does nothing but run the opening wait; FirstCoolDelay clears it.
    /// </summary>
    public bool                         m_bFirstCoolTime = false;
    /// <summary>
    /// Holds the wait read from CLASS_FIRST_SKILLDELAY for the actor's class, not a random draw.
    /// </summary>
    public float                        m_fFirstRandomCooltime = 0.0f;

    // Monster AI
    private bool                        m_bMonsterAI = false;
    /// <summary>
    /// Set only by AISkillStart when a monster heal could not fire, so SkillUpdate retries it every
    /// frame.
    /// </summary>
    private bool                        m_bMonsterAutoSkill = false;

    /// <summary>
    /// Seconds since the lasting area last hit; reset only when a hit lands.
    /// </summary>
    private float                       m_fRangeDamageElapseTime;
    /// <summary>
    /// Total seconds the lasting area has run, compared with m_fDamageTick, which acts here as the
    /// area's whole lifetime.
    /// </summary>
    private float                       m_fRangeDamageDurationTime = 0.0f;

    private bool                        m_bRangeDamage = false;
    private bool                        m_bEnable = true; 

    /// <summary>
    /// Centre of the area: a lasting area takes it once, with y, from its first target; otherwise
    /// SetRangeSkillTarget sets it per centre with y 0.
    /// </summary>
    private Vector2                     m_vRangeOriginPos;

    public int                          m_nSkillIndex = 0;
    /// <summary>
    /// 100 for a heal, 99 for a damage-over-time heal buff, else 0; CheckInvokeAble treats 99 and
    /// above as healing.
    /// </summary>
    public int                          m_nInvokeSortingOrder = 0;

    /// <summary>
    /// Anti-debuff skills are held only by stun, not by the other states IsDebuff checks.
    /// </summary>
    private bool                        m_bIsAntiDebuffSkill = false;

    public SkillObject(ObjectActor _cActor) : base(_cActor)
    {
        // The five delays are added in ENUM_DELAY_TYPE order, and every lookup such as
        // m_listDelay[(int)ENUM_DELAY_TYPE.DELAY_COOLTIME] relies on it; reordering these lines
        // wires callbacks to the wrong timer.
        m_listDelay.Add(new DelayEvent(new DelayEvent.DelayFunction(FirstCoolDelay)));
        m_listDelay.Add(new DelayEvent(new DelayEvent.DelayFunction(EndCastTime)));
        m_listDelay.Add(new DelayEvent(new DelayEvent.DelayFunction(PassCoolTime)));
        m_listDelay.Add(new DelayEvent(new DelayEvent.DelayFunction(StartSkillProcess)));
        m_listDelay.Add(new DelayEvent(new DelayEvent.DelayFunction(PlaySkillSound)));

        m_bInvokeActive = false;
        m_nInvokeSortingOrder = 0;
    }

    //각 클래스순으로 [TANK, ASSIST, ARCHOR, MAGICION, SUPPORT, HEALER]
    private static float[] CLASS_FIRST_SKILLDELAY = new float[] {2.2f, 4.4f, 5.5f, 8.8f, 11.1f, 14.1f };

    /// <summary>
    /// Static, so one count is shared by every SkillObject: ally auto-start skills together play a
    /// cut-in on every sixth start.
    /// </summary>
    private static int m_nCutinCount = 0;

    /// <summary>
    /// Indexes into m_listDelay; DELAY_FIRSTCOOL is index 0 and is ticked on its own, apart from
    /// the loop that ticks the others.
    /// </summary>
    private enum ENUM_DELAY_TYPE : int
    {
        DELAY_FIRSTCOOL = 0,
        DELAY_CAST,
        DELAY_COOLTIME,
        DELAY_SKILL,
        DELAY_SOUND,

        DELAY_MAX
    }

    #region [Property]

    public bool SkillEnable
    {
        get { return m_bEnable; }
        set { m_bEnable = value; }
    }

    public bool IsAutoStart
    {
        get { return m_bIsAutoStart; }
        set { m_bIsAutoStart = value; }
    }

    public bool IsActive
    {
        get { return m_bInvokeActive; }
    }

    public UISkillButton SkillBtn
    {
        get { return m_cUISkillButton; }
    }

    public ObjectActor SkillActor
    {
        get { return m_cActor; }
    }

    #endregion

    /// <summary>
    /// Binds skill and actor to each other and decides auto-start in layers, each later rule
    /// overriding earlier ones. Equipment skills follow the global auto-play setting and other ally
    /// skills start themselves. If still off, employed actors and enemy NPCs are switched on and
    /// enemy monsters stay off. Monster AI and world-boss mode finally force it off. Example: an
    /// equipment skill of a non-employed hero with auto-play off stays manual.
    /// </summary>
    public void SetSkillObjectInfo(ObjectActor _actor, SkillInfo _cSkillInfo, bool _bEquipment, bool _bMonster = false, int _nIdx = 0)
    {
        // A null skill leaves every field as it was.
        if (_cSkillInfo == null)
        {
            Debug.Log(SKILL_NULL); return;
        }

        if (m_listTarget == null)
            m_listTarget = new List<ObjectActor>();

        m_cActor = _actor;
        m_cSkillInfo = _cSkillInfo;
        _cSkillInfo.m_cActor = m_cActor;
        // A slot index of 2 or more is an ordinary skill even when _bEquipment is true.
        m_bIsEquipmentSkill = (_nIdx < 2) && _bEquipment;
        m_bInvokeActive = false;

        // Must follow the m_cSkillInfo assignment, since it reads the damage type and buff.
        SetInvokeSortingOrder();

        if (m_bIsEquipmentSkill && m_cActor.m_cInvenHeroInfo != null)
        {
            int nIdx = m_cActor.m_cInvenHeroInfo.m_nFormation;

            if (m_cActor.m_cInvenHeroInfo.m_bIsEmployed == false)
            {
                // SkillIconList is indexed by the hero's formation slot, and its buttons by the
                // skill slot.
                m_cUISkillButton = InGameLoader.m_cInGameMain.SkillIconList[nIdx].m_cSkillButtons[_nIdx];
                m_cUISkillButton.SetSkill(_cSkillInfo);
                m_cUISkillButton.SetSkillObject(this);
            }

            m_cActor.m_nEquipmentSkillUID = _cSkillInfo.m_nUID;
            m_bIsAutoStart = GlobalVariables.g_bAutoSkillPlay;
        }
        else if (m_cActor.m_bIsAlly)
        {
            m_bIsAutoStart = true;
        }

        if (m_bIsAutoStart == false)
        {
            if (m_cActor.m_bIsEmployed)
            {
                m_bIsAutoStart = true;
            }
            else if (m_cActor.m_eHeroType == eACTOR_INGAME_TYPE.NPC && m_cActor.m_bIsAlly == false)
            {
                m_bIsAutoStart = true;
            }
            else if (m_cActor.m_eHeroType == eACTOR_INGAME_TYPE.MONSTER && m_cActor.m_bIsAlly == false)
            {
                m_bIsAutoStart = false;
            }
        }

        // The second argument is true for enemy actors.
        m_cActor.ExtensionActorManager.CheckExtensionActor(m_cSkillInfo, m_cActor.m_bIsAlly == false);

        if (m_cSkillInfo.m_cBuffInfo != null)
        {
            m_bIsAntiDebuffSkill = (m_cSkillInfo.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.ANTI_DEBUFF);
        }

        // Monster AI
        m_bMonsterAI = _bMonster;
        if (m_bMonsterAI)
        {
            m_bIsAutoStart = false;
            m_bMonsterAutoSkill = false;
        }

        // Checked last, so world-boss mode turns auto-start off whatever the earlier rules chose.
        if (GlobalVariables.g_eGameMode == eGAMEMODE.WORLD_BOSS)
        {
            m_bIsAutoStart = false;
        }
    }

    #region [WORLD_BOSS]

    /// <summary>
    /// World-boss setup: always an equipment skill using the button GetSkillButton returns, and
    /// manual when the hero has inventory info. Unlike SetSkillObjectInfo it leaves the sort order,
    /// anti-debuff flag and monster-AI state as they were.
    /// </summary>
    public void WorldBossSetSkillObjectInfo(ObjectActor _actor, SkillInfo _cSkillInfo)
    {
        if (_cSkillInfo == null)
        {
            Debug.Log(SKILL_NULL); return;
        }

        if (m_listTarget == null)
            m_listTarget = new List<ObjectActor>();

        m_cActor = _actor;
        m_cSkillInfo = _cSkillInfo;
        _cSkillInfo.m_cActor = m_cActor;
        m_bIsEquipmentSkill = true; 
        m_bInvokeActive = false;

        if (m_cActor.m_cInvenHeroInfo != null)
        {
            int nIdx = m_cActor.m_cInvenHeroInfo.m_nFormation;

            if (m_cActor.m_cInvenHeroInfo.m_bIsEmployed == false)
            {
                m_cUISkillButton = InGameLoader.m_cInGameMain.SkillIconList[nIdx].GetSkillButton();
                m_cUISkillButton.SetSkill(_cSkillInfo);
                m_cUISkillButton.SetSkillObject(this);
            }

            m_cActor.m_nEquipmentSkillUID = _cSkillInfo.m_nUID;
            m_bIsAutoStart = false;
        }
    }
    #endregion

    /// <summary>
    /// Arms the opening wait only for auto-start skills.
    /// </summary>
    public void SetFirstCoolTime(bool _bButtonEvent)
    {
        if (m_bIsAutoStart)
        {
            m_bFirstCoolTime = true;
        }
    }

    /// <summary>
    /// Per-frame driver. It ticks a lasting area, then runs the opening wait, then checks gates
    /// (enabled, actor present, not debuffed, not in a special motion, not employed-out). It then
    /// ticks the cast, cooldown, skill and sound timers, and finally lets monster AI retry or an
    /// auto-start skill begin. Each early return ends this skill's work for the frame.
    /// </summary>
    public void SkillUpdate()
    {
        if (m_cSkillInfo == null || m_listDelay == null)
        {
            Debug.Log(GSFConfig.m_strCheckLogMessageComponentNull); return;
        }

        // During a special direction only team skills keep running, including their timers and
        // area ticks.
        if (GlobalVariables.g_bSpecialDirectionTiming)
        {
            if (m_cSkillInfo.m_bIsTeamSkill == false)
            {
                return;
            }
        }

        // 범위 스킬 진행중 일 때 타겟 클론 갱신
        if (m_bRangeDamage)
        {
            m_fRangeDamageElapseTime += Time.deltaTime;
            m_fRangeDamageDurationTime += Time.deltaTime;

            // Example: with m_fDamageTick 3 and m_fDamageActiveDelay 1, targets are re-resolved
            // each frame and damage lands about once a second until 3 seconds have passed, then
            // the area ends.
            if (m_fRangeDamageDurationTime < m_cSkillInfo.m_fDamageTick)
            {   
                UpdateRangeDurationSkill();

                if (m_fRangeDamageElapseTime >= m_cSkillInfo.m_fDamageActiveDelay)
                {
                    // With no target the hit timer keeps growing, so damage lands on the first
                    // frame a target appears again.
                    if (m_listTarget.Count > 0)
                    {
                        m_fRangeDamageElapseTime = 0;

                        if (0 < m_listTarget.Count)
                        {
                            InGameLoader.m_cInGameMain.AddSkillComponentAll(ref m_cActor, ref m_cSkillInfo, ref m_listTarget);
                        }
                        // A hit ends this frame's update; the timers and auto-start below wait for
                        // the next frame.
                        return;
                    }
                }
            }
            else
            {
                m_fRangeDamageDurationTime = 0.0f;
                m_fRangeDamageElapseTime = 0.0f;
                m_bRangeDamage = false;
            }
        }

        if (m_bFirstCoolTime)
        {
            // Started once, with the entry for the actor's class value; e.g. value 3 waits 8.8
            // seconds.
            if (m_listDelay[(int)ENUM_DELAY_TYPE.DELAY_FIRSTCOOL].m_bStartDelay == false)
            {
                m_fFirstRandomCooltime = CLASS_FIRST_SKILLDELAY[((int)m_cActor.m_cCharInfo.m_eClassType)];
                m_listDelay[(int)ENUM_DELAY_TYPE.DELAY_FIRSTCOOL].StartDelay(m_fFirstRandomCooltime, null);
            }

            // During the tutorial the wait is frozen, not skipped.
            if (TutorialManager.Instance.ON_TUTORIAL)
            {
                return;
            }

            m_listDelay[(int)ENUM_DELAY_TYPE.DELAY_FIRSTCOOL].UpdateDelayTime();
            // Nothing else in the update runs until FirstCoolDelay fires.
            return;
        }

        if (m_bEnable == false)
        {
            return;
        }

        if (m_cActor == null)
        {
            return;
        }

        if(IsDebuff())
        {
            return;
        }

        if (m_cActor.m_bSpecialSkillMotion_Ing)
        {
            return;
        }

        if (m_cActor.m_bIsEmployedOut)
        {
            return;
        }

        // SKILL_USE에 관한 이벤트 큐이다
        for (int i = (int)ENUM_DELAY_TYPE.DELAY_CAST; i < m_listDelay.Count; ++i)
        {
            // Only timers already started are ticked; starting at DELAY_CAST keeps the opening
            // wait out.
            if (m_listDelay[i].m_bStartDelay)
            {
                m_listDelay[i].UpdateDelayTime();
            }
        }

        // 몬스터인경우와 주역인경우의 처리가 조금 다르다.
        if (m_bMonsterAI)
        {
            if (m_bMonsterAutoSkill)
            {
                // Reached only after AISkillStart itself set the flag, so this is the retry of a
                // waiting monster heal.
                AISkillStart();
            }
        }
        else
        {
            if (m_bIsAutoStart)
            {
                // Only the skill whose m_nSkillIndex equals the actor's m_nGlobalSkillIndex goes
                // on.
                if (m_cActor.m_nGlobalSkillIndex != m_nSkillIndex)
                {
                    return;
                }

                if (m_cActor.m_bEquipSkillPlaying)
                {
                    return;
                }

                if (TutorialManager.Instance.ON_TUTORIAL)
                {
                    return;
                }

                if (GlobalVariables.g_eInGameState == eINGAMESTATS.MEET_EVENT)
                {
                    return;
                }

                SetActiveSkillStart();
            }
        }
    }

    /// <summary>
    /// True when the actor's state should hold the skill: change, horror, stun or damage-change
    /// normally, only stun for an anti-debuff skill.
    /// </summary>
    private bool IsDebuff()
    {
        if (m_bIsAntiDebuffSkill == false)
        {
            if (m_cActor.isChange || m_cActor.isHorror || m_cActor.isStun || m_cActor.isDamageChange)
            {
                return true;
            }
        }
        else
        {
            if (m_cActor.isStun)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Entry for button presses and auto-start. When the actor is not free, the skill is spent
    /// rather than queued: it is marked active and its cooldown started without casting. Heals
    /// instead return untouched and can try again. With auto-play on this applies to every skill;
    /// with it off only to non-equipment skills, so a manual equipment skill goes ahead on a busy
    /// actor.
    /// </summary>
    public void SetActiveSkillStart()
    {
        if (m_cSkillInfo == null)
        {
            return;
        }

        // A skill still active (fired or cooling) is refused, unless the actor is mid equipment
        // skill.
        if (m_bInvokeActive == true && m_cActor.m_bEquipSkillPlaying == false)
        {
            return;
        }

        if (InGameLoader.m_cInGameMain != null)
        {
            // Counted before the busy check, so spent starts count too.
            InGameLoader.m_cInGameMain.m_nNormalSkillUseCount++;
        }

        if (GlobalVariables.g_bAutoSkillPlay)
        {
            if (m_cActor.m_bGlobalFree == false || m_cActor.isUseSkill)
            {
                if (m_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
                {
                    return;
                }

                m_bInvokeActive = true;
                m_listDelay[(int)ENUM_DELAY_TYPE.DELAY_COOLTIME].StartDelay(m_cSkillInfo.m_fCoolTime, null);
                return;
            }
        }
        else
        {
            if (m_bIsEquipmentSkill == false)
            {
                if (m_cActor.m_bGlobalFree == false || m_cActor.isUseSkill)
                {
                    if (m_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
                    {
                        return;
                    }

                    // Normal Attack에 쿨타임을 주는 부분
                    m_bInvokeActive = true;
                    m_listDelay[(int)ENUM_DELAY_TYPE.DELAY_COOLTIME].StartDelay(m_cSkillInfo.m_fCoolTime, null);
                    return;
                }
            }
        }

        if (m_bIsEquipmentSkill)
        {
            if (m_cSkillInfo.m_strName != null)
            {
                if (0 < m_cSkillInfo.m_strName.Length)
                {
                    string strSkillName = string.Format(SKILL_USE, m_cSkillInfo.m_strName);
                    var bubble = m_cActor.ShowBubbleSpeech(strSkillName, true, 1.0f, false);
                }
            }
        }

        // Manual equipment skills of allies always show the cut-in; ally auto-start skills show it
        // only through the shared counter.
        bool isSkillCutIn = false == m_bIsAutoStart && m_bIsEquipmentSkill && m_cActor.m_bIsAlly;
        if (isSkillCutIn)
        {
            var cut_in = InGameLoader.m_cInGameMain.m_cMyCutIn;
            cut_in.StartSkillCutIn(m_cActor.m_cCharInfo, m_cSkillInfo);
        }
        else if (m_cActor.m_bIsAlly && m_bIsAutoStart)
        {
            // Example: starts one to five only raise the count; the sixth makes it 6, plays the
            // cut-in and resets it to 0.
            m_nCutinCount++;
            if (m_nCutinCount > 5)
            {
                InGameLoader.m_cInGameMain.m_cMyCutIn.StartSkillCutIn(m_cActor.m_cCharInfo, m_cSkillInfo);
                m_nCutinCount = 0;
            }
        }

        if (m_cActor.m_bIsAlly)
        {
            InGameLoader.m_cInGameMain.GetUpdateCamera().SetForceFocusTarget(m_cActor, false);
        }

        // Clearing the flag lets StartSkillProcess add the skill components itself; EndCastTime is
        // called directly, so this path never starts the DELAY_CAST timer.
        m_cSkillInfo.m_bIsCastTimingInvoke = false;
        EndCastTime();
    }

    #region [Delay Method]

    /// <summary>
    /// Callback of DELAY_FIRSTCOOL: ends the opening wait and re-enables every skill of the actor,
    /// not just this one.
    /// </summary>
    private void FirstCoolDelay(params object[] _arglist)
    {
        m_bFirstCoolTime = false;
        for (int i = 0; i < m_cActor.SkillMgr.m_listSkill.Count; ++i)
        {
            m_cActor.SkillMgr.m_listSkill[i].SkillEnable = true;
        }
    }

    public void EndSkillCoolTime()
    {
        m_bInvokeActive = false;
    }

    /// <summary>
    /// Callback of DELAY_CAST, also called straight from SetActiveSkillStart. Projectile skills
    /// fire without a target check. Others resolve targets, and finding none they spend the skill:
    /// it is marked active and its cooldown started.
    /// </summary>
    private void EndCastTime(params object[] _arglist)
    {
        sAudioManager.getInstance().BattleSoundPlay("Skill_Torch_02");

        if (m_cSkillInfo.IsProjectileDamage())
        {
            InvokeSkill();
        }
        else
        {
            SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);

            if (m_listTarget.Count == 0)
            {
                m_bInvokeActive = true;
                m_listDelay[(int)ENUM_DELAY_TYPE.DELAY_COOLTIME].StartDelay(m_cSkillInfo.m_fCoolTime, null);

                // 자동 전투가 꺼져 있는 상황에서 스킬을 사용하였으나 사용이 불가능 할때
                // 장착 스킬의 G.C.D만 공용해준다.
                if (m_bIsEquipmentSkill && m_cActor.m_bIsAlly)
                {
                    m_cActor.SkillMgr.startCoolTimeAll(ref m_cSkillInfo);
                }
            }
            else
            {
                InvokeSkill();
            }
        }
    }

    /// <summary>
    /// Monster path. A monster heal that finds no target, or a busy actor, sets m_bMonsterAutoSkill
    /// so SkillUpdate retries it; any other skill that cannot fire just returns, with no icon or
    /// bubble. After firing, a living actor shows the skill icon and, when the global switch
    /// allows, a speech bubble.
    /// </summary>
    public void AISkillStart()
    {
        if (m_cSkillInfo.IsProjectileDamage())
        {
            InvokeSkill();
        }
        else
        {
            SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);

            if (m_listTarget.Count == 0 || m_cActor.isUseSkill)
            {
                if (m_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL && m_bMonsterAI)
                {
                    m_bMonsterAutoSkill = true;
                }
                return;
            }

            InvokeSkill();
            m_bMonsterAutoSkill = false;
        }

        if (m_cActor == null || m_cSkillInfo == null)
        {
            return;
        }

        if (m_cActor.getStats == eOBJECTACTORSTATS.DEAD)
        {
            return;
        }

        InGameLoader.m_cInGameMain.SetViewSkillIcon(ref m_cActor, ref m_cSkillInfo);

        if (GlobalVariables.INGAME_MONSTER_SKILL_BUBBLE)
        {
            if (m_cSkillInfo.m_strName != null)
            {
                if (0 < m_cSkillInfo.m_strName.Length)
                {
                    string strSkillName = string.Format(SKILL_USE, m_cSkillInfo.m_strName);
                    var bubble = m_cActor.ShowBubbleSpeech(strSkillName, true, 1.0f, false);
                }
            }
        }
    }
    /// <summary>
    /// Callback of DELAY_COOLTIME; the end of the cooldown makes the skill startable again.
    /// </summary>
    private void PassCoolTime(params object[] _arglist)
    {
        m_bInvokeActive = false;
    }

    /// <summary>
    /// Marks the skill active, applies the global cooldown rules, and schedules StartSkillProcess
    /// 0.05 seconds later through DELAY_SKILL. With auto-play on, an ally's other skills also cool
    /// through startCoolTimeAll and the actor gets this skill's global cooldown. Monster-AI skills
    /// set neither.
    /// </summary>
    private void InvokeSkill()
    {
        m_bInvokeActive = true;

        if (m_bMonsterAI == false)
        {
            if (GlobalVariables.g_bAutoSkillPlay)
            {
                if (m_cActor.m_bIsAlly)
                {
                    m_cActor.SkillMgr.startCoolTimeAll(ref m_cSkillInfo);
                }

                m_cActor.SetGlobalCoolTime(m_cSkillInfo.m_fGlobalCoolTime);
            }
            else
            {
                // 자동 전투가 꺼져 있는 상황에서 보통 공격이 아닌 장착 스킬을 사용하였다면
                // 다른 스킬은 돌리지 않는다. (GCD = 0)
                if (m_bIsEquipmentSkill == false)
                {
                    m_cActor.SetGlobalCoolTime(m_cSkillInfo.m_fGlobalCoolTime);
                }
            }
        }

        m_listDelay[(int)ENUM_DELAY_TYPE.DELAY_SKILL].StartDelay(0.05f, null);
    }

    /// <summary>
    /// Starts the shared cooldown on this actor's skill manager; with _bIsOnlyMe false, every other
    /// ally in NowAllyList also gets TOTAL_GLOBAL_COOLTIME.
    /// </summary>
    public void SetAllGlobalCool(bool _bIsOnlyMe = true)
    {
        m_cActor.SkillMgr.startCoolTimeAll(ref m_cSkillInfo);

        if (_bIsOnlyMe)
            return;

        for (int i = 0; i < InGameLoader.m_cInGameMain.NowAllyList.Count; ++i)
        {
            // The owner is skipped because its cooldown was set above.
            if (InGameLoader.m_cInGameMain.NowAllyList[i].Equals(m_cActor))
                continue;

            InGameLoader.m_cInGameMain.NowAllyList[i].SkillMgr.startGlobalCoolTime(ObjectActorSkillManager.TOTAL_GLOBAL_COOLTIME);
        }
    }

    /***********************************************************
    Method : 스킬이 처리를 시작하게 만드는 Delay Method
    ***********************************************************/
    private void StartSkillProcess(params object[] _arglist)
    {
        // If the actor is already using a skill, nothing below runs and no cooldown is started
        // here.
        if (m_cActor.isUseSkill)
        {
            return;
        }

        //atk (7), heal (8), hp atk (9), hp heal (10)
        m_bRangeDamage = false;
        // The range damage types run from RANGE_TARGET_ENEMY to RANGE_TARGET_ALLY_HP in the enum,
        // but for TARGET_PROJECTILE, which lies between them.
        if (m_cSkillInfo.m_eDamageType >= eSKILLDAMAGETYPE.SKILLDAMAGETYPE_RANGE_TARGET_ENEMY && m_cSkillInfo.m_eDamageType <= eSKILLDAMAGETYPE.SKILLDAMAGETYPE_RANGE_TARGET_ALLY_HP && m_cSkillInfo.m_eDamageType != eSKILLDAMAGETYPE.SKILLDAMAGETYPE_TARGET_PROJECTILE)
        {
            // 광역 스킬일때
            if (m_cSkillInfo.m_fDamageTick > 0.0f)
            {
                // The area lasts only when a damage tick is set; the loop takes the first target's
                // full position as the fixed origin and stops.
                m_bRangeDamage = true;
                for (int i = 0; i < m_listTarget.Count; ++i)
                {
                    m_vRangeOriginPos = new Vector2(m_listTarget[i].Position.x, m_listTarget[i].Position.y);
                    break;
                }
            }

            // Replaces m_listTarget with everything in range before the actor processes it.
            SetRangeSkillTarget();
        }

        // The actor is asked to set buffs only for equipment skills used with auto-play off.
        bool setBuff = GlobalVariables.g_bAutoSkillPlay == false && m_bIsEquipmentSkill;
        m_cActor.SkillProcess(ref m_cSkillInfo, ref m_listTarget, setBuff);

        // Components are added here unless a special motion is running or the skill is flagged to
        // add them at cast timing.
        if (false == m_cActor.m_bSpecialSkillMotion_Ing && false == m_cSkillInfo.m_bIsCastTimingInvoke)
        {
            InGameLoader.m_cInGameMain.AddSkillComponentAll(ref m_cActor, ref m_cSkillInfo, ref m_listTarget);
        }

        m_listDelay[(int)ENUM_DELAY_TYPE.DELAY_SOUND].StartDelay(0.05f, null);

        //SC같은 장비스킬은 외부 요소로 인해 이 쿨타임 처리가 되지 않는다.
        if (m_cUISkillButton == null && m_bMonsterAI == false)
        {
            // Skills with a button, and monster skills, get no cooldown from here.
            m_listDelay[(int)ENUM_DELAY_TYPE.DELAY_COOLTIME].StartDelay(m_cSkillInfo.m_fCoolTime, null);
        }

        if (m_cActor.m_bIsAlly && m_cSkillInfo.m_bIsTeamSkill == false)
        {
            // Counted for ally skills other than team skills.
            InGameLoader.m_cInGameMain.AddSkillInvokeCount(m_cSkillInfo);
        }

        // 장비 스킬 사용중인지 체크해야한다.
        if (m_cActor.m_bEquipSkillPlaying)
        {
            m_cActor.m_bEquipSkillPlaying = false;
        }
    }

    private void PlaySkillSound(params object[] _arglist)
    {
        
    }

    private void EndCoolTime()
    {
        EndSkillCoolTime();
    }
    #endregion

    /// <summary>
    /// Each living target becomes a centre; a lasting area keeps the origin it started with. Actors
    /// within m_fDamageActionValue of m_vRangeOriginPos on the chosen side replace the target list.
    /// </summary>
    private void SetRangeSkillTarget()
    {
        // Built in a separate list while m_listTarget is being read, then copied back at the end.
        List<ObjectActor> tempRange = new List<ObjectActor>();
        for (int i = 0; i < m_listTarget.Count; ++i)
        {
            List<ObjectActor> figure = null;
            if (m_listTarget[i].getStats == eOBJECTACTORSTATS.DEAD)
            {
                continue;
            }

            // Every living target is flagged as a centre; the flag is not cleared here.
            m_listTarget[i].m_bRangeSkillCenter = true;
            // An instant area measures from each centre's own x, with y 0.
            if (m_bRangeDamage == false)
                m_vRangeOriginPos = new Vector2(m_listTarget[i].Position.x, 0f);

            if (m_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_RANGE_TARGET_ENEMY || m_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_RANGE_TARGET_ENEMY_ALL)
            {
                // Enemy-side types search the side opposite the centre, ally-side types the
                // centre's own side.
                figure = (m_listTarget[i].m_bIsAlly) ? InGameLoader.m_cInGameMain.NowEnemyList : InGameLoader.m_cInGameMain.NowAllyList;
            }

            else if (m_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_RANGE_TARGET_ALLY || m_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_RANGE_TARGET_ALLY_ALL || m_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_RANGE_TARGET_ALLY_HP)
            {
                figure = (m_listTarget[i].m_bIsAlly) ? InGameLoader.m_cInGameMain.NowAllyList : InGameLoader.m_cInGameMain.NowEnemyList;
            }

            for (int j = 0; j < figure.Count; ++j)
            {
                // The candidate's y is fixed at 0, and so is the origin's, except that a lasting
                // area's origin keeps its first target's y.
                Vector2 vTargetPos = new Vector2(figure[j].Position.x, 0f);
                float fDist = Vector2.Distance(m_vRangeOriginPos, vTargetPos);

                // Example for an instant area: origin x 5 and m_fDamageActionValue 2 take actors
                // at x 3 and x 7 but not x 7.1.
                if (fDist <= m_cSkillInfo.m_fDamageActionValue && tempRange.Contains(figure[j]) == false)
                {
                    // An actor in range of several centres is added only once.
                    tempRange.Add(figure[j]);
                }
            }
        }

        m_listTarget.Clear();
        for (int i = 0; i < tempRange.Count; ++i)
        {
            ObjectActor figure = tempRange[i];
            m_listTarget.Add(figure);
        }
    }

    /// <summary>
    /// Re-resolves targets each frame of a lasting area; with none, the list stays as
    /// SetApplyTarget left it and the zone is not rebuilt.
    /// </summary>
    private void UpdateRangeDurationSkill()
    {
        SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref m_listTarget, ref m_cSkillInfo);

        if (0 >= m_listTarget.Count)
        {
            return;
        }

        SetRangeSkillTarget();
    }

    /// <summary>
    /// Ends a lasting area at once, so SkillUpdate stops ticking it.
    /// </summary>
    public void DestroyRangeDurationSkill()
    {
        m_fRangeDamageDurationTime = 0;
        m_fRangeDamageElapseTime = 0;
        m_bRangeDamage = false;
    }

    /// <summary>
    /// Re-arms the opening wait; clearing the started flag of DELAY_FIRSTCOOL (index 0) makes
    /// SkillUpdate start it again with the class delay.
    /// </summary>
    public void ResetFirstCoolTime()
    {
        m_bFirstCoolTime = true;
        m_listDelay[0].m_bStartDelay = false;
    }

    /// <summary>
    /// Checks run in order, so a heal that also carries a damage-over-time heal buff ends at 99.
    /// </summary>
    private void SetInvokeSortingOrder()
    {
        m_nInvokeSortingOrder = 0;

        if (m_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
        {
            m_nInvokeSortingOrder = 100;
        }

        if(m_cSkillInfo.m_cBuffInfo != null)
        {
            if (m_cSkillInfo.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.DOT_HEAL || m_cSkillInfo.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.DOT_HEAL_PER)
            {
                m_nInvokeSortingOrder = 99;
            }
        }
    }

    // 안달리는 경우 : HP 90%, 자신에게 이로우면서 해당사항이 없을때, 버프중 같은게 있을때
    public bool CheckInvokeAble()
    {
        // A local list, so m_listTarget is left undisturbed.
        List<ObjectActor> listTarget = new List<ObjectActor>();
        SkillTargetCategorization.SetApplyTarget(ref m_cActor, ref listTarget, ref m_cSkillInfo);

        if (m_nInvokeSortingOrder >= 99)
        {
            for (int i = 0; i < listTarget.Count; ++i)
            {
                // Example: with full HP 1000 the line is 900; a target at 899 lets the heal run,
                // one at 900 does not.
                float fApply = listTarget[i].fullHealthPoint * 0.9f;
                if (fApply > listTarget[i].healthPoint)
                {
                    return true;
                }
            }
        }
        else
        {
            bool buffSkill = false;
            if (m_cSkillInfo.m_cBuffInfo != null)
            {
                if (m_cSkillInfo.m_cBuffInfo.m_eToken != eCONDITION_TOKEN.NONE)
                {
                    buffSkill = true;
                }
            }

            // A speed above 1 marks a twin skill, which needs an opposing actor within 2 units
            // instead of 7.
            bool isTwinSkill = (1.0f < SkillAnimationCategorization.SetSkillAnimationSpeed(ref m_cSkillInfo));
            if (isTwinSkill || m_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_DAMAGE || m_cSkillInfo.IsProjectileDamage() || buffSkill)
            {
                float patternRange = (isTwinSkill) ? 2.0f : 7.0f;
                List<ObjectActor> listEnemy = (m_cActor.m_bIsAlly) ? InGameLoader.m_cInGameMain.NowEnemyList : InGameLoader.m_cInGameMain.NowAllyList;
                for (int i = 0; i < listEnemy.Count; ++i)
                {
                    // Only x counts; vertical spread is ignored.
                    float nowDistance = (new Vector2(listEnemy[i].Position.x, 0.0f) - new Vector2(m_cActor.Position.x, 0.0f)).magnitude;
                    if (nowDistance < patternRange)
                    {
                        return true;
                    }
                }
                // Damage, projectile, buff and twin skills return false when nothing opposing is
                // close, even if targets exist.
                return false;
            }
            else if (0 < listTarget.Count)
            {
                // Any other skill runs whenever at least one target exists.
                return true;
            }
        }

        return false;
    }
}

#endregion
