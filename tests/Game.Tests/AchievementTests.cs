using System;
using System.Collections.Generic;
using Servers;
using UnityEngine;
using Xunit;
using static Game.Tests.GameWorld;

namespace Game.Tests
{
    /// <summary>
    /// Achievements and attendance: progress queued by AchievementManager.AddAchieveUpdateList and
    /// sent to the game API stand-in, the server's achievement replies, and the attendance read
    /// that claims the day's reward.
    /// </summary>
    public class AchievementTests
    {
        const string AccountId = "achievement-tests-player";
        // "type_detail_sub" keys of the shipped Achievement rows
        const int DAILY_LOGIN = 1, DAILY_CLEAR = 2;

        public AchievementTests()
        {
            GameWorld.Start();
            GameWorld.ConnectToApi();
            // Send returns the reply's values, whose first element is the status string; nothing
            // below runs without a successful login.
            object[] session = Send(DefineBase.SENDTYPE_LOGIN, AccountId, "local", "KR", 1, "001/000/000", string.Empty);
            Assert.Equal("success", session[0]);

            // A new account at level 1; the level test raises it to show that rows with a higher
            // account limit are skipped.
            UserInfo.getInstance().m_cAccountInfo = new AccountDetail();
            UserInfo.getInstance().m_cAccountInfo.level = 1;
            // The attendance test expects this month to select the even-month table (group 1).
            SingletonTemplate<DontDestroyInstance>.Instance.ServerTime = new DateTime(2026, 6, 15, 12, 0, 0);
            // a fresh manager, with today's achievement list already read
            ManagerBase<AchievementManager>.getInstance().clearValues();
            // A refresh date equal to the server time makes IsNeedRefreshAchievementInfo false, so
            // an increase goes out without a list read first; the new-day test moves it back a
            // day.
            ManagerBase<AchievementManager>.getInstance().m_dtRefreshedDate = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime;
        }

        static AchievementData Data(int _nUID)
        {
            // Looks a row up by its uid in the manager's current achievement data, which carries
            // the count and reward flags the tests assert.
            return ManagerBase<AchievementManager>.getInstance().getAchievementData(_nUID);
        }

        /// <summary>The server's achievement reply, handed to the handler that sent the request.</summary>
        static void ServerSays(string _strJson)
        {
            // The handler is fetched by packet name and given that name before recvPacket, so the
            // JSON is handled as an increase reply; the frames after it let any work the reply
            // queues on the engine loop run before the asserts.
            PacketBase cHandler = SingletonTemplate<NetworkInstance>.Instance.getPacketBase(Achieve.PACKET_ACHIEVE_INCREASE);
            cHandler.m_strPacketName = Achieve.PACKET_ACHIEVE_INCREASE;
            cHandler.recvPacket(_strJson);
            EngineLoop.RunFrames(3);
        }

        [Fact]
        public void QueuedProgressIsSentAsOneIncreaseAndTheReplySetsTheCounts()
        {
            AchievementManager cAchieve = ManagerBase<AchievementManager>.getInstance();
            // Chapter clear, sub id 1, count 2: this becomes the first sent entry, row DAILY_CLEAR
            // with current count 0 and increase 2.
            cAchieve.AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_CLEAR_NORM_CHAPTER, 1, 2);
            // No count is passed here, yet an entry is still sent: the second one, row
            // DAILY_LOGIN.
            cAchieve.AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_ACCOUNT, 1);
            // dropped: an unknown key, a negative sub id, no count
            cAchieve.AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.UNKOWN, 1, 1);
            cAchieve.AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_ACCOUNT, -1, 1);
            cAchieve.AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_ACCOUNT, 1, 0);
            bool bAccepted = false;

            // The callback flips the flag once the server has accepted the increase; the wait
            // below polls for it.
            cAchieve.AchieveIncrease(_ => bAccepted = true);

            // RunUntil steps frames until the condition holds, giving up after ANSWER_FRAMES.
            Assert.True(EngineLoop.RunUntil(() => bAccepted, ANSWER_FRAMES));
            Assert.Contains(Achieve.PACKET_ACHIEVE_INCREASE + " -> 0", GameApiServer.Log);
            Assert.DoesNotContain(Achieve.PACKET_ACHIEVE_LIST + " -> 0", GameApiServer.Log);
            PacketBase cHandler = SingletonTemplate<NetworkInstance>.Instance.getPacketBase(Achieve.PACKET_ACHIEVE_INCREASE);
            // Sent entries keep the queue order, and the three rejected calls add none, so exactly
            // two remain.
            List<Dictionary<string, object>> listSent = cHandler.m_dicSendValues[Achieve.KEY_DATA] as List<Dictionary<string, object>>;
            Assert.Equal(2, listSent.Count);
            Assert.Equal(DAILY_CLEAR, listSent[0][ConstString.PACKET_KEY_ACHIEVE_UID]);
            Assert.Equal(0, listSent[0][ConstString.PACKET_KEY_ACHIEVE_CURRENT_COUNT]);
            Assert.Equal(2, listSent[0][ConstString.PACKET_KEY_ACHIEVE_INCREASE_COUNT]);
            Assert.Equal(DAILY_LOGIN, listSent[1][ConstString.PACKET_KEY_ACHIEVE_UID]);
            Assert.Equal(1, cHandler.m_dicSendValues[Achieve.KEY_CODE]);

            // the server's counts: the login mission is done and waits for its reward
            ServerSays("{\"error\":0,\"data\":[{\"achieveId\":2,\"myConditionCount\":2,\"status\":0},{\"achieveId\":1,\"myConditionCount\":1,\"status\":1}]}");

            // Status maps to flags: 0 leaves the reward closed; 1 opens the reward without
            // completing the row; 2, in the clamp test, marks the row completed.
            Assert.Equal(2, Data(DAILY_CLEAR).m_nCount);
            Assert.False(Data(DAILY_CLEAR).m_bIsRewardEnable);
            Assert.Equal(1, Data(DAILY_LOGIN).m_nCount);
            Assert.True(Data(DAILY_LOGIN).m_bIsRewardEnable);
            Assert.False(Data(DAILY_LOGIN).m_bIsCompleted);
        }

        [Fact]
        public void OnANewServerDayTheListIsReadFirstAndTheDailyLoginIsCountedWithTheQueue()
        {
            AchievementManager cAchieve = ManagerBase<AchievementManager>.getInstance();
            // A refresh date one day behind the server time forces the list read before the
            // increase.
            cAchieve.m_dtRefreshedDate = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime.AddDays(-1);
            Assert.True(cAchieve.IsNeedRefreshAchievementInfo());
            cAchieve.AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_CLEAR_NORM_CHAPTER, 1);
            bool bAccepted = false;

            cAchieve.AchieveIncrease(_ => bAccepted = true);

            Assert.True(EngineLoop.RunUntil(() => bAccepted, ANSWER_FRAMES));
            // The list read must reach the server before the increase, because the day's login
            // entries are added after it.
            Assert.True(GameApiServer.Log.IndexOf(Achieve.PACKET_ACHIEVE_LIST + " -> 0") < GameApiServer.Log.IndexOf(Achieve.PACKET_ACHIEVE_INCREASE + " -> 0"));
            PacketBase cHandler = SingletonTemplate<NetworkInstance>.Instance.getPacketBase(Achieve.PACKET_ACHIEVE_INCREASE);
            List<Dictionary<string, object>> listSent = cHandler.m_dicSendValues[Achieve.KEY_DATA] as List<Dictionary<string, object>>;
            // the queued clear, then the day's login (daily mission 1) and the account challenge (4)
            Assert.Equal(new object[] { DAILY_CLEAR, DAILY_LOGIN, 4 }, listSent.ConvertAll(x => x[ConstString.PACKET_KEY_ACHIEVE_UID]).ToArray());
        }

        [Fact]
        public void ChapterStarsAreSentAsTheStarsTheStoredCountLacks()
        {
            AchievementManager cAchieve = ManagerBase<AchievementManager>.getInstance();
            Assert.NotNull(Data(DAILY_LOGIN));
            // Yellow row 41 is told it already has 2 stars. Chapter 1 has ranks 3 + 2 = 5 yellow
            // stars, so the stars it lacks are 5 − 2 = 3, which is the increase asserted below.
            AchievementData cYellow = StarGain(41, eAchieveKeyType.YELLOW_STAR_COUNT);
            // The rainbow row exists but chapter 1 has no rainbow stars, so nothing is lacking and
            // nothing is sent for it, hence the single entry.
            StarGain(42, eAchieveKeyType.RAINBOW_STAR_COUNT);
            cYellow.m_nCount = 2;
            // chapter 1: 3 + 2 yellow stars, no rainbow star
            UserInfo.getInstance().m_nOpenChapterID = 1;
            UserInfo.getInstance().m_TryStageList = new List<Stage> { new Stage { chapter = 1, stage = 1, difficulty = 1, rank = 3 }, new Stage { chapter = 1, stage = 2, difficulty = 1, rank = 2 } };
            // Searching the log from this index ignores increases logged by earlier steps.
            int nLog = GameApiServer.Log.Count;

            cAchieve.UpdateStarGainAchievement();

            Assert.True(EngineLoop.RunUntil(() => GameApiServer.Log.IndexOf(Achieve.PACKET_ACHIEVE_INCREASE + " -> 0", nLog) >= 0, ANSWER_FRAMES));
            PacketBase cHandler = SingletonTemplate<NetworkInstance>.Instance.getPacketBase(Achieve.PACKET_ACHIEVE_INCREASE);
            List<Dictionary<string, object>> listSent = cHandler.m_dicSendValues[Achieve.KEY_DATA] as List<Dictionary<string, object>>;
            Assert.Single(listSent);
            Assert.Equal(41, listSent[0][ConstString.PACKET_KEY_ACHIEVE_UID]);
            Assert.Equal(2, listSent[0][ConstString.PACKET_KEY_ACHIEVE_CURRENT_COUNT]);
            Assert.Equal(3, listSent[0][ConstString.PACKET_KEY_ACHIEVE_INCREASE_COUNT]);
        }

        /// <summary>A chapter 1 star achievement with a goal of 30 stars.</summary>
        static AchievementData StarGain(int _nUID, eAchieveKeyType _eKey)
        {
            // Builds a star row by hand and registers it under the key getAchievementKey gives for
            // sub id 1, so the manager finds it as chapter 1's row.
            AchievementData cData = new AchievementData();
            cData.m_nUID = _nUID;
            cData.m_eType = eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT;
            cData.m_strConditionType = ManagerBase<AchievementManager>.getInstance().getAchievementKey(cData.m_eType, _eKey, 1);
            cData.m_nConditionCount = 30;
            ManagerBase<AchievementManager>.getInstance().setTableData(cData.m_strConditionType, cData);
            return cData;
        }

        [Fact]
        public void ProgressOfDoneOrWaitingAchievementsIsNotSentAndTheCallbackRunsAtOnce()
        {
            AchievementManager cAchieve = ManagerBase<AchievementManager>.getInstance();
            // The login row is already waiting for its reward, and the clear row is set to 3, the
            // goal the clamp test shows.
            Data(DAILY_LOGIN).m_bIsRewardEnable = true;
            Data(DAILY_CLEAR).m_nCount = 3;
            cAchieve.AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_ACCOUNT, 1);
            cAchieve.AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_CLEAR_NORM_CHAPTER, 1);
            int nLog = GameApiServer.Log.Count;
            bool bDone = false;

            // Both queued entries are skipped, so the callback runs synchronously and no request
            // reaches the server.
            cAchieve.AchieveIncrease(_ => bDone = true);

            Assert.True(bDone);
            EngineLoop.RunFrames(10);
            Assert.Equal(nLog, GameApiServer.Log.Count);
            // the queue was emptied: a later increase sends nothing either
            bDone = false;
            cAchieve.AchieveIncrease(_ => bDone = true);
            // Unlike a queue of skipped entries, an empty queue never calls the callback.
            Assert.False(bDone);
        }

        [Fact]
        public void ServerCountsAboveTheGoalAreClampedAndClaimedOnesAreCompleted()
        {
            // 13 is above the clear row's goal and is stored as 3; status 2 completes the login
            // row and leaves its reward closed.
            ServerSays("{\"error\":0,\"data\":[{\"achieveId\":2,\"myConditionCount\":13,\"status\":1},{\"achieveId\":1,\"myConditionCount\":1,\"status\":2}]}");

            Assert.Equal(3, Data(DAILY_CLEAR).m_nCount);
            Assert.True(Data(DAILY_CLEAR).m_bIsRewardEnable);
            Assert.True(Data(DAILY_LOGIN).m_bIsCompleted);
            Assert.False(Data(DAILY_LOGIN).m_bIsRewardEnable);

            // a refused reply changes nothing
            ServerSays("{\"error\":7,\"data\":[{\"achieveId\":2,\"myConditionCount\":0,\"status\":0}]}");
            // A nonzero error code leaves the stored counts as they were.
            Assert.Equal(3, Data(DAILY_CLEAR).m_nCount);
        }

        [Fact]
        public void AchievementsAboveTheAccountLevelAreSkipped()
        {
            AchievementManager cAchieve = ManagerBase<AchievementManager>.getInstance();
            // rows 5 (level 1) and 6 (level 5) share the key "3_CLEAR_NORM_CHAPTER_1"
            Data(5).m_nLimitAccountLv = 3;
            Assert.Null(cAchieve.getCurAchievementData(eACHIEVEMENT_TYPE.ACHIEVEMENT, eAchieveKeyType.CLEAR_NORM_CHAPTER, 1));

            UserInfo.getInstance().m_cAccountInfo.level = 5;
            // At level 5 both rows qualify and the lookup returns row 5.
            Assert.Equal(5, cAchieve.getCurAchievementData(eACHIEVEMENT_TYPE.ACHIEVEMENT, eAchieveKeyType.CLEAR_NORM_CHAPTER, 1).m_nUID);
        }

        [Fact]
        public void AttendanceReadClaimsTheDaysRewardOnceAndKeepsTheMonthsTable()
        {
            UserInfo cUser = UserInfo.getInstance();
            int nMails = cUser.m_cAccountInfo.newMailCount;

            // The attendance read claims the day's reward on the server as part of the same
            // request.
            object[] read = Send(DefineBase.SENDTYPE_REQ_ATTENDANCE);

            Assert.Equal("success", read[0]);
            Assert.NotNull(cUser.m_cAttendance);
            // Order 1 is the first attended day.
            Assert.Equal(1, cUser.m_cAttendance.order);
            Assert.True(cUser.IsRewardAttendanceByType(eAttendanceType.COMMON));
            // The reward arrives as one new mail.
            Assert.Equal(nMails + 1, cUser.m_cAccountInfo.newMailCount);
            // Seven table rows are loaded in all, and all seven belong to the even-month group.
            Assert.Equal(7, cUser.m_AttendanceTableList.Count);

            // group 1 is the table of even months, group 2 of odd ones
            SingletonTemplate<DontDestroyInstance>.Instance.ServerTime = new DateTime(2026, 6, 15, 12, 0, 0);
            Assert.Equal(7, cUser.GetAttendanceTableList(eAttendanceType.COMMON).Count);
            SingletonTemplate<DontDestroyInstance>.Instance.ServerTime = new DateTime(2026, 7, 15, 12, 0, 0);
            // An odd month selects group 2, which has no rows here.
            Assert.Empty(cUser.GetAttendanceTableList(eAttendanceType.COMMON));

            // a second read the same day gives no second reward
            Send(DefineBase.SENDTYPE_REQ_ATTENDANCE);
            Assert.Equal(nMails + 1, cUser.m_cAccountInfo.newMailCount);
        }
    }
}
