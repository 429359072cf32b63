// Stand-in for the game's native utilities Java class com.jallavo.lib.Sipipasta (called by NativeUtils): device facts, folders, clipboard, game-service reports, logs.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JavaSide
{
    /// <summary>
    /// Answers NativeUtils' CallStatic names from the local machine. Game-service screens and reports
    /// (achievements, leaderboards, quests, Facebook events) are logged. The secure module has no attestation to
    /// give here, and says so in its answer, so a server that checks it keeps refusing.
    /// </summary>
    public static class NativeUtilsBridge
    {
        public const string ClassName = "com.jallavo.lib.Sipipasta";

        public const string BuildVersion = "1.0.0";

        /// <summary>What copyToClipboard last put on the clipboard.</summary>
        public static string Clipboard { get; private set; }

        public static object Call(string method, object[] args)
        {
            switch (method)
            {
                case "getLanguage": return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                case "setPhoneInfo":
                    Console.WriteLine("[Java stand-in] phone info: {0}, {1}", Environment.MachineName, Environment.OSVersion);
                    return null;
                // The app's own protection is on: checks that ask stay in force.
                case "getUseSecurity": return true;
                case "GetBuildVersion": return BuildVersion;
                case "GetCurrentAppVersionID": return BuildVersion;
                case "GetLatestAppVersionID": return BuildVersion;
                case "HaNewApp": return false;
                case "GetRegistrationID": return PushService.RegistrationID;
                case "copyToClipboard":
                    Clipboard = JavaBridge.Str(args, 0);
                    return null;
                case "showAchievement":
                case "showLeaderBoard":
                case "showGoogleQuests":
                case "reportAchievementUnlock":
                case "reportAchievementIncrease":
                case "reportLeaderBoard":
                case "reportGoogleEvent":
                case "requestPermission":
                case "setFaceBookEventLog":
                case "setFaceBookPurchaseLog":
                case "ShowToast":
                    Console.WriteLine("[Java stand-in] {0}({1})", method, args == null ? string.Empty : string.Join(", ", args));
                    return null;
                case "GetGameFileDir": return Folder("files");
                case "GetGameDataDir": return Folder("data");
                case "GetGameCacheDir": return Folder("cache");
                case "runSecureModuleForAndroid":
                    // No protection module runs here: the answer carries no attestation and says it is unverified.
                    return Json.Serialize(new System.Collections.Generic.Dictionary<string, object>
                    {
                        { "userId", JavaBridge.Str(args, 0) },
                        { "verified", false },
                        { "message", "secure module not available" },
                    });
                case "getTotalMemorySizeForAndroid": return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
                case "getAvailableStorageSizeForAndroid": return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(Root())) ?? "/").AvailableFreeSpace;
                case "getDeviceKeyForAndroid": return DeviceKey();
                case "detectAppFalsification":
                    Console.WriteLine("[Java stand-in] detectAppFalsification: no package signature to check outside a device");
                    return null;
                case "getTimeZoneForAndroid": return TimeZoneInfo.Local.Id;
            }
            throw new MissingMethodException(ClassName, method);
        }

        /// <summary>A stable key for this machine and user.</summary>
        internal static string DeviceKey()
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
            return Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
        }

        static string Root()
        {
            return Path.Combine(Path.GetTempPath(), "game-platform-standin");
        }

        static string Folder(string name)
        {
            string path = Path.Combine(Root(), name);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
