using System;
using System.IO;
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start: from IntroScene through terms, CDN config, patch check, SDK sign-in and the login chain
    /// to the lobby and its chat sign-in, on the host's scenes and the CDN, game API and chat stand-ins; then the ways
    /// the start stops.
    /// </summary>
    public class StartTests : HostRun
    {
        const int MaxFrames = 30 * 60;

        /// <summary>Loads IntroScene and steps frames, pressing what a player presses, until the condition holds.</summary>
        static bool RunStart(Func<bool> until)
        {
            Application.LoadLevel("IntroScene");
            return EngineLoop.RunUntil(() => { Program.PressButtons(); return until(); }, MaxFrames);
        }

        static UIPopup_Emergency ShownEmergencyPopup()
        {
            return UnityEngine.Object.FindObjectOfType<UIPopup_Emergency>();
        }

        static bool Requested(string path)
        {
            return GameApiServer.Log.Any(l => l.StartsWith(path + " ", StringComparison.Ordinal));
        }

        [Fact]
        public void Start_ReachesLobby_WithTheServersAccount()
        {
            Assert.True(RunStart(() => Application.loadedLevelName == SceneInfo.IN_GAME_MAIN && UnityEngine.Object.FindObjectOfType<UIMainLobby>() != null));

            GameApiServer.Account server = GameApiServer.Find(GlobalVariables.g_strAccountID);
            AccountBase account = LoginInstance.GetRecentAccount();
            Assert.NotNull(server);
            Assert.NotNull(account);
            Assert.Equal(server.UserSeq, account.userSeq);
            Assert.Equal(server.NickName, account.nickName);
            Assert.Equal(server.Gold, account.gold);
            Assert.Equal(server.Cash, account.cash);
            // The whole login chain ran, up to joining the game.
            Assert.True(Requested(DefineBase.SENDTYPE_REQ_ARENA_LIST));
            Assert.True(Requested(DefineBase.SENDTYPE_BUILD));
            // The terms are not asked again on the next start.
            Assert.Equal(1, PlayerPrefs.GetInt("ClauseAgree"));
            // The lobby signs the account in to the chat stand-in.
            Assert.True(EngineLoop.RunUntil(() => ChatNetworkInstance.Instance.IS_SIGNIN_SERVER, MaxFrames));
            Assert.NotNull(Program.Chat.User(GlobalVariables.g_strAccountID));
            // The channel's tip names itself with the shipped string table's text.
            string tip = MultiTypeBaseListManager<StringsManager>.getInstance().getServerFailStrings("Tips");
            Assert.NotNull(tip);
            Assert.True(EngineLoop.RunUntil(() => ChatManager.Instance.m_listContent.Any(m => m.Contains(tip)), MaxFrames));
        }

        static bool InLobby()
        {
            return Application.loadedLevelName == SceneInfo.IN_GAME_MAIN && UnityEngine.Object.FindObjectOfType<UIMainLobby>() != null;
        }

        /// <summary>Restarts the game as a language change does; the player presses the start's buttons again.</summary>
        static bool Restart()
        {
            SceneManager.Instance.RestartGame();
            ((System.Collections.Generic.HashSet<string>)typeof(Program).GetField("s_pressed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
            return EngineLoop.RunUntil(() => { Program.PressButtons(); return InLobby(); }, MaxFrames);
        }

        [Fact]
        public void Restart_WithTheFilesIn_OrANewBundleManager_ReachesTheLobbyAgain()
        {
            Assert.True(RunStart(InLobby));

            // The intro's patch check finds every file in and goes on to login.
            Assert.True(Restart());

            // A bundle manager made again after the last one was destroyed reads its file list anew.
            UnityEngine.Object.DestroyImmediate(AssetBundleManager.Instance.gameObject);
            Assert.True(Restart());
        }

        [Fact]
        public void Maintenance_ShowsTheStatusPopup_AndNoSessionStarts()
        {
            CdnServer.ServerStatus = 1;

            Assert.True(RunStart(() => ShownEmergencyPopup() != null));
            EngineLoop.RunFrames(30);

            UIPopup_Emergency popup = ShownEmergencyPopup();
            Assert.Equal("Maintenance", popup.m_lblTitle.text);
            Assert.Equal(CdnServer.MaintenanceTime, popup.m_lblCheckTime.text);
            Assert.True(popup.m_gObjMaintenance.activeSelf);
            Assert.False(Requested(DefineBase.SENDTYPE_LOGIN));
            Assert.Equal("03_Login", Application.loadedLevelName);
        }

        [Fact]
        public void RequiredUpdate_OffersOnlyTheUpdate_AndNoSessionStarts()
        {
            CdnServer.UpdateStatus = 2;

            Assert.True(RunStart(() => ShownEmergencyPopup() != null));
            EngineLoop.RunFrames(30);

            UIPopup_Emergency popup = ShownEmergencyPopup();
            Assert.Equal("Update required", popup.m_lblTitle.text);
            // No skip: the update is the only button.
            Assert.Null(popup.m_dgYesOrExit);
            Assert.False(popup.m_gObjLeftBtn.activeSelf);
            Assert.True(popup.m_gObjRightBtn.activeSelf);
            Assert.False(Requested(DefineBase.SENDTYPE_LOGIN));
        }

        [Fact]
        public void FailedSession_ShowsTheErrorPopup_AndTheLoginChainDoesNotRun()
        {
            GameApiServer.Maintenance = true;

            Assert.True(RunStart(() => ShownEmergencyPopup() != null));
            EngineLoop.RunFrames(30);

            UIPopup_Emergency popup = ShownEmergencyPopup();
            string expected = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(string.Format(DefineBase.GameStr.FAIL_SESSION, GameApiServer.MaintenanceCode));
            Assert.Equal(expected, popup.m_lblMainMessage.text);
            // Its texts come from the start's own string table (localize_common), loaded before the session.
            Assert.Equal("The server is under maintenance.", expected);
            Assert.True(Requested(DefineBase.SENDTYPE_LOGIN));
            Assert.False(Requested(DefineBase.SENDTYPE_REQ_ACCOUNT_INFO));
            Assert.Equal("03_Login", Application.loadedLevelName);
        }
    }
}
