using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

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

        static void CopyFolder(string from, string to)
        {
            foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(from, to));
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(from, to), true);
        }
    }
}
