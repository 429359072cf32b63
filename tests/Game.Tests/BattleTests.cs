using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Servers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Battle rules of 003_DraveLio: a hero's stats and hits against a monster of the shipped monster table
    /// (ObjectStats / CharacterBase stats, ObjectActor damage), and skills of the shipped skill table that put
    /// a buff and a damage-over-time debuff on actors (SkillManager, BuffInfo, SkillBuffDeBuffPassive), timed by
    /// the Unity stand-in's frames.
    /// </summary>
    public class BattleTests : IDisposable
    {
        const int SKILL_BATTLE_CRY = 1002;     // buff 2001: +20 physical power (option 9) for 10 s
        const int SKILL_POISON_ARROW = 1003;   // debuff 2002: DOT token, 15 every 1 s for 5 s
        const int MONSTER_STONE_GIANT = 10110111;  // level 5, max hp 1500, def 20 (game.sql, battle tests block)

        readonly float m_fFrameSeconds;
        InGameMain m_cMain;

        public BattleTests()
        {
            GameWorld.Start();
            m_fFrameSeconds = EngineLoop.FrameSeconds;
            // Quarter-second frames add up exactly, so a 1 s tick falls on a frame.
            EngineLoop.FrameSeconds = 0.25f;
            GlobalVariables.g_eGameMode = eGAMEMODE.NORMAL;
            GlobalVariables.g_bIsPause = false;
            Settings.POWER_PENALTY_TYPE = 0;
            Settings.INVERSE_DMG_OBJ = false;
            SkillManager.getInstance().clearValues();
            InvenHeroManager.getInstance().clearValues();
            // These rules count the knight's and the knight-class monster's own stats: the class's rows
            // (tbl_character_knight, which BattleTourTests plays) are read whole into the cache and emptied.
            StatusManager.getInstance().getItemsAll<int, StatusInfo>(StatusManager.TYPE_KNIGHT);
            StatusManager.getInstance().getItemsAll<int, StatusInfo>(StatusManager.TYPE_KNIGHT).Clear();
            // The prefabs the battle loads: the audio manager and the damage number.
            EngineLoop.RegisterResource("Prefabs/Audio/AudioManager", () =>
            {
                GameObject prefab = EngineLoop.MakeAsset("AudioManager");
                prefab.AddComponent<sAudioManager>();
                return prefab;
            });
            EngineLoop.RegisterResource("DmgNum", () =>
            {
                GameObject prefab = EngineLoop.MakeAsset("DmgNum");
                prefab.AddComponent<DamageLabel>().m_lblDamage = prefab.AddComponent<UILabel>();
                return prefab;
            });

            // A logged-in account and the in-order runner the app start sets up, then the battle scene's main
            // object: the first step of its start flow publishes it and loads the in-game templates. (The flow
            // stops at the image fonts, which these tests do not use.)
            UserInfo.getInstance().setAccountInfo(new AccountDetail());
            SingletonTemplate<InOrderDelegateManager>.Instance.Init();
            InGameLoader.m_cInGameMain = null;
            m_cMain = new GameObject(Define.InGameMain).AddComponent<InGameMain>();
            EngineLoop.Step();
            Assert.Same(m_cMain, InGameLoader.m_cInGameMain);
            // One wave a side; the actors below join it as the mode loaders add theirs.
            m_cMain.m_cActorAllyList = new List<List<ObjectActor>> { new List<ObjectActor>() };
            m_cMain.m_cActorEnemyList = new List<List<ObjectActor>> { new List<ObjectActor>() };
            EngineLoop.LastException = null;
        }

        public void Dispose()
        {
            EngineLoop.FrameSeconds = m_fFrameSeconds;
            InGameLoader.m_cInGameMain = null;
            StatusManager.getInstance().clearValues();   // the next reads the class rows anew
        }

        // ---- actors, built the way the in-game loaders build them ---------------------------------------------

        /// <summary>A knight of the given level whose physical power is exactly _fPower.</summary>
        ObjectActor MakeHero(int _nLevel, float _fPower)
        {
            HeroInfo cHero = new HeroInfo();
            cHero.m_nUID = (int)COMMONTYPE.eCLASS.KNIGHT;
            cHero.m_eClassType = COMMONTYPE.eCLASS.KNIGHT;
            cHero.m_eAttackType = COMMONTYPE.eATTACK.MELEED;
            cHero.m_nLevel = _nLevel;
            cHero.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, 1000f);
            cHero.setStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN, _fPower);
            cHero.setStatValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX, _fPower);

            InvenHeroInfo cInvenHero = new InvenHeroInfo();
            cInvenHero.SetCharacter(new Character { code = cHero.m_nUID, level = _nLevel });
            InvenHeroManager.getInstance().setValue(cHero.m_nUID, cInvenHero);

            GameObject go = new GameObject(cHero.m_eClassType.ToString());
            go.AddComponent<Animation>();   // a character prefab carries its animations
            ObjectActor cActor = go.AddComponent<ObjectMeleeActor>();
            cActor.Position = new Vector3(-5.25f, 0f, 0f);   // the line-up's front slot, out of melee reach
            cActor.m_bIsAlly = true;
            cActor.m_cCharInfo = cHero;
            cActor.m_cInvenHeroInfo = cInvenHero;
            cActor.m_eHeroType = eACTOR_INGAME_TYPE.HERO;
            cActor.setCharacterAbility(ref cActor.m_cCharInfo);
            cActor.refreshTotalAbillity(true);
            m_cMain.NowAllyList.Add(cActor);
            return cActor;
        }

        /// <summary>A monster of the shipped monster table.</summary>
        ObjectActor MakeMonster(int _nUID)
        {
            MonsterInfo cInfo = MonsterManager.getInstance().getItem<MonsterInfo>(_nUID);
            Assert.NotNull(cInfo);

            GameObject go = new GameObject(cInfo.m_nUID.ToString());
            go.AddComponent<Animation>();
            ObjectActor cActor = go.AddComponent<ObjectMeleeActor>();
            cActor.Position = new Vector3(5.25f, 0f, 1f);
            cActor.m_bIsAlly = false;
            cActor.m_cCharInfo = cInfo;
            cActor.m_eHeroType = eACTOR_INGAME_TYPE.MONSTER;
            cActor.setCharacterAbility(ref cActor.m_cCharInfo);
            cActor.refreshTotalAbillity(true);
            m_cMain.NowEnemyList.Add(cActor);
            return cActor;
        }

        /// <summary>A skill of the shipped table as an actor owns it: a copy, registered on the caster.</summary>
        SkillInfo CasterSkill(ObjectActor _cCaster, int _nUID)
        {
            SkillInfo cSkill = SkillManager.getInstance().getItem<SkillInfo>((int)SkillManager.eSKILLTABLETYPE.SKILL, _nUID);
            Assert.NotNull(cSkill);
            cSkill = cSkill.Clone();
            cSkill.SetSkillLevel(1);
            // Slot 2 and up hold the skills that have no button of their own.
            _cCaster.AddSkill(ref cSkill, 2);
            return cSkill;
        }

        void CastBuff(ObjectActor _cCaster, SkillInfo _cSkill, ObjectActor _cTarget)
        {
            List<ObjectActor> listTarget = new List<ObjectActor> { _cTarget };
            InGameLoader.m_cInGameMain.AddSkillComponentAll(ref _cCaster, ref _cSkill, ref listTarget, true);
        }

        static void NoRolls(ObjectActor _cAttacker, ObjectActor _cDefender)
        {
            // Rates below every roll: no dodge, no block, no defence ignore.
            _cDefender.setBasicAbillity(ITEMTYPE.eOPTION.EVADE_PER, -10f);
            _cDefender.setBasicAbillity(ITEMTYPE.eOPTION.SHIELD_RATE_PER, -1f);
            _cDefender.refreshTotalAbillity(true);
            _cAttacker.setBasicAbillity(ITEMTYPE.eOPTION.IGNORE_DEFENSE_PER, -1f);
            _cAttacker.refreshTotalAbillity(true);
        }

        // ---- jobs ---------------------------------------------------------------------------------------------

        [Fact]
        public void HeroHitsTableMonster_DefenceDividesPower()
        {
            ObjectActor cHero = MakeHero(30, 120f);
            ObjectActor cMonster = MakeMonster(MONSTER_STONE_GIANT);
            NoRolls(cHero, cMonster);
            Assert.Equal(5, cMonster.m_cCharInfo.m_nLevel);
            Assert.Equal(120f, cHero.getInGameFinalPower());

            cMonster.CollisionObject(cHero, null);

            // 100 / (100 + 20) * 120 = 100
            Assert.Equal(1500f - 100f, cMonster.healthPoint, 3);
            Assert.False(cMonster.isCritical);
            Assert.Null(EngineLoop.LastException);
        }

        [Fact]
        public void SkillsFromTable_BuffRaisesPowerUntilExpiry_DotTicksUntilExpiry()
        {
            ObjectActor cHero = MakeHero(30, 100f);
            ObjectActor cMonster = MakeMonster(MONSTER_STONE_GIANT);
            NoRolls(cHero, cMonster);
            cMonster.CollisionObject(cHero, null);     // 100 / 120 * 100
            float fHp = 1500f - 100f * 100f / 120f;
            Assert.Equal(fHp, cMonster.healthPoint, 3);

            SkillInfo cCry = CasterSkill(cHero, SKILL_BATTLE_CRY);
            Assert.Equal(2001, cCry.m_cBuffInfo.m_nUID);
            CastBuff(cHero, cCry, cHero);
            Assert.Equal(120f, cHero.getInGameFinalPower());

            SkillInfo cArrow = CasterSkill(cHero, SKILL_POISON_ARROW);
            Assert.Equal(eCONDITION_TOKEN.DOT, cArrow.m_cBuffInfo.m_eToken);
            CastBuff(cHero, cArrow, cMonster);
            Assert.True(cMonster.SkillMgr.IsCondition(eCONDITION_TOKEN.DOT));
            Assert.Equal(fHp, cMonster.healthPoint, 3);     // putting on a debuff heals nothing

            EngineLoop.RunFrames(4 * 2);    // 2 s: two ticks of 15, whatever the defence
            Assert.Equal(fHp - 2 * 15f, cMonster.healthPoint, 3);
            EngineLoop.RunFrames(4 * 4);    // 6 s: the 5 s poison ran out after 5 ticks, and its end heals nothing
            Assert.Equal(fHp - 5 * 15f, cMonster.healthPoint, 3);
            Assert.False(cMonster.SkillMgr.IsCondition(eCONDITION_TOKEN.DOT));
            Assert.Equal(120f, cHero.getInGameFinalPower());

            EngineLoop.RunFrames(4 * 5);    // 11 s: the 10 s battle cry is over
            Assert.Equal(100f, cHero.getInGameFinalPower());
            Assert.Empty(cHero.SkillMgr.m_listBuffTableSkill);
            Assert.Null(EngineLoop.LastException);
        }

        // ---- rules --------------------------------------------------------------------------------------------

        [Fact]
        public void Critical_MultipliesByPerMilleCritDamage_ZeroCritDamageCancelsIt()
        {
            // 195 levels over the monster put the crit chance above every roll.
            ObjectActor cHero = MakeHero(200, 120f);
            ObjectActor cMonster = MakeMonster(MONSTER_STONE_GIANT);
            NoRolls(cHero, cMonster);
            cHero.setBasicAbillity(ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER, 1500f);
            cHero.refreshTotalAbillity(true);

            cMonster.CollisionObject(cHero, null);
            Assert.True(cMonster.isCritical);
            Assert.Equal(1500f - 150f, cMonster.healthPoint, 3);

            cHero.setBasicAbillity(ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER, 0f);
            cHero.refreshTotalAbillity(true);
            cMonster.CollisionObject(cHero, null);
            Assert.False(cMonster.isCritical);
            Assert.Equal(1500f - 150f - 100f, cMonster.healthPoint, 3);
            Assert.Null(EngineLoop.LastException);
        }

        [Fact]
        public void Rolls_FullEvadeDodgesTheHit_FullIgnoreDefenceDropsTheDefence()
        {
            ObjectActor cHero = MakeHero(30, 120f);
            ObjectActor cNimble = MakeMonster(MONSTER_STONE_GIANT);
            ObjectActor cArmoured = MakeMonster(MONSTER_STONE_GIANT);
            NoRolls(cHero, cNimble);
            NoRolls(cHero, cArmoured);

            cNimble.setBasicAbillity(ITEMTYPE.eOPTION.EVADE_PER, 2000f);   // a chance of 200 - 0.25 %
            cNimble.refreshTotalAbillity(true);
            cNimble.CollisionObject(cHero, null);
            Assert.Equal(1500f, cNimble.healthPoint, 3);

            cHero.setBasicAbillity(ITEMTYPE.eOPTION.IGNORE_DEFENSE_PER, 1000f);   // every roll of 0..999
            cHero.refreshTotalAbillity(true);
            cArmoured.CollisionObject(cHero, null);
            Assert.Equal(1500f - 120f, cArmoured.healthPoint, 3);
            Assert.Null(EngineLoop.LastException);
        }

        [Fact]
        public void SkillDamage_CountsATenthOfDefence_LessResistance_BarrierTakesItFirst()
        {
            ObjectActor cHero = MakeHero(30, 120f);
            ObjectActor cMonster = MakeMonster(MONSTER_STONE_GIANT);
            NoRolls(cHero, cMonster);
            cMonster.setBasicAbillity(ITEMTYPE.eOPTION.EARTH_RESIST, 10f);
            cMonster.refreshTotalAbillity(true);
            // Poison arrow: a tree (earth) skill of 120 % (1200 in the table).
            SkillInfo cArrow = CasterSkill(cHero, SKILL_POISON_ARROW);
            float fDamage = 100f / (100f + 20f / 10f) * 120f * 1.2f - 1.2f * 10f;

            Assert.Equal(fDamage, cMonster.UpdateSkillDamageCalculate(cHero, cArrow), 3);

            cMonster.BarrierPoint = 50f;
            Assert.Equal(fDamage - 50f, cMonster.UpdateSkillDamageCalculate(cHero, cArrow), 3);
            Assert.Equal(0f, cMonster.BarrierPoint);
            Assert.Null(EngineLoop.LastException);
        }

        [Fact]
        public void HealSkill_OnAnAllyWithBarriers_LeavesTheBarriersAndTheHeal()
        {
            ObjectActor cHealer = MakeHero(30, 120f);
            ObjectActor cAlly = MakeHero(30, 100f);
            SkillInfo cHeal = CasterSkill(cHealer, SKILL_POISON_ARROW);
            cHeal.m_eDamageType = eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL;
            float fHeal = cAlly.UpdateSkillDamageCalculate(cHealer, cHeal);
            Assert.True(fHeal > 0f);

            cAlly.BarrierPoint = 50f;
            cAlly.PhysicalBarrierPoint = 50f;
            Assert.Equal(fHeal, cAlly.UpdateSkillDamageCalculate(cHealer, cHeal), 3);
            Assert.Equal(50f, cAlly.BarrierPoint);
            Assert.Equal(50f, cAlly.PhysicalBarrierPoint);

            // Landing through the skill's own process, the heal raises the ally's health.
            cAlly.healthPoint -= 300f;
            float fWounded = cAlly.healthPoint;
            List<ObjectActor> listTarget = new List<ObjectActor> { cAlly };
            cHeal.m_fDamageActiveDelay = 0f;
            InGameLoader.m_cInGameMain.AddSkillComponentAll(ref cHealer, ref cHeal, ref listTarget, false);
            cAlly.SkillMgr.m_listNormalSkill.Last().Update();
            Assert.True(cAlly.healthPoint > fWounded);
            Assert.Null(EngineLoop.LastException);
        }

        [Fact]
        public void RangeSkillByHealth_HitsTheCentresSideWithinItsRange()
        {
            ObjectActor cHero = MakeHero(30, 100f);
            ObjectActor cFar = MakeHero(30, 100f);
            ObjectActor cNear = MakeHero(30, 100f);
            cFar.Position = new Vector3(0f, 0f, 0f);
            cNear.Position = new Vector3(-4.5f, 0f, 0f);
            ObjectActor cMonster = MakeMonster(MONSTER_STONE_GIANT);
            NoRolls(cMonster, cHero);
            NoRolls(cMonster, cNear);
            SkillInfo cSkill = CasterSkill(cMonster, SKILL_POISON_ARROW);
            cSkill.m_eDamageType = eSKILLDAMAGETYPE.SKILLDAMAGETYPE_RANGE_TARGET_ALLY_HP;
            cSkill.m_nApplyTargetCount = 1;    // the first hero is the centre
            cSkill.m_fDamageActionValue = 1f;
            SkillObject cCast = cMonster.SkillMgr.m_listSkill.Last();

            eINGAMESTATS eState = GlobalVariables.g_eInGameState;
            GlobalVariables.g_eInGameState = eINGAMESTATS.PLAY;   // skills update while the battle plays
            cCast.SetActiveSkillStart();
            EngineLoop.RunFrames(4);
            GlobalVariables.g_eInGameState = eState;

            Assert.Null(EngineLoop.LastException);
            Assert.True(cHero.healthPoint < 1000f);
            Assert.Equal(cHero.healthPoint, cNear.healthPoint, 3);
            Assert.Equal(1000f, cFar.healthPoint, 3);
        }

        [Fact]
        public void TargetProjectileSkill_HitsItsTargetAlone()
        {
            ObjectActor cHero = MakeHero(30, 100f);
            ObjectActor cNear = MakeHero(30, 100f);
            cNear.Position = new Vector3(-4.5f, 0f, 0f);
            ObjectActor cMonster = MakeMonster(MONSTER_STONE_GIANT);
            NoRolls(cMonster, cHero);
            SkillInfo cSkill = CasterSkill(cMonster, SKILL_POISON_ARROW);
            cSkill.m_eDamageType = eSKILLDAMAGETYPE.SKILLDAMAGETYPE_TARGET_PROJECTILE;
            cSkill.m_nApplyTargetCount = 1;
            cSkill.m_fDamageActionValue = 1f;

            eINGAMESTATS eState = GlobalVariables.g_eInGameState;
            GlobalVariables.g_eInGameState = eINGAMESTATS.PLAY;
            cMonster.SkillMgr.m_listSkill.Last().SetActiveSkillStart();
            EngineLoop.RunFrames(4);
            GlobalVariables.g_eInGameState = eState;

            Assert.Null(EngineLoop.LastException);
            Assert.True(cHero.healthPoint < 1000f);
            Assert.Equal(1000f, cNear.healthPoint, 3);
        }

        [Fact]
        public void WorldBossActor_MovesUpToTheNearestEnemy_HoweverManyStandBehindIt()
        {
            ObjectActor cHero = MakeHero(30, 100f);
            ObjectActor cNear = MakeMonster(MONSTER_STONE_GIANT);
            ObjectActor cFar = MakeMonster(MONSTER_STONE_GIANT);
            cNear.Position = new Vector3(1f, 0f, 0f);
            cFar.Position = new Vector3(3f, 0f, 0f);
            cNear.objectInverse(false);    // the enemies face left
            cFar.objectInverse(false);
            InGameMainWorldBoss cBossMain = new GameObject("WorldBossMain").AddComponent<InGameMainWorldBoss>();
            cBossMain.m_cActorAllyList = m_cMain.m_cActorAllyList;
            cBossMain.m_cActorEnemyList = m_cMain.m_cActorEnemyList;
            InGameLoader.m_cInGameMain = cBossMain;

            cHero.UpdateWorldBossCollision();

            // The nearest enemy's x pushed half its radius (0.5) away from zero.
            float fLimit = (float)typeof(ObjectActor).GetField("MAX_MOVEABLE_X", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cHero);
            Assert.Equal(1f + 0.25f, fLimit, 3);
            Assert.Null(EngineLoop.LastException);
        }

        [Fact]
        public void BuffCastAgain_RestartsItsTimeWithoutStacking()
        {
            ObjectActor cHero = MakeHero(30, 100f);
            SkillInfo cCry = CasterSkill(cHero, SKILL_BATTLE_CRY);
            CastBuff(cHero, cCry, cHero);

            EngineLoop.RunFrames(4 * 8);
            CastBuff(cHero, cCry, cHero);      // at 8 s
            Assert.Equal(120f, cHero.getInGameFinalPower());
            Assert.Single(cHero.SkillMgr.m_listBuffTableSkill);

            EngineLoop.RunFrames(4 * 9);       // 17 s: 9 s into the second 10 s
            Assert.Equal(120f, cHero.getInGameFinalPower());
            EngineLoop.RunFrames(4 * 1 + 1);   // past 18 s
            Assert.Equal(100f, cHero.getInGameFinalPower());
            Assert.Null(EngineLoop.LastException);
        }

        [Fact]
        public void NormalHitReflect_GoesBackToTheAttacker_LifeStealHealsIt()
        {
            ObjectActor cHero = MakeHero(30, 120f);
            ObjectActor cMonster = MakeMonster(MONSTER_STONE_GIANT);
            NoRolls(cHero, cMonster);
            cMonster.setBasicAbillity(ITEMTYPE.eOPTION.REFLECT_DAMAGE_PER, 100f);        // 10 %
            cMonster.refreshTotalAbillity(true);
            cHero.setBasicAbillity(ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER, 50f);        // 5 %
            cHero.refreshTotalAbillity(true);

            cMonster.CollisionObject(cHero, null);

            Assert.Equal(1500f - 100f, cMonster.healthPoint, 3);
            Assert.Equal(1000f - 10f + 5f, cHero.healthPoint, 3);
            Assert.Null(EngineLoop.LastException);
        }

        [Fact]
        public void MonsterHit_UnderTheLastPowerPenaltyTypes_SkipsTheHerosEvade()
        {
            ObjectActor cHero = MakeHero(30, 120f);
            ObjectActor cMonster = MakeMonster(MONSTER_STONE_GIANT);   // the table's atk 40
            cHero.setBasicAbillity(ITEMTYPE.eOPTION.EVADE_PER, 2000f);
            cHero.refreshTotalAbillity(true);

            cHero.CollisionObject(cMonster, null);
            Assert.Equal(1000f, cHero.healthPoint, 3);

            Settings.POWER_PENALTY_TYPE = Settings.POWER_PENALTY.Length - 1;
            cHero.CollisionObject(cMonster, null);
            Assert.Equal(1000f - 40f, cHero.healthPoint, 3);
            Assert.Null(EngineLoop.LastException);
        }

        [Fact]
        public void DebuffImmuneActor_TakesNoPoison_ButStillTakesABuff()
        {
            ObjectActor cHero = MakeHero(30, 100f);
            ObjectActor cMonster = MakeMonster(MONSTER_STONE_GIANT);
            cMonster.isDebuffImmune = true;

            CastBuff(cHero, CasterSkill(cHero, SKILL_POISON_ARROW), cMonster);
            CastBuff(cHero, CasterSkill(cHero, SKILL_BATTLE_CRY), cMonster);
            EngineLoop.RunFrames(4 * 2);

            Assert.False(cMonster.SkillMgr.IsCondition(eCONDITION_TOKEN.DOT));
            Assert.Equal(1500f, cMonster.healthPoint, 3);
            Assert.Equal(60f, cMonster.getInGameFinalPower());    // the table monster's 40 plus the cry's 20
            Assert.Null(EngineLoop.LastException);
        }

        [Fact]
        public void StunnedMonsterMadeImmuneToStun_IsFreedWhenTheStunEnds()
        {
            ObjectActor cHero = MakeHero(30, 100f);
            ObjectActor cMonster = MakeMonster(MONSTER_STONE_GIANT);
            // The poison arrow's 5 s debuff, carrying the stun token.
            SkillInfo cStun = CasterSkill(cHero, SKILL_POISON_ARROW);
            cStun.m_cBuffInfo.m_eToken = eCONDITION_TOKEN.STUN;
            CastBuff(cHero, cStun, cMonster);
            Assert.True(cMonster.isStun);

            // Immunity to the stun comes while the monster is under it; the stun still ends after its 5 s.
            cMonster.InGameAblillity.addOptionAbillity(ITEMTYPE.eOPTION.CONDITION_IMMUNE, (float)eCONDITION_TOKEN.STUN);
            EngineLoop.RunFrames(4 * 6);
            Assert.False(cMonster.SkillMgr.IsCondition(eCONDITION_TOKEN.STUN));
            Assert.False(cMonster.isStun);
            Assert.Null(EngineLoop.LastException);
        }
    }

    /// <summary>
    /// The battle as the host's tour plays it after the lobby: a normal stage of the shipped tables loaded
    /// the way the stage screen loads it, fought by the game's auto play to its end; then an unknown stage, which the
    /// loader sends back to the lobby.
    /// </summary>
    public class BattleTourTests : HostRun
    {
        [Fact]
        public void CustomTutorial_WhereNoTopBarIsShown_StartsItsTouchStep()
        {
            Assert.True(Program.Drive());
            UI_Manager.Instance.cTopBar = null;   // as in a battle
            EngineLoop.LastException = null;

            TutorialManager.Instance.CustomTriggerTutorial(new List<TutorialInfo> { new TutorialInfo { m_eType = TutorialInfo.eType.TOUCH } });
            EngineLoop.RunFrames(30);

            Assert.True(TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_cIndicator.gameObject.activeSelf);
            Assert.Null(EngineLoop.LastException);
        }

        [Fact]
        public void TourBattle_NormalStageEnds_UnknownStageReturnsToLobby()
        {
            Assert.True(Program.Drive());
            Assert.True(Program.RunTour("battle"));

            // The stage's hero and monsters from the tables fought until one side fell (the monsters' hits took the
            // hero's health); the unknown stage took the loader's failure path back to the lobby.
            Assert.Matches(@"^NORMAL stage 10101: (won|lost) after [1-9]\d* hits$", Program.BattleEnds[0]);
            Assert.Equal("NORMAL stage 99999: back in " + SceneInfo.IN_GAME_MAIN, Program.BattleEnds[1]);
            // The ordeal sea's stage 1 (monster level 1000 per mille) spawns the slime and the goblin at the monster
            // table's health and plays to its end.
            Assert.Equal(new[] { "ORDEAL_SEA: monster Slime (uid 10110112, level 1), hp 120/120", "ORDEAL_SEA: monster Goblin (uid 10110211, level 3), hp 200/200" }, Program.BattleSpawns.Where(m => m.StartsWith("ORDEAL_SEA: monster")));
            Assert.Matches(@"^ORDEAL_SEA: (won|lost) after [1-9]\d* hits$", Program.BattleEnds.Single(e => e.StartsWith("ORDEAL_SEA")));
            // The week raid, started from its screen's presses, played to its end.
            Assert.Matches(@"^WEEK_RAID: (won|lost) after \d+ hits$", Program.BattleEnds.Single(e => e.StartsWith("WEEK_RAID")));
            // The knight's health has its class's base stats: tbl_character_knight's health row (read whole into the
            // cache, its names turned into status indices) adds 10 a point of the helm's magic defense (5).
            Assert.Contains("NORMAL stage 10101: hero DFH_KNIGHT (uid 1, level 0), hp 1050/1050 = 1000 equipment + 50 class row", Program.BattleSpawns);

            // A won stage's clear (the tour stops before it, at the result screen's hidden prefab): the stand-in pays the
            // gold picked up and the clear's exp, and the handler hands EndGame its values in order.
            object[] reply = null;
            NetworkInstance net = SingletonTemplate<NetworkInstance>.Instance;
            net.setSuccessDelegate(ProtocolRequestPacketType.PLAY_NORMAL_RES, args => reply = args);
            GameApiServer.Account account = GameApiServer.Find(GlobalVariables.g_strAccountID);
            int gold = account.Gold;
            net.sendPacket(ProtocolRequestPacketType.PLAY_NORMAL_RES, new List<int> { 1 }, 1, 10101, 0, 40, 30, new List<Dictionary<string, object>>());
            Assert.True(EngineLoop.RunUntil(() => reply != null, 300));
            Assert.Equal(new[] { GameApiServer.ClearExp, GameApiServer.ClearHeroExp, 3, 40, 0 }, reply.Select(Convert.ToInt32));
            Assert.Equal(gold + 40, account.Gold);
            Assert.Equal(account.Gold, UserInfo.getInstance().m_cAccountInfo.gold);   // the reply's account, taken by the client
        }
    }
}
