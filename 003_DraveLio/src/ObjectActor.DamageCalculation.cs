/*
 * Works out what a hit does to this actor: normal attacks, skill hits and buff ticks each send
 * attacker stats and this actor's defensive stats through m_cCharInfo's damage formulas, then
 * apply barriers, element scaling, a game-mode penalty, reflect and life steal. The three
 * calculators leave their results in the shared fields m_fFinalDmg, m_fFinalMagicDmg,
 * m_fFinalAttrDmg and m_eDmgTimingAttr. BarrierCheck reads and rewrites those fields, so each
 * calculator must fill the separate physical and magic parts before calling it. The rest spawns
 * attack effects, decides whether a requested clip meets a blocking state, pops damage and heal
 * numbers from the shared font pool, and resets combat state when a wave starts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class ObjectActor : BaseObject
{
    /// <summary>
    /// True only when a skill-act message exists and its Step reports NONE; with no message this
    /// returns false.
    /// </summary>
    public bool IsDoneSpeech()
    {
        if (m_cSkillActMsg != null)
        {
            if (m_cSkillActMsg.Step() == eDIRECTION_STEP.NONE)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Attaches the fire effect, or a buff effect for buff-carrying attack-effect skills, under
    /// effectBody. Returns false when the skill animation offset is above 1, the resource path is
    /// null or empty, effectBody is missing, or the preloaded effect fails to load.
    /// </summary>
    protected bool createAttackEffectObject()
    {
        if (m_cCharInfo == null)
        {
            Debug.LogError("createAttackEffectObject m_cCharInfo == null");
        }

        // The same above-1.0 offset threshold makes IsSpecialSituation return true, so no effect
        // is spawned while that state holds.
        if (m_fSkillAnimationOffset > 1.0f)
        {
            return false;
        }

        string path = m_cCharInfo.getResPath((int)eRESOURCETYPE.RESOURCETYPE_FIREEFFECT);
        if (path == null)
            return false;

        if (0 < path.Length)
        {
            if (effectBody != null)
            {
                string strResPath = path;
                bool useLoader = false;
                // Attack-effect skills with buff info swap in the buff resource, load it through
                // the asset-bundle branch below, and start the EndBuffDuration coroutine right
                // away.
                if (m_cSkillInfo != null)
                {
                    if (m_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_ATTACKEFFECT)
                    {
                        if (m_cSkillInfo.m_cBuffInfo != null)
                        {
                            strResPath = m_cSkillInfo.getResPath((int)eRESOURCETYPE.RESOURCETYPE_BUFF);
                            useLoader = true;
                            StartCoroutine(EndBuffDuration());
                        }
                    }
                }

                // The buff resource path can be null even when the fire path was valid, so it is
                // checked again.
                if (strResPath == null)
                    return false;

                GameObject prefObj = null;
                if (!useLoader)
                {
                    prefObj = InGameLoader.LoadPreLoadEffect(strResPath, isInverse, true);
                    if (prefObj == null)
                        return false;

                    bool isRootInverse = isInverse;
                    Transform srcTr = prefObj.transform;
                    // Setting Transform.parent keeps the world pose, which changes the local
                    // values. The prefab's local pose is saved here and restored after
                    // reparenting, so its authored offsets apply relative to effectBody.
                    Vector3 originPos = srcTr.localPosition;
                    Vector3 originScale = srcTr.localScale;
                    Quaternion originRot = srcTr.localRotation;

                    srcTr.parent = effectBody.transform;
                    if (!isRootInverse)
                    {
                        if (isInverse)
                        {
                            if (m_eActorType != eOBJECTACTOR_TYPE.eCHAPTER_BOSS)
                            {
                                originRot.z = -180.0f;
                                originScale.y = -1.0f * Mathf.Abs(originScale.y);
                            }
                        }
                    }

                    srcTr.localPosition = originPos;
                    srcTr.localScale = originScale;
                    srcTr.localRotation = originRot;
                }
                else
                {
                    // For inverse actors, a mirrored variant named strResPath plus strBackString
                    // is tried first. If that asset is missing or loading yields null, the plain
                    // resource is loaded instead. Both carry this object's tag.
                    if (isInverse)
                    {
                        UnityEngine.Object mobObj = Common.Util.PrefabExists(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, strResPath + Common.Consts.strBackString);
                        if (mobObj)
                            prefObj = Common.Util.LoadGameObjectNotInit(effectBody, mobObj, gameObject.tag);
                    }

                    if (prefObj == null)
                    {
                        prefObj = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, effectBody, strResPath, gameObject.tag);
                    }
                }

                // This branch returns true even if the asset-bundle load produced no object.
                return true;
            }
            else
                return false;
        }
        else
            return false;
    }

    /// <summary>
    /// Returns true when one of the checked actor states applies to the requested clip. Dead always
    /// yields false. Checks run in order and the first match wins, so a state listed earlier
    /// overrides later ones.
    /// </summary>
    private bool IsSpecialSituation(eANIMATIONCLIP _eAnimeClip)
    {
        if (_eAnimeClip == eANIMATIONCLIP.Dead)
            return false;

        // Any isIlseom value other than -1 matches every clip except Dead.
        if (isIlseom != -1)
            return true;

        if (isRising != null)
        {
            if (isRising.Equals(this))
            {
                if (_eAnimeClip == eANIMATIONCLIP.KnockBack)
                    return true;
            }
        }

        // While the facial animation plays, only the skill-use and skill-direction flags count.
        // Otherwise m_bSpecialSkillMotion_Ing also matches.
        if (m_cFacial != null)
        {
            if (m_cFacial.m_bPlayingAnimation == true)
            {
                if (m_bIsUseSkill || NowSkillDirection)
                    return true;
            }
            else if (m_bIsUseSkill || NowSkillDirection || m_bSpecialSkillMotion_Ing)
                return true;
        }
        else if (m_bIsUseSkill || NowSkillDirection || m_bSpecialSkillMotion_Ing)
            return true;

        if (m_fSkillAnimationOffset > 1.0f && _eAnimeClip != eANIMATIONCLIP.Dead)
            return true;

        // KnockBack first clears OnlyAnimation. It then matches for chapter or world-raid bosses,
        // any positive shared, physical or magic barrier, the ignore-knockback flag, or any
        // invincibility flag.
        if (_eAnimeClip == eANIMATIONCLIP.KnockBack)
        {
            if (OnlyAnimation)
                OnlyAnimation = false;

            // 넉백 무시 BARRIER
            if (m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS || m_eActorType == eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS)
                return true;
            if (BarrierPoint > 0)
                return true;
            if (PhysicalBarrierPoint > 0 || MagicBarrierPoint > 0)
                return true;

            if (isIgnoreNockback)
                return true;

            if (isInvincible || isPhysicalInvincible || isMagicInvincible)
            {
                return true;
            }

        }
        else
        {
            // Stun is checked only for clips other than KnockBack; Dead was already excluded at
            // the top.
            if (isStun)
                return true;
        }

        // A basic attack requested while either skill attack clip is current is matched, which
        // keeps the skill clip running.
        if (_eAnimeClip == eANIMATIONCLIP.Attack_001)
        {
            if (m_eCurrAnimeClip == eANIMATIONCLIP.Skill_Attack_001 ||
                m_eCurrAnimeClip == eANIMATIONCLIP.Skill_Attack_002)
                return true;
        }

        // A fixed-position actor matches every clip except Idle_001 and Attack_001.
        if (isFixedPosition)
        {
            if (_eAnimeClip != eANIMATIONCLIP.Idle_001)
            {
                if (_eAnimeClip != eANIMATIONCLIP.Attack_001)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Zero or negative amounts show nothing. If the pool has no free font, the call does nothing.
    /// </summary>
    public void DamageNumber(int _nDamage, Color _Color)
    {
        if (_nDamage <= 0)
        {
            return;
        }

        ActorDamageFont font = InGameLoader.m_cInGameMain.DamageFontManager().GetUseableFont();
        if (font != null)
        {
            font.m_cScript.init((int)(_nDamage * 1.0f), _Color);
            font.m_cScript.setScale(3.6f, 3.6f, 3.6f);
            font.m_cScript.IsAlly = m_bIsAlly;
            Vector3 vPos = m_tmObjectTransform.position;

            // Unity Color equality compares components, so only pure green numbers are raised 0.5
            // units.
            if(Color.green == _Color)
            {
                vPos.y += 0.5f;
            }

            // Depth is pinned to -1 whatever the actor's z, and the same position is stored as the
            // font's origin.
            vPos.z = -1.0f;
            font.m_gObj.transform.position = vPos;
            font.m_cScript.SetOriginPos(vPos);
            font.m_bUse = true;
        }
    }

    /// <summary>
    /// Unlike DamageNumber, this does not skip zero or negative amounts. The number appears at
    /// HPNode, or at world point (0, 1, 0) when there is no HP node.
    /// </summary>
    public void DamageHealNumber(int _nDamage, bool _bCreateEffect=false)
    {
        if(_bCreateEffect)
        {
            if (m_cGameObjectPool != null)
                m_cGameObjectPool.PlayWaveHealEffect();
        }

        ActorDamageFont font = InGameLoader.m_cInGameMain.DamageFontManager().GetUseableFont();
        if (font != null)
        {
            Vector3 pos;
            if (HPNode != null)
                pos = HPNode.position;
            else
                pos = Vector3.up;

            font.m_cScript.initHealFont((int)(_nDamage * 1.0f), pos);
            // Heal numbers use a flatter scale than damage numbers, which use 3.6 on every axis.
            font.m_cScript.setScale(3.6f, 2.88f, 1.0f);
            font.m_cScript.m_cActor = this;
            font.m_bUse = true;
        }
    }

    /// <summary>
    /// Resolves a normal attack from _cAttActor. The final total is left in m_fFinalDmg and the
    /// element bonus in m_fFinalAttrDmg. _bShieldSkill is set when the shared BarrierPoint took
    /// part of the hit.
    /// </summary>
    public void UpdateDamageCalculate(out bool _bShieldSkill, ObjectActor _cAttActor)
    {
        int nLevel = 0;
        float fPower = 0.0f;
        float fMagicPower = 0.0f;
        float fIgnoreDefensePer = 0.0f;
        float fIgnoreMagicDefensePer = 0.0f;
        _bShieldSkill = false;

        // Life steal, like the reflect stat, is in per-mille: 50 steals 5% of the final damage at
        // the end of this method.
        float fHealRatio = _cAttActor.InGameAblillity.getStatValue( ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER );
        float fReflectRatio = 0.0f;
        float fDodgeRatio = 0.0f;
        m_fFinalAttrDmg = 0.0f;
        m_eDmgTimingAttr = eELEMENTTYPE.UNKNOWN;
        m_bIsSuperiorityAttr = false;

        // A tower attacker contributes no physical or magic power, and its ignore-defense values
        // stay 0.
        if (_cAttActor.m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
        {
            fPower = 0.0f;
            fMagicPower = 0.0f;
        }
        else
        {
            fPower = _cAttActor.getInGameFinalPower();
            fMagicPower = _cAttActor.getInGameFinalMagicPower();
            fIgnoreDefensePer = _cAttActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.IGNORE_DEFENSE_PER);
            fIgnoreMagicDefensePer = _cAttActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.IGNORE_MAGIC_DEFENSE_PER);
        }
        // Level comes from this defender's char info and is used as the level argument of both
        // formulas.
        nLevel = m_cCharInfo.m_nLevel;

        // A tower defender passes 0 for shield rate and dodge. Its reflect ratio stays 0, and
        // m_bIsDodge is not refreshed here.
        if (m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
        {
            // Both formulas write m_bIsCritical and m_bIsShieldRate, so the magic call's out
            // values replace the physical ones.
            m_fFinalDmg = m_cCharInfo.getTotalDamage(out m_bIsCritical, out m_bIsShieldRate, _cAttActor, nLevel, 0, fPower, m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE), 0, fIgnoreDefensePer);
            m_fFinalMagicDmg = m_cCharInfo.getTotalMagicDamage(out m_bIsCritical, out m_bIsShieldRate, _cAttActor, nLevel, 0, fMagicPower, m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE), fIgnoreMagicDefensePer);
        }
        else
        {
            fReflectRatio = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.REFLECT_DAMAGE_PER);
            fDodgeRatio = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.EVADE_PER);
            m_fFinalDmg = m_cCharInfo.getTotalDamage(out m_bIsCritical, out m_bIsShieldRate, _cAttActor, nLevel, m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.SHIELD_RATE_PER), fPower, m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE), fDodgeRatio, fIgnoreDefensePer);
            m_fFinalMagicDmg = m_cCharInfo.getTotalMagicDamage(out m_bIsCritical, out m_bIsShieldRate, _cAttActor, nLevel, m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.SHIELD_RATE_PER), fMagicPower, m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE), fIgnoreMagicDefensePer);
            // For non-towers, dodge and critical are then read back from the char info, overriding
            // the out values.
            m_bIsDodge = m_cCharInfo.isDodge;
            m_bIsCritical = m_cCharInfo.isCritical;

            // A critical hit on a non-boss monster switches its moving controller to CRITICAL
            // unless it already is. The cast assumes monster actors carry MonsterInfo.
            if (m_eHeroType == eACTOR_INGAME_TYPE.MONSTER && m_bIsCritical && m_cSpecialMovingController != null)
            {
                MonsterInfo cMonsterInfo = (MonsterInfo)m_cCharInfo;
                if (m_cSpecialMovingController.MovingType() != ENUM_MOVING_TYPE.CRITICAL && !cMonsterInfo.m_bIsBoss)
                    m_cSpecialMovingController.SetMovingType(ENUM_MOVING_TYPE.CRITICAL);
            }
        }

        // 물리무적 마법무적..
        if (isPhysicalInvincible)
            m_fFinalDmg = 0f;
        if (isMagicInvincible)
            m_fFinalMagicDmg = 0f;

        // Invincibility zeroing happens before BarrierCheck, so a zeroed part takes nothing from
        // its barrier.
        BarrierCheck();

        // On a dodge the parts are never summed, so m_fFinalDmg keeps only the physical part left
        // after barriers.
        if (m_bIsDodge)
        {
            return;
        }

        // From here m_fFinalDmg is the combined hit. m_fFinalMagicDmg still holds its own part.
        m_fFinalDmg = m_fFinalDmg + m_fFinalMagicDmg;

        // 물리, 마법 보호막 == BarrierPoint
        if (BarrierPoint > 0)
        {
            // The shared barrier absorbs the combined hit. With a barrier of 100, a 150 hit leaves
            // -50, so 50 gets through and the barrier becomes 0. An 80 hit leaves 20 barrier and 0
            // damage.
            _bShieldSkill = true;
            BarrierPoint -= m_fFinalDmg;
            if (BarrierPoint < 0)
            {
                m_fFinalDmg = Mathf.Abs(BarrierPoint);
                BarrierPoint = 0;
            }
            else
            {
                m_fFinalDmg = 0;
            }
        }

        // A hit that is fully absorbed or zero stops here: no element scaling, penalty, reflect,
        // life steal or sound.
        if (m_fFinalDmg <= 0)
            return;

        if (_cAttActor != null)
        {
            // GetAttributeValue returns a multiplier and sets m_eDmgTimingAttr. Only the
            // difference is stored. For 200 damage at scale 1.2, m_fFinalAttrDmg is 40 and
            // m_fFinalDmg stays 200.
            float fScale = BaseListManager<DamageAttributeManager, DamageAttributeInfo, int>.getInstance().GetAttributeValue(out m_eDmgTimingAttr, _cAttActor, this);
            // The "&& true" adds nothing: superiority means a multiplier above 1.
            m_bIsSuperiorityAttr = ((fScale > 1.0f && true) ? true : false);
            m_fFinalAttrDmg = (m_fFinalDmg * fScale) - m_fFinalDmg;
        }

        // A weakening element is folded into the base damage instead. At scale 0.8, 200 becomes
        // 160 and the bonus is reset to 0.
        if (m_fFinalAttrDmg < 0.0f)
        {
            m_fFinalDmg += m_fFinalAttrDmg;
            m_fFinalAttrDmg = 0.0f;
        }

        // Outside PVP, the POWER_PENALTY percentage lowers damage to allies and raises it to
        // enemies. At 10, 200 becomes 180 or 220. The element bonus is not scaled by it.
        if (eGAMEMODE.PVP != GlobalVariables.g_eGameMode)
        {
            if(m_bIsAlly)
            {
                m_fFinalDmg -= m_fFinalDmg * (Settings.POWER_PENALTY[Settings.POWER_PENALTY_TYPE].powerPenalty * 0.01f);
            }
            else
            {
                m_fFinalDmg += m_fFinalDmg * (Settings.POWER_PENALTY[Settings.POWER_PENALTY_TYPE].powerPenalty * 0.01f);
            }
        }

        // Reflect and life steal are per-mille of the damage after the penalty: 200 damage with a
        // ratio of 100 gives 20.
        float fReflectDamage = m_fFinalDmg * (fReflectRatio / 1000f);
        float fHealDamage = m_fFinalDmg * (fHealRatio / 1000f);

        if (fReflectDamage > 0)
        {
            // The attacker takes the reflected damage; with INVERSE_DMG_OBJ set it is also shown
            // on the attacker.
            if (Settings.INVERSE_DMG_OBJ)
            {
                bool bValue = _cAttActor.updateDamage(fReflectDamage, 0f, _cAttActor);
            }
            else
            {
                bool bValue = _cAttActor.updateDamage(fReflectDamage);
            }

            // A reflect sprite is shown one unit above this actor when a texture plane is free.
            Texture_Plane cTexturePlane = InGameLoader.m_cInGameMain.DamageFontManager().GetUseableTexturePlane();
            if (cTexturePlane != null)
            {
                cTexturePlane.SetPosition(Position + Vector3.up);
                cTexturePlane.SetTexture(Common.Consts.strCommonDamageReflectSpriteName, ePLANE_TYPE.eINGAME_FONT);
            }
        }

        if (fHealDamage > 0)
        {
            // Stolen life is added straight to the attacker's healthPoint, not through
            // adjustHealthPoint, and shown in magenta on the attacker.
            _cAttActor.healthPoint += fHealDamage;
            _cAttActor.DamageNumber((int)fHealDamage, Color.magenta);

            Texture_Plane cTexturePlane = InGameLoader.m_cInGameMain.DamageFontManager().GetUseableTexturePlane();
            if (cTexturePlane != null)
            {
                cTexturePlane.SetPosition(_cAttActor.Position + Vector3.up);
                cTexturePlane.SetTexture(Common.Consts.strCommonDamageHealSpriteName, ePLANE_TYPE.eINGAME_FONT);
            }
        }

        // The hit sound plays only when the defender is not an ally.
        if (!m_bIsAlly)
            sAudioManager.getInstance().BattleSoundPlay(Common.Consts.strEffectCommonPhysicalWeaponDamageClip);
    }

    /// <summary>
    /// Returns the damage, or heal amount, of one skill hit on this actor. It also leaves the
    /// physical part, the element bonus and the element in the shared fields. Team skills can
    /// return early with only their flat value.
    /// </summary>
    public float UpdateSkillDamageCalculate(ObjectActor _cAttActor, SkillInfo _cSkillInfo)
    {
        float fPower = 0.0f;
        float fMagicPower = 0.0f;
        float fIgnoreDefensePer = 0.0f;
        float fIgnoreMagicDefensePer = 0.0f;
        int nLevel = 1;
        float fPhsicalDefense = 0.0f;
        float fMagicDefense = 0.0f;
        float fShieldRate = 0.0f;
        float fAttResist = 0.0f;
        float fReflectDmg = 0.0f;
        float fDodge = 0.0f;

        float fHealRatio = _cAttActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER);
        m_fFinalAttrDmg = 0.0f;
        m_eDmgTimingAttr = eELEMENTTYPE.UNKNOWN;
        m_bIsSuperiorityAttr = false;

        // Absolute values are scaled by 10. For HP-based types they become per-mille of HP: 5
        // gives 50, which is 5% of the HP. Otherwise they are added flat after the formulas.
        float fUniqueValue = _cSkillInfo.m_fDamageAbsoluteValue * 10f;
        float fUniqueMagicValue = _cSkillInfo.m_fMagicDamageAbsoluteValue * 10f;

        // Skill proportions are percentages: a damage value of 150 becomes 1.5.
        float fSkillProation = _cSkillInfo.m_fDamageValue * 0.01f;
        float fSkillMagicProation = _cSkillInfo.m_fMagicDamageValue * 0.01f;

        fPower = _cAttActor.getInGameFinalPower();
        fMagicPower = _cAttActor.getInGameFinalMagicPower();

        switch (_cSkillInfo.m_eDamageAbsoluteValueType)
        {
            case eDAMAGE_ABSOLUTEVALUETYPE.DAMAGE_TOTAL_HP_PER:
                // Uses this target's HP. At 2000 max HP, an absolute value of 5 becomes a flat
                // 100.
                fUniqueValue = fullHealthPoint * (fUniqueValue / 1000f);
                fUniqueMagicValue = fullHealthPoint * (fUniqueMagicValue / 1000f);
                break;
            case eDAMAGE_ABSOLUTEVALUETYPE.DAMAGE_CURRENT_HP_PER:
                fUniqueValue = healthPoint * (fUniqueValue / 1000f);
                fUniqueMagicValue = healthPoint * (fUniqueMagicValue / 1000f);
                break;
            // Power is summed over every actor in the attacker's list. The absolute value becomes
            // the proportion instead (5 gives 0.05), and flat damage is cleared.
            case eDAMAGE_ABSOLUTEVALUETYPE.TOTAL_ACTOR_DMG:
                {
                    List<ObjectActor> list = InGameLoader.m_cInGameMain.GetMyActorList(_cAttActor);
                    fPower = 0;
                    fMagicPower = 0;
                    for (int i = 0; i < list.Count; i++)
                    {
                        fPower += list[i].getInGameFinalPower();
                        fMagicPower += list[i].getInGameFinalMagicPower();
                    }
                    fSkillProation = fUniqueValue / 1000f;
                    fSkillMagicProation = fUniqueMagicValue / 1000f;
                    fUniqueValue = 0;
                    fUniqueMagicValue = 0;
                }
                break;
        }
        // A team skill's damage is only its flat value, which is 0 for TOTAL_ACTOR_DMG. The
        // element bonus is computed only when the attacker has inventory hero info.
        if (_cSkillInfo.m_bIsTeamSkill == true)
        {
            m_fFinalDmg = fUniqueValue + fUniqueMagicValue;
            float fFinalTotalTeamSkillDmg = m_fFinalDmg;
            if (_cAttActor.m_cInvenHeroInfo != null)
            {
                float fScale = BaseListManager<DamageAttributeManager, DamageAttributeInfo, int>.getInstance().GetAttributeValueElement(_cSkillInfo.m_eElement, _cAttActor, m_cCharInfo.m_eAttr);
                m_bIsSuperiorityAttr = ((fScale > 1.0f && true) ? true : false);
                m_fFinalAttrDmg = (fFinalTotalTeamSkillDmg * fScale) - fFinalTotalTeamSkillDmg;
            }

            _cSkillInfo.m_cActor.m_fFinalAttrDmg = m_fFinalAttrDmg;

            List<ObjectActor> cList;
            if (_cSkillInfo.m_cActor.m_bIsAlly == true)
                cList = InGameLoader.m_cInGameMain.NowAllyList;
            else
                cList = InGameLoader.m_cInGameMain.NowEnemyList;

            // The bonus is split evenly over the skill owner's side and truncated to an int per
            // actor. With 90 over 4 actors, each gets 22.
            float fAttributeBonusPower = m_fFinalAttrDmg / cList.Count;
            for (int i = 0; i < cList.Count; i++)
            {
                cList[i].SetElementDamage(_cSkillInfo.m_eElement, (int)fAttributeBonusPower);
            }

            // The damage-info display is refreshed. In WORLD_BOSS mode the main object must be an
            // InGameMainWorldBoss, because the result of the "as" cast is used without a null
            // check.
            if (GlobalVariables.g_eGameMode != eGAMEMODE.WORLD_BOSS)
            {
                if (InGameLoader.m_cInGameMain.m_cDamageInfo != null)
                {
                    InGameLoader.m_cInGameMain.m_cDamageInfo.UpdateDamageInfo();
                }
            }
            else
            {
                InGameMainWorldBoss cWorldBossMain = InGameLoader.m_cInGameMain as InGameMainWorldBoss;
                if (cWorldBossMain.m_cWorldBossDamageInfo != null)
                {
                    cWorldBossMain.m_cWorldBossDamageInfo.UpdateDamageInfo();
                }
            }

            if (m_fFinalAttrDmg > 0)
                m_eDmgTimingAttr = _cSkillInfo.m_eElement;

            // Team skills return the flat total before element scaling; the bonus is handed out
            // via SetElementDamage instead. TOTAL_ACTOR_DMG continues into the full calculation
            // with the summed power.
            if (_cSkillInfo.m_eDamageAbsoluteValueType != eDAMAGE_ABSOLUTEVALUETYPE.TOTAL_ACTOR_DMG)
                return fFinalTotalTeamSkillDmg;
        }

        fIgnoreDefensePer = _cAttActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.IGNORE_DEFENSE_PER);
        fIgnoreMagicDefensePer = _cAttActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.IGNORE_MAGIC_DEFENSE_PER);

        // Towers take their level from inventory hero info here, whereas UpdateDamageCalculate
        // reads m_cCharInfo.
        if (m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
            nLevel = m_cInvenHeroInfo.level;
        else
            nLevel = m_cCharInfo.m_nLevel;

        fPhsicalDefense = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE);
        fMagicDefense = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE);
        fShieldRate = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.SHIELD_RATE_PER);
        fReflectDmg = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.REFLECT_DAMAGE_PER);
        fDodge = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.EVADE_PER);

        // Resistance depends on the skill's element and feeds both damage formulas.
        fAttResist = GetAttResist(_cSkillInfo.m_eElement);

        // Heal skills use heal formulas without defense or resistance. Later steps skip barriers,
        // penalty, element scaling, reflect and life steal for heals.
        if (_cSkillInfo.m_eDamageType != eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
        {
            m_fFinalDmg = m_cCharInfo.getTotalSKillDamage(out m_bIsCritical, out m_bIsShieldRate, _cAttActor, nLevel, fShieldRate, fPower, fPhsicalDefense, fSkillProation, fAttResist, fDodge, fIgnoreDefensePer);
            m_fFinalMagicDmg = m_cCharInfo.getTotalSKillMagicDamage(out m_bIsCritical, out m_bIsShieldRate, _cAttActor, nLevel, fShieldRate, fMagicPower, fMagicDefense, fSkillMagicProation, fAttResist, fDodge, fIgnoreMagicDefensePer);
        }
        else
        {
            m_fFinalDmg = m_cCharInfo.getTotalHealDamage(out m_bIsCritical, _cAttActor, nLevel, fPower, fSkillProation);
            m_fFinalMagicDmg = m_cCharInfo.getTotalHealMagicDamage(out m_bIsCritical, _cAttActor, nLevel, fMagicPower, fSkillMagicProation);
        }

        if(isPhysicalInvincible)
            m_fFinalDmg = 0f;
        else
            m_fFinalDmg += fUniqueValue;//물리절대값은 무적검사들어간 옵션값임

        if (isMagicInvincible &&
            _cSkillInfo.m_eDamageType != eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)//힐량은 절대값 고정값임
            m_fFinalMagicDmg = 0f;
        else
            m_fFinalMagicDmg += fUniqueMagicValue;//마법절대값은 무적검사들어간 옵션값임

        // Per-type barriers run after invincibility and flat values, so flat damage can also be
        // absorbed.
        if (_cSkillInfo.m_eDamageType != eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
            BarrierCheck();

        // The total is kept in a local. m_fFinalDmg keeps the physical part unless a weakening
        // element replaces it below.
        float dmg = m_fFinalDmg + m_fFinalMagicDmg;

        // 페널티?
        if (_cSkillInfo.m_eDamageType != eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL && eGAMEMODE.PVP != GlobalVariables.g_eGameMode)
        {
            // Unlike normal attacks, the penalty here comes before the shared barrier, so the
            // barrier absorbs the adjusted amount.
            if (m_bIsAlly)
            {
                dmg -= dmg * (Settings.POWER_PENALTY[Settings.POWER_PENALTY_TYPE].powerPenalty * 0.01f);
            }
            else
            {
                dmg += dmg * (Settings.POWER_PENALTY[Settings.POWER_PENALTY_TYPE].powerPenalty * 0.01f);
            }
        }

        // 물리, 마법 보호막 == BarrierPoint
        if (BarrierPoint > 0 && _cSkillInfo.m_eDamageType != eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
        {
            // Same absorb rule as normal attacks, but _bShieldSkill has no counterpart here.
            BarrierPoint -= dmg;
            if (BarrierPoint < 0)
            {
                dmg = Mathf.Abs(BarrierPoint);
                BarrierPoint = 0;
            }
            else
            {
                dmg = 0;
            }
        }

        if (_cSkillInfo.m_eDamageType != eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
        {
            // Runs even when the barrier left 0, in which case the bonus is 0.
            float fScale = BaseListManager<DamageAttributeManager, DamageAttributeInfo, int>.getInstance().GetAttributeValue(out m_eDmgTimingAttr, _cAttActor, this);
            m_bIsSuperiorityAttr = ((fScale > 1.0f && true) ? true : false);
            m_fFinalAttrDmg = (dmg * fScale) - dmg;
        }

        // A negative bonus lowers the returned total and also overwrites m_fFinalDmg with it.
        if (m_fFinalAttrDmg < 0.0f)
        {
            dmg += m_fFinalAttrDmg;
            m_fFinalAttrDmg = 0.0f;
            m_fFinalDmg = dmg;
        }

        // With INVERSE_DMG_OBJ the skill's owner receives the same element bonus value.
        if(Settings.INVERSE_DMG_OBJ)
        {
            _cSkillInfo.m_cActor.m_fFinalAttrDmg = m_fFinalAttrDmg;
        }

        // Any positive bonus is tagged with the skill's element, replacing the element set by
        // GetAttributeValue.
        if (m_fFinalAttrDmg > 0)
            m_eDmgTimingAttr = _cSkillInfo.m_eElement;

        if (_cSkillInfo.m_eDamageType != eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
        {
            float fReflectDamage = dmg * (fReflectDmg / 1000f);
            float fHealDamage = dmg * (fHealRatio / 1000f);
            if (fReflectDamage > 0)
            {
                if (Settings.INVERSE_DMG_OBJ)
                {
                    bool bValue = updateDamage( fReflectDamage, 0f, _cAttActor );
                }
                else
                {
                    bool bValue = _cAttActor.updateDamage( fReflectDamage );
                }
            }
            // Life steal here shows the magenta number only, without the heal sprite used for
            // normal attacks.
            if (fHealDamage > 0)
            {
                _cAttActor.healthPoint += fHealDamage;
                _cAttActor.DamageNumber((int)fHealDamage, Color.magenta);
            }
        }

        // The heal increase is a multiplier, not a percentage: 0.2 turns 100 into 120. It is
        // applied last.
        if (_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
        {
            if (isIncreaseHealDamagePer > 0.0f)
            {
                dmg += (dmg * isIncreaseHealDamagePer);
            }
        }

        if (!m_bIsAlly)
            sAudioManager.getInstance().BattleSoundPlay(Common.Consts.strEffectCommonMagicalWeaponDamageClip);

        return dmg;
    }

    /// <summary>
    /// Computes one buff tick: physical when _bNormalDamage is set, magic otherwise. Invincibility,
    /// the shared barrier, the mode penalty and element scaling are not applied; only the per-type
    /// barriers are.
    /// </summary>
    public float UpdateBuffTickDamageCalculate(ObjectActor _cAttActor, SkillInfo _cSkillInfo, bool _bNormalDamage)
    {
        float fDamageScale = 1.0f;
        float fMagicDamageScale = 1.0f;
        float fIgnoreDefensePer = 0.0f;
        float fIgnoreMagicDefensePer = 0.0f;
        int nLevel = 1;
        float fPhsicalDefense = 0.0f;
        float fMagicDefense = 0.0f;
        float fShieldRate = 0.0f;
        float fAttResist = 0.0f;
        float fReflectDmg = 0.0f;
        float fDodge = 0.0f;
        float fHealRatio = 0.0f;

        float dmg;

        fHealRatio = _cAttActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER);
        fIgnoreDefensePer = _cAttActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.IGNORE_DEFENSE_PER);
        fIgnoreMagicDefensePer = _cAttActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.IGNORE_MAGIC_DEFENSE_PER);

        if (m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
            nLevel = m_cInvenHeroInfo.level;
        else
            nLevel = m_cCharInfo.m_nLevel;

        fPhsicalDefense = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE);
        fMagicDefense = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE);
        fShieldRate = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.SHIELD_RATE_PER);
        fReflectDmg = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.REFLECT_DAMAGE_PER);
        fDodge = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.EVADE_PER);
        fAttResist = GetAttResist(_cSkillInfo.m_eElement);

        // Both parts are reset, so the side not chosen stays 0 through BarrierCheck and the sum.
        m_fFinalDmg = 0;
        m_fFinalMagicDmg = 0;

        if (_bNormalDamage == true)
        {
            // The tick value is per-mille of the attacker's power and is passed as the proportion,
            // with 1 in the power slot. At power 1000 and tick 50 the base is 50. m_cBuffInfo must
            // not be null.
            float fSkillProation = _cAttActor.getInGameFinalPower() * (_cSkillInfo.m_cBuffInfo.m_shTickValue / 1000f);
            m_fFinalDmg = m_cCharInfo.getTotalSKillDamage(out m_bIsCritical, out m_bIsShieldRate, _cAttActor, nLevel, fShieldRate, fDamageScale, fPhsicalDefense, fSkillProation, fAttResist, fDodge, fIgnoreDefensePer);
        }
        else
        {
            float fSkillProation = _cAttActor.getInGameFinalMagicPower() * (_cSkillInfo.m_cBuffInfo.m_shTickValue / 1000f);
            m_fFinalMagicDmg = m_cCharInfo.getTotalSKillMagicDamage(out m_bIsCritical, out m_bIsShieldRate, _cAttActor, nLevel, fShieldRate, fMagicDamageScale, fMagicDefense, fSkillProation, fAttResist, fDodge, fIgnoreMagicDefensePer);
        }

        BarrierCheck();
        dmg = m_fFinalDmg + m_fFinalMagicDmg;

        // Reflect and life steal use per-mille ratios, as in the other calculators, but apply only
        // to non-heal skills.
        float fReflectDamage = dmg * (fReflectDmg / 1000f);
        float fHealDamage = dmg * (fHealRatio / 1000f);

        if (_cSkillInfo.m_eDamageType != eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
        {
            if (fReflectDamage > 0)
            {
                if (Settings.INVERSE_DMG_OBJ)
                {
                    bool bValue = updateDamage( fReflectDamage, 0f, _cAttActor );
                }
                else
                {
                    bool bValue = _cAttActor.updateDamage( fReflectDamage );
                }
            }
            if (fHealDamage > 0)
            {
                _cAttActor.healthPoint += fHealDamage;

                _cAttActor.DamageNumber((int)fHealDamage, Color.magenta);
            }
        }

        if (!m_bIsAlly)
            sAudioManager.getInstance().BattleSoundPlay(Common.Consts.strEffectCommonMagicalWeaponDamageClip);

        return dmg;
    }

    /// <summary>
    /// Each barrier absorbs from its own part, and any overflow becomes that part's damage. A 30
    /// physical barrier against 50 leaves -20, so 20 gets through and the barrier becomes 0.
    /// Callers must fill both parts first.
    /// </summary>
    private void BarrierCheck()
    {
        // 물리, 마법 보호막 == BarrierPoint
        if (PhysicalBarrierPoint > 0)
        {
            PhysicalBarrierPoint -= m_fFinalDmg;
            if (PhysicalBarrierPoint < 0)
            {
                m_fFinalDmg = Mathf.Abs(PhysicalBarrierPoint);
                PhysicalBarrierPoint = 0;
            }
            else
            {
                m_fFinalDmg = 0;
            }
        }
        if (MagicBarrierPoint > 0)
        {
            MagicBarrierPoint -= m_fFinalMagicDmg;
            if (MagicBarrierPoint < 0)
            {
                m_fFinalMagicDmg = Mathf.Abs(MagicBarrierPoint);
                MagicBarrierPoint = 0;
            }
            else
            {
                m_fFinalMagicDmg = 0;
            }
        }


    }

    /// <summary>
    /// Optionally plays idle, then, for monsters with an eye node, turns a looping knockback eye
    /// overlay on or off. Other actors return early without updating m_bEyeMixAnimation.
    /// </summary>
    public void PlayUnusualConditionAnimation(bool _bEyeSet, bool _bPlayIdle=true)
    {
        string strAnimeName = StringsManager.GetAnimationString(eANIMATIONCLIP.KnockBack);
        if(_bPlayIdle)
            playAnimation(eANIMATIONCLIP.Idle_001);

        if(m_eHeroType != eACTOR_INGAME_TYPE.MONSTER)
        {
            return;
        }

        if (m_tmObjectEyeNode == null)
            return;

        // Uses the legacy Animation component's state for the knockback clip.
        AnimationState knocBackAnimationState = this.gameObject.animation[strAnimeName];

        if(_bEyeSet)
        {
            // The flag keeps the eye transform from being added twice.
            if(!m_bEyeMixAnimation)
            {
                knocBackAnimationState.blendMode = AnimationBlendMode.Blend;
                knocBackAnimationState.wrapMode = WrapMode.Loop;
                // Layer 1 sits above the base layer. The mixing transform limits the clip to the
                // eye node and its children, so the body keeps its own animation.
                knocBackAnimationState.layer = 1;
                knocBackAnimationState.AddMixingTransform(m_tmObjectEyeNode);
                gameObject.animation.Play(strAnimeName);
            }
        }
        else
        {
            if(m_bEyeMixAnimation)
            {
                // Turning off restores layer 0 and default wrapping, and removes the eye
                // restriction.
                knocBackAnimationState.wrapMode = WrapMode.Default;
                knocBackAnimationState.layer = 0;
                knocBackAnimationState.blendMode = AnimationBlendMode.Blend;
                knocBackAnimationState.RemoveMixingTransform(m_tmObjectEyeNode);
            }
        }
        
        m_bEyeMixAnimation = _bEyeSet;
    }

    /// <summary>
    /// Restores 30% of max HP: 1000 max heals 300, shown as an int with the wave heal effect before
    /// the HP bar is updated.
    /// </summary>
    public void ActorWaveHeal()
    {
        float fadd = fullHealthPoint * 0.3f;
        adjustHealthPoint(fadd);
        DamageHealNumber((int)fadd, true);
        updateHPBar();
    }

    /// <summary>
    /// Clears per-wave combat state: skill and attack flags, skill animation speed, wave timings,
    /// stun, fixed position, extra objects and special movement.
    /// </summary>
    public override void ActorWaveStart()
    {
        isUseSkill = false;

        // 스킬 모션 속도
        ResetSkillAnimationSpeed();

        m_bIsAttackMotion = false;

        if (m_cObjectActorSkillMgr != null)
        {
            m_cObjectActorSkillMgr.DestroyWaveTiming();
        }

        // 특수상황 예외 처리
        if (isStun || isFixedPosition)
        {
            // Runs before the flags are cleared: false, false removes the eye overlay without
            // forcing idle.
            PlayUnusualConditionAnimation(false, false);
            isStun = false;
            isFixedPosition = false;
        }

        if (m_cExceptionFunctions != null)
            m_cExceptionFunctions.DestroyEtcs();

        if (m_cSpecialMovingController != null)
            m_cSpecialMovingController.SetMovingType(ENUM_MOVING_TYPE.NONE);
    }
}
