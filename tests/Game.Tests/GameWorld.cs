using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Servers;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Lays the game's world the way the host does: a fresh Unity stand-in under its own folder, the
    /// shipped string and resource tables, the database built from data/game.sql, and the platform's Java side.
    /// </summary>
    public static class GameWorld
    {
        public static string DataDir { get { return Path.Combine(AppContext.BaseDirectory, "data"); } }

        public static void Start()
        {
            EngineLoop.Reset();
            string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            EngineLoop.DataFolder = folder;
            EngineLoop.ResourcesFolder = Path.Combine(DataDir, "Resources");
            JavaSide.Platform.RegisterAll();

            string streaming = Path.Combine(folder, "data", "StreamingAssets");
            CopyFolder(Path.Combine(DataDir, "StreamingAssets"), streaming);
            string db = Path.Combine(streaming, "BugRaid.sqlite");
            using (SqliteConnection c = new SqliteConnection("Data Source=" + db))
            {
                c.Open();
                SqliteCommand cmd = c.CreateCommand();
                cmd.CommandText = File.ReadAllText(Path.Combine(DataDir, "game.sql"));
                cmd.ExecuteNonQuery();
            }
            SqliteConnection.ClearAllPools();
            SQLiteManager.getInstance.Init("BugRaid.sqlite", true);
        }

        // Frames a request may take: a frame waits up to 1/30 s (real time) for a pending request, so 600 frames
        // outlast the game's own 15 s time-out (NetManager.m_fTimeOut) on a loaded machine; the wait ends on the answer.
        public const int ANSWER_FRAMES = 600;

        /// <summary>Points the game at a fresh game API stand-in (ciphered) and signs the platform in.</summary>
        public static void ConnectToApi()
        {
            GameApiServer.Start();
            GameApiServer.Reset();
            Settings.GAME_SERVER_URL = GameApiServer.Url;
            Settings.USE_CIPHER_PACKET = true;
            CryptoTests.SignIn();
            SingletonTemplate<NetworkInstance>.Instance.Init();
        }

        /// <summary>Sends a request the way the screens do and steps frames until its handler answers.</summary>
        public static object[] Send(string _strKey, params object[] _arglist)
        {
            NetworkInstance net = SingletonTemplate<NetworkInstance>.Instance;
            object[] result = null;
            net.setSuccessDelegate(_strKey, args => result = new object[] { "success", args });
            net.setFailDelegate(_strKey, args => result = new object[] { "fail", args });
            net.sendPacket(_strKey, _arglist);
            Assert.True(EngineLoop.RunUntil(() => result != null, ANSWER_FRAMES), "no answer to " + _strKey + " " + EngineLoop.LastException);
            return result;
        }

        static void CopyFolder(string from, string to)
        {
            foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(from, to));
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(from, to), true);
        }
    }

    /// <summary>
    /// A test of the game as the host runs it: the game's world, the host's device, servers and scenes laid afresh
    /// (Program.SetUp), then Program.Drive to the lobby and the host's tours; the chat, servers and the screen the
    /// lobby reopens are dropped after.
    /// </summary>
    public abstract class HostRun : IDisposable
    {
        protected HostRun()
        {
            GameWorld.Start();
            // A test before may have left the arena's opponent in OtherHeroManager, where the ordeal sea would take its
            // heroes as its enemies; a fresh start has none.
            BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().Clear();
            GameApiServer.Reset();
            CdnServer.ServerStatus = 0;
            CdnServer.UpdateStatus = 0;
            Program.SetUp(GameWorld.DataDir, Path.Combine(EngineLoop.DataFolder, "device"));
        }

        public void Dispose()
        {
            ChatNetworkInstance chat = UnityEngine.Object.FindObjectOfType<ChatNetworkInstance>();
            if (chat != null) UnityEngine.Object.DestroyImmediate(chat.gameObject);   // its OnDestroy stops the chat's connector
            Program.StopServers();
            GameApiServer.Reset();
            CdnServer.ServerStatus = 0;
            CdnServer.UpdateStatus = 0;
            // The battles leave the lobby set to reopen their screens; a fresh start opens the lobby as at first.
            GlobalVariables.g_eOpenUIType = eUI_InstanceType.EUI_NONE;
        }
    }
}
