using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Globalization;
using System.Runtime.CompilerServices;
using Servers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game modes' data and rules the managers hold: arena rank rewards, world bosses and their
    /// rewards, the ordeal sea tables, infinity tower floors from the server's reply, and week raids.
    /// </summary>
    public class ModeTests
    {
        const long MY_SEQ = 7;

        public ModeTests()
        {
            GameWorld.Start();
            // Fresh managers: clearValues drops the singleton, the next getInstance builds a new one.
            ManagerBase<ArenaRewardDataManager>.getInstance().clearValues();
            ManagerBase<WorldBossManager>.getInstance().clearValues();
            ManagerBase<OrdealSeaTableManager>.getInstance().clearValues();
            ManagerBase<InfinityTowerManager>.getInstance().clearValues();
            ManagerBase<WeekRaidManager>.getInstance().clearValues();
            // No resource rows: a test that started the game before has loaded them.
            MultiTypeBaseListManager<ResourceManager>.getInstance().clearValues();

            AccountDetail me = new AccountDetail();
            me.userSeq = MY_SEQ;
            UserInfo.getInstance().setAccountInfo(me);
        }

        // ---- arena -----------------------------------------------------------------------------------------------

        [Fact]
        public void Arena_RankRewardsComeFromRankingRewardTable()
        {
            // The reward list popup and the season reward read the whole table this way.
            Dictionary<int, List<ArenaRewardData>> rewards = ManagerBase<ArenaRewardDataManager>.getInstance().getListItemsAll<int, ArenaRewardData>(0);

            Assert.Equal(new[] { 1, 2, 3 }, rewards.Keys.OrderBy(k => k));
            ArenaRewardData first = Assert.Single(rewards[1]);
            Assert.Equal(1, first.m_nUID);
            Assert.Equal(new[] { (int)COMMONTYPE.eREWARDTYPE.CASH, (int)COMMONTYPE.eREWARDTYPE.GOLD, 0, 0, 0 }, first.m_nType);
            Assert.Equal(new[] { 500, 50000, 0, 0, 0 }, first.m_nCount);
            Assert.Equal("ARENA_REWARD_RANK_1", first.m_strTooltip);
            // No atlas entry of that name is loaded, so the icon stays unset.
            Assert.Null(first.m_strIconAtlasPath);
            Assert.Equal(new[] { 100, 0, 0, 0, 0 }, Assert.Single(rewards[3]).m_nCount);
        }

        [Fact]
        public void Arena_RewardTableReadAgain_ComesFromCacheWithoutRepeats()
        {
            ArenaRewardDataManager mgr = ManagerBase<ArenaRewardDataManager>.getInstance();
            Dictionary<int, List<ArenaRewardData>> first = mgr.getListItemsAll<int, ArenaRewardData>(0);

            // UIArena and the reward popup both read it; the second read answers from the cache.
            Dictionary<int, List<ArenaRewardData>> again = mgr.getListItemsAll<int, ArenaRewardData>(0);

            Assert.Equal(3, again.Count);
            Assert.Same(first[2][0], Assert.Single(again[2]));
        }

        [Fact]
        public void Arena_OpponentSlot_ShowsLevelPowerAndScoreThroughTheirTexts()
        {
            StringsManager texts = MultiTypeBaseListManager<StringsManager>.getInstance();
            texts.setValue(StringsManager.IDX_STRINGS, "lv_num", "Lv.{0}");
            texts.setValue(StringsManager.IDX_STRINGS, "ARENA_42", "Power {0}");   // the keys' texts (the shipped tables have none)
            ArenaOtherHeroSlot slot = new GameObject("OtherHeroSlot").AddComponent<ArenaOtherHeroSlot>();
            slot.m_lbCharLv = slot.gameObject.AddComponent<UILabel>();
            slot.m_lbUserName = new GameObject("Name").AddComponent<UILabel>();
            slot.m_lbItemScore = new GameObject("ItemScore").AddComponent<UILabel>();
            slot.m_lbBattleScore = new GameObject("BattleScore").AddComponent<UILabel>();
            slot.m_sprCharIcon = new GameObject("Icon").AddComponent<UISprite>();
            slot.m_sprCharElement = new GameObject("Element").AddComponent<UISprite>();
            Account rival = new Account { nickName = "Rival", level = 12, representChar = 1 };

            slot.SetData(null, new ArenaMatchingInfo { m_cAccount = rival, nScore = 1500 }, 0);

            Assert.Equal("Lv.12", slot.m_lbCharLv.text);
            Assert.Equal("Power 0", slot.m_lbItemScore.text);
            Assert.Equal("Power 1500", slot.m_lbBattleScore.text);
        }

        class ShownTip : GameTooltip.TooltipItem
        {
            public object[] Content;
            public override void Show(object[] _arrContent, Vector3 _vPosition) { Content = _arrContent; }
        }

        [Fact]
        public void Arena_HeroSlotSkillButton_ShowsTheSkillsLevelNameAndMaxInItsTip()
        {
            MultiTypeBaseListManager<StringsManager>.getInstance().setValue(StringsManager.IDX_STRINGS, "Guide_UI37", "[{0}]Lv.{1} {2}[-] [{3}]Max {4}[-]");
            // The audio manager the press plays its sound with.
            EngineLoop.RegisterResource("Prefabs/Audio/AudioManager", () =>
            {
                GameObject prefab = EngineLoop.MakeAsset("AudioManager");
                prefab.AddComponent<sAudioManager>();
                return prefab;
            });
            GameObject tips = new GameObject("Tooltips");
            ShownTip tip = new GameObject("Tip").AddComponent<ShownTip>();
            tip.m_eType = eTooltipType.Normal_Type2;
            tip.transform.parent = tips.transform;
            tips.AddComponent<GameTooltip>();
            ArenaHeroSlot slot = new GameObject("HeroSlot").AddComponent<ArenaHeroSlot>();
            // SetData takes the skill and its max level from the hero's worn soul item; set here directly.
            BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(ArenaHeroSlot).GetField("m_cSkillInfo_1", own).SetValue(slot, new SkillInfo { m_strName = "Slash", m_shLevel = 3 });
            typeof(ArenaHeroSlot).GetField("m_nSkillMaxLevel", own).SetValue(slot, 5);
            UIOneButtonInstance button = new GameObject("Skill1").AddComponent<UIOneButtonInstance>();
            button.m_gObjEventTarget = slot.gameObject;
            button.m_strEvent = "ShowSkillTip";
            button.m_nBtnIndex = 1;

            button.OnPressEvent();

            Assert.Equal("[FFFF00]Lv.3 Slash[-] [00FF00]Max 5[-]", tip.Content[0]);
        }

        [Fact]
        public void LobbyLocks_ComeFromTheUnlockTableReadWhole_ALevelBelowItsRowClosesTheMenu()
        {
            UserInfo.getInstance().m_cAccountInfo.level = 1;

            Assert.Equal(COMMONTYPE.eBuildingState.OPEN, Common.Util.LobbyBuildingState(UIMainLobby.eLobbyMenuType.GUILD));
            Assert.Equal(COMMONTYPE.eBuildingState.CLOSE, Common.Util.LobbyBuildingState(UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_NORMAL));
            // A menu without a row is open.
            Assert.Equal(COMMONTYPE.eBuildingState.OPEN, Common.Util.LobbyBuildingState(UIMainLobby.eLobbyMenuType.POLISHING));
            // The arena's mode popup looks its row up by key: the cache answers it (the key's own query does not parse).
            Assert.Equal(1, ManagerBase<MainRobbyUnlockManager>.getInstance().getItem<MainRobbyUnlockInfo>((int)UIMainLobby.eLobbyMenuType.ARENA_RANK).m_nNeedLevel);
        }

        // ---- world boss ------------------------------------------------------------------------------------------

        [Fact]
        public void WorldBoss_BossLeadsToItsClearRewardAndRewardGroups()
        {
            WorldBossManager mgr = ManagerBase<WorldBossManager>.getInstance();
            WorldBossInfo boss = mgr.getItem<WorldBossInfo>(0, 1);

            Assert.Equal(10, boss.m_nLevel);
            Assert.Equal(300, boss.m_nLimitPlayTime);
            Assert.Equal(10, boss.m_nMaxPeople);
            Assert.Equal(5000, boss.m_nGameMoney);
            Assert.Equal(COMMONTYPE.eCLASS.WORLDBOSS, boss.m_eClassType);
            Assert.Equal(COMMONTYPE.eATTACK.RANGED, boss.m_eAttackType);
            Assert.Equal(500000f, boss.getStatValue(ITEMTYPE.eOPTION.HP));
            Assert.Equal(500000f, boss.getStatValue(ITEMTYPE.eOPTION.HP_MAX));
            Assert.Equal(50f, boss.getStatValue(ITEMTYPE.eOPTION.DEF_M));
            Assert.Equal(40f, boss.getStatValue(ITEMTYPE.eOPTION.DEF_O));
            Assert.Equal(3f, boss.getStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE));
            Assert.Equal("bgm_boss", boss.m_strBGM);

            // The join screen: the clear reward by the boss's pattern, then its reward groups.
            WorldBossRewardInfo clear = mgr.getItem<WorldBossRewardInfo>(1, boss.m_nRewardPatternID, null);
            List<WorldBossRewardInfo.RewardElement> slots = clear.DateAllData();
            Assert.Equal(10, slots.Count);
            Assert.Equal(COMMONTYPE.eREWARDTYPE.GOLD, slots[0].m_eRewardType);
            Assert.Equal(3000, slots[0].m_nCount);
            Assert.Equal(COMMONTYPE.eREWARDTYPE.CASH, slots[1].m_eRewardType);
            Assert.Equal(0, slots[9].m_nItemUID);

            Assert.Equal(new[] { 1, 2, 0 }, boss.GetRewardGroupUIDs());
            Dictionary<int, WorldBossRewardPatternGroupInfo> groups = mgr.getItems<int, WorldBossRewardPatternGroupInfo>(boss.GetRewardGroupUIDs(), 2);
            Assert.Equal(new[] { 1, 2, 0, 0 }, Assert.Single(groups).Value.GetAllData());

            // Reward 1 is cached by now and comes back as the same object; reward 2 is read.
            Dictionary<int, WorldBossRewardInfo> rewards = mgr.getItems<int, WorldBossRewardInfo>(new List<int> { 1, 2 }, 1);
            Assert.Same(clear, rewards[1]);
            WorldBossRewardInfo.RewardElement item = rewards[2].DateAllData()[0];
            Assert.Equal(COMMONTYPE.eREWARDTYPE.NONE, item.m_eRewardType);
            Assert.Equal(300000003, item.m_nItemUID);
            Assert.Equal(3, item.m_nCount);
        }

        [Fact]
        public void WorldBoss_AttackDistanceIsAtLeastOneAndEachRewardGroupIsListedOnce()
        {
            WorldBossManager mgr = ManagerBase<WorldBossManager>.getInstance();

            WorldBossInfo close = mgr.getItem<WorldBossInfo>(0, 3);
            Assert.Equal(1f, close.getStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE));
            Assert.Equal(COMMONTYPE.eATTACK.MELEED, close.m_eAttackType);
            // Group 2 is named twice and the third column is empty (0).
            Assert.Equal(new[] { 2, 0 }, close.GetRewardGroupUIDs());

            Assert.Equal(2f, mgr.getItem<WorldBossInfo>(0, 2).getStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE));

            // A device whose culture writes a comma for the decimal point reads the table's 0.5 the same.
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                mgr.clearValues();
                Assert.Equal(1f, ManagerBase<WorldBossManager>.getInstance().getItem<WorldBossInfo>(0, 3).getStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void WorldBoss_RewardItemsNamedTwiceAreAnsweredOnceWhetherCachedOrNot()
        {
            WorldBossManager mgr = ManagerBase<WorldBossManager>.getInstance();
            // The join screen gathers item UIDs from several reward patterns, so one may repeat.
            Dictionary<int, WorldBossRewardInfo> read = mgr.getItems<int, WorldBossRewardInfo>(new List<int> { 2, 1, 2 }, 1);
            Assert.Equal(new[] { 1, 2 }, read.Keys.OrderBy(k => k));

            // The screen opened again: now every reward comes from the cache.
            Dictionary<int, WorldBossRewardInfo> cached = mgr.getItems<int, WorldBossRewardInfo>(new List<int> { 2, 1, 2 }, 1);
            Assert.Equal(new[] { 1, 2 }, cached.Keys.OrderBy(k => k));
            Assert.Same(read[2], cached[2]);
        }

        // ---- ordeal sea ------------------------------------------------------------------------------------------

        [Fact]
        public void OrdealSea_StagesShipsEventsRewardsAndMapBlocksFromTables()
        {
            OrdealSeaTableManager mgr = ManagerBase<OrdealSeaTableManager>.getInstance();

            OrdealStageInfo first = mgr.getItem<OrdealStageInfo>((int)OrdealSeaTableManager.eORDEAL_SEA_TABLE_GROUP.OST_STAGE, 1);
            Assert.Equal(eOrdealStageType.Normal, first.m_eStageType);      // the table counts types from 1
            Assert.Equal(new[] { 10110112, 10110211, 0 }, first.m_arrMonsterUID);
            Assert.Equal(2, first.m_nNextStage1);
            Assert.Equal(3, first.m_nNextStage2);
            Assert.Equal(1, first.m_shRewardUID);
            OrdealStageInfo last = mgr.getItem<OrdealStageInfo>((int)OrdealSeaTableManager.eORDEAL_SEA_TABLE_GROUP.OST_STAGE, 4);
            Assert.Equal(eOrdealStageType.SprcialMonster, last.m_eStageType);
            Assert.Equal(2400, last.m_nMonsterLevel);

            OrdealShipInfo raft = mgr.getItem<OrdealShipInfo>((int)OrdealSeaTableManager.eORDEAL_SEA_TABLE_GROUP.OST_SHIP, 1);
            Assert.Equal(5, raft.m_shMaxSailPoint);
            OrdealShipInfo next = mgr.getItem<OrdealShipInfo>((int)OrdealSeaTableManager.eORDEAL_SEA_TABLE_GROUP.OST_SHIP, raft.m_nNextShipUID);
            Assert.Equal("ORDEAL_SHIP_SLOOP", next.m_strName);
            Assert.Equal(100, next.m_nPriceValue);
            Assert.Equal(8, next.m_shMaxSailPoint);

            OrdealEventInfo shrine = mgr.getItem<OrdealEventInfo>((int)OrdealSeaTableManager.eORDEAL_SEA_TABLE_GROUP.OST_EVENT, 2);
            Assert.Equal(OrdealEventType.UNPLAY_STAGE, shrine.m_eEventType);
            Assert.Equal(OrdealEventRewardType.LOST_SAIL_POINT, shrine.m_eRewardType);
            Assert.Equal(10, shrine.m_nRewardValue);

            // Reward rows are keyed by the lowest stage of their range.
            Dictionary<int, OrdealRewardInfo> rewards = mgr.getItemsAll<int, OrdealRewardInfo>((int)OrdealSeaTableManager.eORDEAL_SEA_TABLE_GROUP.OST_REWARD);
            Assert.Equal(new[] { 1, 4 }, rewards.Keys.OrderBy(k => k));
            Assert.Equal(3, rewards[1].m_nMax_Stage);
            Assert.Equal(COMMONTYPE.eREWARDTYPE.GOLD, rewards[1].m_eRewardType_1);
            Assert.Equal(1000, rewards[1].m_nRewardCount_1);
            Assert.Equal(4, rewards[4].m_nMin_Stage);
            Assert.Equal(10, rewards[4].m_nMax_Stage);

            // The world map goes through the map table in turn, block by block (each block reads it).
            UIOrdealSeaWorldMap map = new GameObject("OrdealSeaWorldMap").AddComponent<UIOrdealSeaWorldMap>();
            Assert.Equal(new[] { "Sea_Map_1", "Sea_Map_2", "Sea_Map_1" },
                new[] { 0, 1, 2 }.Select(map.GetMapBlockBgResKeyByMapBlockNum).ToArray());
            Assert.Equal(string.Empty, map.GetMapBlockBgResKeyByMapBlockNum(-1));
        }

        // ---- infinity tower --------------------------------------------------------------------------------------

        static PacketInfinityTower InfoReply(string _strJson, List<object[]> _success, List<object[]> _fail)
        {
            PacketInfinityTower packet = new GameObject("PacketInfinityTower").AddComponent<PacketInfinityTower>();
            packet.m_strPacketName = "v1/infinitytower/info";
            packet.m_dgProcessSuccessFunc = args => _success.Add(args);
            packet.m_dgProcessFailFunc = args => _fail.Add(args);
            int nAnswers = _success.Count + _fail.Count;
            packet.recvPacket(_strJson);
            Assert.True(EngineLoop.RunUntil(() => _success.Count + _fail.Count > nAnswers, 10));
            Assert.Null(EngineLoop.LastException);
            return packet;
        }

        [Fact]
        public void InfinityTower_InfoReplySplitsOwnFloorFromGuildFloorsAndSetsFloorStates()
        {
            List<object[]> success = new List<object[]>(), fail = new List<object[]>();
            // The server stores the last stage played; the player is on the one after it.
            InfoReply("{\"ERROR\":0,\"DATA\":[" +
                "{\"userSeq\":8,\"nickName\":\"ally\",\"stage\":2}," +
                "{\"userSeq\":7,\"nickName\":\"me\",\"level\":30,\"stage\":4}," +
                "{\"userSeq\":9,\"nickName\":\"friend\",\"stage\":2}," +
                "{\"userSeq\":10,\"nickName\":\"ahead\",\"stage\":6}]}", success, fail);

            Assert.Single(success);
            Assert.Empty(fail);
            InfinityTowerManager tower = ManagerBase<InfinityTowerManager>.getInstance();
            Assert.Equal(MY_SEQ, tower.m_cInfinityData.userSeq);
            Assert.Equal(5, tower.m_cInfinityData.stage);
            Assert.Equal(new[] { 3, 7 }, tower.m_dicGuildMemberInfoList.Keys.OrderBy(k => k));
            Assert.Equal(new[] { "ally", "friend" }, tower.m_dicGuildMemberInfoList[3].Select(d => d.nickName));

            // One floor per stage row, as the tower screen lays them out.
            InfinityTowerFloorInfo.eFloorState[] states = Enumerable.Range(1, 7).Select(uid =>
            {
                InfinityTowerFloorInfo floor = new InfinityTowerFloorInfo();
                floor.SetInfinityTowerStageInfo(new InfinityTowerStageInfo { m_nUID = uid });
                return floor.m_eFloorState;
            }).ToArray();
            Assert.Equal(new[] {
                InfinityTowerFloorInfo.eFloorState.eCompleteFloor, InfinityTowerFloorInfo.eFloorState.eCompleteFloor,
                InfinityTowerFloorInfo.eFloorState.eCompleteFloor, InfinityTowerFloorInfo.eFloorState.eCompleteFloor,
                InfinityTowerFloorInfo.eFloorState.eCurrentFloor,
                InfinityTowerFloorInfo.eFloorState.eLockFloor, InfinityTowerFloorInfo.eFloorState.eLockFloor }, states);
        }

        [Fact]
        public void InfinityTower_RefusedReplyAppliesNothingAndLaterReplyReplacesGuildFloors()
        {
            List<object[]> success = new List<object[]>(), fail = new List<object[]>();
            InfoReply("{\"ERROR\":0,\"DATA\":[{\"userSeq\":7,\"stage\":4},{\"userSeq\":8,\"stage\":2}]}", success, fail);

            // A refusal stops before the data: the fail callback gets the code.
            InfoReply("{\"ERROR\":12,\"DATA\":[{\"userSeq\":7,\"stage\":9}]}", success, fail);
            Assert.Equal(12, Convert.ToInt32(Assert.Single(fail)[0]));
            InfinityTowerManager tower = ManagerBase<InfinityTowerManager>.getInstance();
            Assert.Equal(5, tower.m_cInfinityData.stage);

            // A reply without the player's own entry keeps the own floor and replaces the guild's.
            InfoReply("{\"ERROR\":0,\"DATA\":[{\"userSeq\":9,\"stage\":0}]}", success, fail);
            Assert.Equal(2, success.Count);
            Assert.Equal(5, tower.m_cInfinityData.stage);
            Assert.Equal(new[] { 1 }, tower.m_dicGuildMemberInfoList.Keys);
        }

        [Fact]
        public void InfinityTower_ClearRewardReplyMovesThePlayerUpAFloorAndPassesTheMissionReward()
        {
            List<object[]> success = new List<object[]>(), fail = new List<object[]>();
            InfoReply("{\"ERROR\":0,\"DATA\":[{\"userSeq\":7,\"stage\":4}]}", success, fail);

            PacketInfinityTower packet = new GameObject("PacketInfinityTower").AddComponent<PacketInfinityTower>();
            packet.m_strPacketName = "v1/infinitytower/clear_reward";
            packet.m_dgProcessSuccessFunc = args => success.Add(args);
            packet.m_dgProcessFailFunc = args => fail.Add(args);
            packet.recvPacket("{\"ERROR\":0,\"INFINITY_TOWER_MISSION_ITEM_INDEX\":2,\"INFINITY_TOWER_MISSION_ITEM_COUNT\":30,\"INFINITY_TOWER_DIFFICULTY\":1}");
            Assert.True(EngineLoop.RunUntil(() => success.Count == 2, 10));
            Assert.Null(EngineLoop.LastException);

            Assert.Equal(new object[] { COMMONTYPE.eREWARDTYPE.CASH, 30, 1 }, success[1]);
            Assert.Equal(6, ManagerBase<InfinityTowerManager>.getInstance().m_cInfinityData.stage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void DropTowerManager()
        {
            ManagerBase<InfinityTowerManager>.getInstance().clearValues();
        }

        [Fact]
        public void InfinityTower_DroppedManagerFinalizedLater_LeavesTheLiveOneAndItsFloor()
        {
            DropTowerManager();
            InfinityTowerManager live = ManagerBase<InfinityTowerManager>.getInstance();
            live.SetInfinityTowerInfo(new List<InfinityData> { new InfinityData { userSeq = MY_SEQ, stage = 3 } });

            GC.Collect();
            GC.WaitForPendingFinalizers();

            Assert.Same(live, ManagerBase<InfinityTowerManager>.getInstance());
            InfinityTowerFloorInfo floor = new InfinityTowerFloorInfo();
            floor.SetInfinityTowerStageInfo(new InfinityTowerStageInfo { m_nUID = 3 });
            Assert.Equal(InfinityTowerFloorInfo.eFloorState.eCurrentFloor, floor.m_eFloorState);
        }

        // ---- week raid -------------------------------------------------------------------------------------------

        [Fact]
        public void WeekRaid_DayListsItsDifficultiesWithRecommendedHeroes()
        {
            WeekRaidManager mgr = ManagerBase<WeekRaidManager>.getInstance();

            // The day screen asks for base + 100 * difficulty step of the weekday (Monday: 102 .. 402).
            int nBase = 100 + (int)COMMONTYPE.eDayOfWeek.MONDAY;
            List<int> uids = Enumerable.Range(0, 4).Select(ii => nBase + ii * 100).ToList();
            Dictionary<int, WeekRaidInfo> raids = mgr.getItems<int, WeekRaidInfo>(uids, 0);

            Assert.Equal(new[] { 102, 202, 402 }, raids.Keys.OrderBy(k => k));
            WeekRaidInfo easy = raids[102];
            Assert.Equal(COMMONTYPE.eDayOfWeek.MONDAY, easy.GetWeekDay());
            Assert.Equal(COMMONTYPE.eDifficultyOfRaid.EASY, easy.GetDifficulty());
            Assert.Equal(COMMONTYPE.eDifficultyOfRaid.VERY_HARD, raids[402].GetDifficulty());
            Assert.Equal(10201, easy.m_nStageUID);
            Assert.Equal(10, easy.m_nRecommendHeroLv);
            Assert.Equal("RAID_DIFFICULTY_EASY", easy.m_strDifficultyDescKey);

            // Hero 1 is named in two slots and the fourth slot is empty: the first slot of each hero stays.
            Assert.Equal(new[] { 1, 3 }, easy.m_nGuideInfoList.Select(g => g.m_nHero_UID));
            Assert.Equal("RAID_HERO_KNIGHT_TIP", easy.m_nGuideInfoList[0].m_strHero_HeroDesc);
            Assert.Equal(1001, easy.m_nGuideInfoList[0].m_nHero_SkillUID_1);
            Assert.Equal(3, easy.m_nGuideInfoList[0].m_nHero_SkillLv_1);

            // The clear handler reads the chosen raid alone; a raid that does not exist is null.
            Assert.Equal(COMMONTYPE.eDifficultyOfRaid.NORMAL, mgr.getItem<WeekRaidInfo>(0, 202).GetDifficulty());
            Assert.Null(mgr.getItem<WeekRaidInfo>(0, 302));
        }
    }

    /// <summary>The modes' screens and the world boss battle as the host's tour plays them from the lobby.</summary>
    public class ModeTourTests : HostRun
    {
        [Fact]
        public void ModesTour_CreatesAGuildForItsGold_AfterRefusingNoName()
        {
            Assert.True(Program.Drive());
            Assert.True(Program.RunTour("modes"));

            GameApiServer.Account me = GameApiServer.Find(GlobalVariables.g_strAccountID);
            Assert.Equal("TourGuild", GameApiServer.Families(me).GuildName);
            Assert.NotEqual(0, me.GuildSeq);
            // One guild's gold (cost_etc 1) was spent: the refused tries sent nothing.
            Assert.Equal(1000 - GameApiServer.GuildCost, me.Gold);
            Assert.Single(GameApiServer.Log, l => l.StartsWith("GCGuildCreate"));

            // The week raid: the join before a day was pressed sent nothing; today's (the server's Monday) easy
            // raid, joined from the detail panel, was started once.
            Assert.Equal(102, GlobalVariables.g_nWeekRaidTargetUID);
            Assert.Equal((int)COMMONTYPE.eDayOfWeek.MONDAY, GlobalVariables.g_nRaidDayOfWeek);
            Assert.Equal(COMMONTYPE.eDifficultyOfRaid.EASY, GlobalVariables.g_eRaidStageLevel);
            Assert.Equal(new[] { "WEEK_RAID_DATA_LOADING -> 0" }, GameApiServer.Log.Where(l => l.StartsWith("WEEK_RAID")));
            // The world boss battle ends with the boss down by the room's hits; the room had the game's load finish and its hero's attacks.
            Assert.Contains(Program.BattleEnds, e => e.StartsWith("world boss: won after"));
            string[] room = Program.WorldBossRoom.Log.Where(l => l.StartsWith(me.UserSeq + ": ")).ToArray();
            Assert.Contains(me.UserSeq + ": " + RoomServer.REQ_LOAD_FINISH, room);
            Assert.Contains(me.UserSeq + ": " + RoomServer.REQ_MOVE + " " + RoomServer.STATE_ATTACK, room);
        }

        [Fact]
        public void Arena_OpponentPickedOnTheReadyScreen_KeepsItsHeroesForTheTeamView()
        {
            Assert.True(Program.Drive());
            GameApiServer.SignUp("arena-rival");
            UIMainLobby lobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
            lobby.MenuEvent(UIMainLobby.eLobbyMenuType.ARENA_FREE);
            lobby.modeSelect.OpenUIArenaRankingMatch();
            Assert.True(EngineLoop.RunUntil(() => UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_ARENA, 60));
            UIArena arena = UI_Manager.Instance.GetUI_Script<UIArena>(eUI_InstanceType.EUI_ARENA);
            EngineLoop.RunFrames(30);
            arena.SendMessage("OnBattleReady");
            EngineLoop.RunFrames(30);

            // The ready screen picked the opponent; the player picks it again and challenges it.
            ArenaOtherHeroSlot rival = arena.GetComponentsInChildren<ArenaOtherHeroSlot>(true).First(x => x.m_lbUserName.text.Length > 0);
            rival.SendMessage("OnClick");
            rival.SendMessage("Challenge");
            EngineLoop.RunFrames(5);

            Assert.Equal(eUI_InstanceType.EUI_TEAM_MANAGE, UI_Manager.Instance.UI_CurInstanceType);
            Assert.NotEmpty(BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getList());
        }

        [Fact]
        public void GuildCreate_TooLongNameConfirmed_WithNoMarkPicked_SendsNothing()
        {
            Assert.True(Program.Drive());
            UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY).MenuEvent(UIMainLobby.eLobbyMenuType.GUILD);
            UIGuild_Create create = UI_Manager.Instance.GetUI_Script<UIGuild_Main>(eUI_InstanceType.EUI_GUILD_MAIN).GetComponentsInChildren<UIGuild_Create>(true).Single();
            create.gameObject.SetActive(true);
            create.Init();

            // 30 letters: the length popup cuts the name to 24; its confirm button still needs a mark.
            create.m_cInput_GuildName.value = "TourGuildWithAVeryLongName123";
            create.SendMessage("OnCreateGuild", create.gameObject);
            UnityEngine.Object.FindObjectsOfType<UIPopup_Default>().Single(p => p.gameObject.activeInHierarchy).OnClickButton(1);
            EngineLoop.RunFrames(5);

            Assert.Equal(24, create.m_cInput_GuildName.value.Length);
            Assert.DoesNotContain(GameApiServer.Log, l => l.StartsWith("GCGuildCreate"));
            Assert.Equal(1000, GameApiServer.Find(GlobalVariables.g_strAccountID).Gold);
        }
    }
}
