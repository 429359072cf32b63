// Stand-in for the platform SDK's Java bridge class com.fenreto.nmsdk.unity.BribeZaController: session and sign-in with a local test account, configuration, views (terms, notices), push settings, logs, utilities.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace JavaSide
{
    /// <summary>
    /// Answers the static calls of BribeZaController.cs. Calls with a handler number answer by UnitySendMessage to
    /// the callback object named in nm_session_createSession, method "&lt;call&gt;_callback", in the SDK's record
    /// format (handler; result; data). Nothing leaves the machine: sign-in is a local test account, views open
    /// and close at once, push settings and notifications are kept in memory.
    /// </summary>
    public static class NmsdkBridge
    {
        public const string ClassName = "com.fenreto.nmsdk.unity.BribeZaController";

        // Result codes of the records: 0 is success.
        const int Success = 0;
        const int Error = 1;
        const int NotSignedIn = 2;
        const int InvalidOTP = 3;
        const int NotSupported = 4;

        // NMUiViewState
        const int ViewOpened = 0;
        const int ViewClosed = 1;

        // NMAllowPushNotification
        const int AllowOn = 1;

        // NMCipherType
        const int CipherRC4_40 = 0;
        const int CipherAES_128_CBC = 1;

        // NMChannel.EveryFenreto: the platform's own account channel.
        const int OwnChannel = 0;

        public const string TestPlayerID = "LOCALTEST0000000001";

        static string callbackObject;
        static bool signedIn;
        static string gameToken;
        // NMCipherType -> { key, initial vector } of the signed-in session (hex); the local servers read them
        // through SessionCipher.
        static readonly Dictionary<int, string[]> sessionCiphers = new Dictionary<int, string[]>();
        static string world;
        static readonly Dictionary<int, string> channels = new Dictionary<int, string>();
        static string issuedOTP;
        static long issuedOTPAt;

        static readonly Dictionary<string, object> configuration = new Dictionary<string, object>
        {
            { "SDKVersion", "2.0.14-local" },
            { "Language", 0 },
            { "CustomLanguage", null },
            { "GameCode", string.Empty },
            { "Zone", string.Empty },
            { "Market", string.Empty },
            { "UseLog", true },
            { "HttpTimeOutSec", 10 },
            { "UsePush", true },
            { "UseFixedPlayerID", false },
            { "OTPLength", 8 },
            { "OTPLifeCycle", 300 },
            { "OTPHistoryPeriod", 30 },
            { "UseChannelConnectionModified", false },
            { "IsHiddenNoticeTitleBar", false },
            { "LocalizedLevel", string.Empty },
        };

        static bool usePush = true;
        static readonly Dictionary<int, bool> usePushByNotification = new Dictionary<int, bool>();
        static int allowNotice = AllowOn, allowGame = AllowOn, allowNightNotice = AllowOn;
        static string worldsAllowJson;
        static int worldsAllowCount;

        public static object Call(string method, object[] args)
        {
            if (method.StartsWith("nm_configuration_", StringComparison.Ordinal))
                return Configuration(method.Substring("nm_configuration_".Length), args);

            switch (method)
            {
                // ---- session
                case "nm_session_createSession":
                    callbackObject = JavaBridge.Str(args, 0);
                    return true;
                case "nm_session_signIn":
                    SignInLocal();
                    Answer(method, JavaBridge.Int(args, 0), r => r.Result(Success, "Success").Int(0));
                    return null;
                case "nm_session_setChannelSignIn":
                    SignInLocal();
                    Answer(method, JavaBridge.Int(args, 0), r => r.Result(Success, "Success").Int(OwnChannel));
                    return null;
                case "nm_session_connectToChannel":
                {
                    int channel = JavaBridge.Int(args, 0);
                    if (!signedIn)
                    {
                        Answer(method, JavaBridge.Int(args, 1), r => r.Result(NotSignedIn, "Sign in first").Int(0));
                        return null;
                    }
                    channels[channel] = "LOCALCHANNEL" + channel.ToString(CultureInfo.InvariantCulture);
                    Answer(method, JavaBridge.Int(args, 1), r => r.Result(Success, "Success").Int(0));
                    return null;
                }
                case "nm_session_selectChannelConnectOption":
                {
                    int channel = JavaBridge.Int(args, 1);
                    string channelID = JavaBridge.Str(args, 3);
                    if (!signedIn)
                    {
                        Answer(method, JavaBridge.Int(args, 5), r => r.Result(NotSignedIn, "Sign in first"));
                        return null;
                    }
                    channels[channel] = string.IsNullOrEmpty(channelID) ? "LOCALCHANNEL" + channel.ToString(CultureInfo.InvariantCulture) : channelID;
                    Answer(method, JavaBridge.Int(args, 5), r => r.Result(Success, "Success"));
                    return null;
                }
                case "nm_session_disconnectFromChannel":
                {
                    bool removed = channels.Remove(JavaBridge.Int(args, 0));
                    Answer(method, JavaBridge.Int(args, 1), r => removed ? r.Result(Success, "Success") : r.Result(Error, "Channel not connected"));
                    return null;
                }
                case "nm_session_issueOTP":
                    if (!signedIn)
                    {
                        Answer(method, JavaBridge.Int(args, 0), r => r.Result(NotSignedIn, "Sign in first").Str(null).Int(0));
                        return null;
                    }
                    issuedOTP = NewOTP(Convert.ToInt32(configuration["OTPLength"], CultureInfo.InvariantCulture));
                    issuedOTPAt = JavaBridge.NowMillis();
                    Answer(method, JavaBridge.Int(args, 0), r => r.Result(Success, "Success").Str(issuedOTP).Int(0));
                    return null;
                case "nm_session_requestOTPInfo":
                {
                    string otp = JavaBridge.Str(args, 0);
                    int handler = JavaBridge.Int(args, 1);
                    if (!ValidOTP(otp))
                    {
                        Answer(method, handler, r => r.Result(InvalidOTP, "Invalid OTP").Str(null).Str(null).Str(null).Int(0).Int(0).Str(null));
                        return null;
                    }
                    Answer(method, handler, r => r.Result(Success, "Success")
                        .Str(issuedOTPAt.ToString(CultureInfo.InvariantCulture)).Str(GetRegion()).Str(TestPlayerID)
                        .Int(0).Int(0).Str(null));
                    return null;
                }
                case "nm_session_copyPlayerIDWithOTP":
                {
                    string otp = JavaBridge.Str(args, 0);
                    int handler = JavaBridge.Int(args, 1);
                    bool valid = ValidOTP(otp);
                    if (valid)
                        issuedOTP = null;
                    Answer(method, handler, r => (valid ? r.Result(Success, "Success") : r.Result(InvalidOTP, "Invalid OTP")).Int(0).Str(null));
                    return null;
                }
                case "nm_session_resetSession":
                    signedIn = false;
                    gameToken = null;
                    sessionCiphers.Clear();
                    channels.Clear();
                    issuedOTP = null;
                    return null;
                case "nm_session_getRegion": return GetRegion();
                case "nm_session_getPlayerID": return signedIn ? TestPlayerID : null;
                case "nm_session_getGameToken": return signedIn ? gameToken : null;
                case "nm_session_getCipherData":
                {
                    // The session's cipher record: type, key, initial vector (hex), or null when signed out.
                    string[] cipher;
                    int type = JavaBridge.Int(args, 0);
                    if (!signedIn || !sessionCiphers.TryGetValue(type, out cipher))
                        return null;
                    return new Reply().Int(type).Str(cipher[0]).Str(cipher[1]).ToString();
                }
                case "nm_session_getChannelID":
                {
                    string id;
                    return channels.TryGetValue(JavaBridge.Int(args, 0), out id) ? id : null;
                }
                case "nm_session_getCountryCode": return "KR";
                case "nm_session_getJoinedCountryCode": return signedIn ? "KR" : null;
                case "nm_session_getIPAddress": return "127.0.0.1";
                case "nm_session_setWorld": world = JavaBridge.Str(args, 0); return null;
                case "nm_session_getWorld": return world;
                case "nm_session_removeWorld": world = null; return null;

                // ---- views: with no screen, each view opens and closes at once
                case "nm_uiview_showNoticeView":
                case "nm_uiview_showPromotionView":
                case "nm_uiview_showCustomerSupportView":
                case "nm_uiview_showCafeView":
                    ShowView(method, JavaBridge.Int(args, 1));
                    return null;
                case "nm_uiview_showCouponView":
                case "nm_uiview_showGameReviewView":
                case "nm_uiview_showFreeChargeView":
                case "nm_uiview_showTermsOfServiceView":
                    ShowView(method, JavaBridge.Int(args, 0));
                    return null;
                case "nm_uiview_showRewardView":
                    ShowView(method, JavaBridge.Int(args, 1));
                    return null;
                case "nm_uiview_showQuickMenuView":
                    ShowView(method, JavaBridge.Int(args, args == null ? 0 : args.Length - 1));
                    return null;
                case "nm_uiview_requestRewardViewData":
                    // No rewards are waiting for the local account.
                    Answer(method, JavaBridge.Int(args, 1), r => r.Result(Success, "Success").Int(0));
                    return null;
                case "nm_uiview_showExitView":
                    Console.WriteLine("[Java stand-in] exit view ({0})", JavaBridge.Str(args, 0));
                    return null;
                case "nm_uiview_showExitViewWithCloseGameListener":
                    Console.WriteLine("[Java stand-in] exit view ({0}): closing the game", JavaBridge.Str(args, 0));
                    Answer("nm_uiview_showExitView", JavaBridge.Int(args, 1), r => r);
                    return null;
                case "nm_uiview_hideQuickMenuView":
                case "nm_uiview_showFanPageView":
                    Console.WriteLine("[Java stand-in] {0}", method);
                    return null;

                // ---- push settings
                case "nm_push_sendPushNotification":
                    Console.WriteLine("[Java stand-in] push to {0}: {1}", JavaBridge.Str(args, 1), JavaBridge.Str(args, 0));
                    Answer(method, JavaBridge.Int(args, 2), r => r.Result(Success, "Success"));
                    return null;
                case "nm_push_sendPushNotificationWithNotificationID":
                    Console.WriteLine("[Java stand-in] push #{0} to {1}: {2}", JavaBridge.Int(args, 1), JavaBridge.Str(args, 2), JavaBridge.Str(args, 0));
                    Answer("nm_push_sendPushNotification", JavaBridge.Int(args, 3), r => r.Result(Success, "Success"));
                    return null;
                case "nm_push_setUsePushNotification":
                    usePush = JavaBridge.Bool(args, 0);
                    Answer(method, JavaBridge.Int(args, 1), r => r.Result(Success, "Success"));
                    return null;
                case "nm_push_setUsePushNotificationWithNotificationID":
                    usePushByNotification[JavaBridge.Int(args, 1)] = JavaBridge.Bool(args, 0);
                    Answer("nm_push_setUsePushNotification", JavaBridge.Int(args, 2), r => r.Result(Success, "Success"));
                    return null;
                case "nm_push_getUsePushNotification":
                    Answer(method, JavaBridge.Int(args, 0), r => r.Result(Success, "Success").Bool(usePush));
                    return null;
                case "nm_push_getUsePushNotificationList":
                    Answer(method, JavaBridge.Int(args, 0), r =>
                    {
                        r.Result(Success, "Success").Int(usePushByNotification.Count);
                        foreach (KeyValuePair<int, bool> entry in usePushByNotification)
                            r.Int(entry.Key).Bool(entry.Value);
                        return r;
                    });
                    return null;
                case "nm_push_setAllowPushNotification":
                    allowNotice = JavaBridge.Int(args, 0);
                    allowGame = JavaBridge.Int(args, 1);
                    allowNightNotice = JavaBridge.Int(args, 2);
                    Answer(method, JavaBridge.Int(args, 3), r => r.Result(Success, "Success"));
                    return null;
                case "nm_push_getAllowPushNotification":
                    Answer(method, JavaBridge.Int(args, 0), r => r.Result(Success, "Success").Int(allowNotice).Int(allowGame).Int(allowNightNotice));
                    return null;
                case "nm_push_setWorldsAllowPushNotification":
                {
                    string json = JavaBridge.Str(args, 0);
                    List<object> worlds = string.IsNullOrEmpty(json) ? null : Json.Deserialize(json) as List<object>;
                    if (!string.IsNullOrEmpty(json) && worlds == null)
                    {
                        Answer(method, JavaBridge.Int(args, 1), r => r.Result(Error, "Bad world list"));
                        return null;
                    }
                    worldsAllowJson = json;
                    worldsAllowCount = worlds == null ? 0 : worlds.Count;
                    Answer(method, JavaBridge.Int(args, 1), r => r.Result(Success, "Success"));
                    return null;
                }
                case "nm_push_getWorldsAllowPushNotification":
                    Answer(method, JavaBridge.Int(args, 0), r =>
                    {
                        r.Result(Success, "Success").Int(worldsAllowCount);
                        if (worldsAllowCount > 0)
                            r.Str(worldsAllowJson);
                        return r;
                    });
                    return null;
                case "nm_push_setLocalNotification":
                    return PushService.Schedule(JavaBridge.Int(args, 0), JavaBridge.Str(args, 1), JavaBridge.Int(args, 2), JavaBridge.Str(args, 3), JavaBridge.Str(args, 4));
                case "nm_push_cancelLocalNotification":
                    return PushService.Cancel(JavaBridge.Int(args, 0));

                // ---- logs and utilities
                case "nm_log_sendGameLog":
                    Console.WriteLine("[Java stand-in] game log {0}/{1} pc={2}: {3}", JavaBridge.Int(args, 0), JavaBridge.Int(args, 1), JavaBridge.Str(args, 2), JavaBridge.Str(args, 3));
                    return null;
                case "nm_util_getTimeZone":
                    return TimeZoneInfo.Local.Id;
                case "nm_util_getNMDeviceKey":
                    return NativeUtilsBridge.DeviceKey();
                case "nm_cipher_encrypt":
                case "nm_cipher_decrypt":
                case "nm_msdk_getPayToken":
                case "nm_msdk_getPfKey":
                case "nm_msdk_getPf":
                case "nm_obnenix_getExecuteURL":
                    // No cipher keys and no QQ/MSDK or Obnenix sign-in exist here: nothing to give.
                    Console.WriteLine("[Java stand-in] {0}: not available", method);
                    return null;
            }

            // Social channels (facebook, obnenix, naver, googlePlus, everyFenreto, qq, weChat): the local account has
            // none connected, so each request answers "not available" with its record's fields left empty.
            string[] channelCall;
            if (ChannelCalls.TryGetValue(method, out channelCall))
            {
                if (channelCall == null)
                {
                    Console.WriteLine("[Java stand-in] {0}: not available", method);
                    return null;
                }
                int handler = JavaBridge.Int(args, args == null ? 0 : args.Length - 1);
                Answer(channelCall[0], handler, r =>
                {
                    r.Result(NotSupported, "Channel not available in the local platform");
                    foreach (char field in channelCall[1])
                    {
                        if (field == 'S') r.Str(null);
                        else if (field == 'B') r.Bool(false);
                        else r.Int(0);
                    }
                    return r;
                });
                return null;
            }
            // An unknown method throws MissingMethodException in this stub, while a missing Java
            // method reached through Unity's AndroidJavaClass surfaces as AndroidJavaException.
            throw new MissingMethodException(ClassName, method);
        }

        // Social-channel call -> { callback, empty record fields after the result (S string, I int/count, B bool, L long) };
        // null: no answer is sent.
        static readonly Dictionary<string, string[]> ChannelCalls = new Dictionary<string, string[]>
        {
            { "nm_facebook_requestMyProfile", new[] { "nm_facebook_requestMyProfile", "SSS" } },
            { "nm_facebook_requestFriends", new[] { "nm_facebook_requestFriends", "I" } },
            { "nm_facebook_inviteFriends", new[] { "nm_facebook_inviteFriends", "I" } },
            { "nm_facebook_requestInviters", new[] { "nm_facebook_requestInviters", "I" } },
            { "nm_facebook_deleteInviters", new[] { "nm_facebook_deleteInviters", "" } },
            { "nm_facebook_postPhoto", new[] { "nm_facebook_postPhoto", "" } },
            { "nm_facebook_postStatusUpdate", new[] { "nm_facebook_postStatusUpdate", "" } },
            { "nm_facebook_postStatusUpdateWithName", new[] { "nm_facebook_postStatusUpdate", "" } },
            { "nm_facebook_addPermissions", null },
            { "nm_obnenix_requestMyProfile", new[] { "nm_obnenix_requestMyProfile", "SSSSSBB" } },
            { "nm_obnenix_requestFriends", new[] { "nm_obnenix_requestFriends", "II" } },
            { "nm_obnenix_sendMessage", new[] { "nm_obnenix_sendMessage", "" } },
            { "nm_obnenix_sendMessageWithBitmap", new[] { "nm_obnenix_sendMessage", "" } },
            { "nm_obnenix_postStory", new[] { "nm_obnenix_postStory", "" } },
            { "nm_obnenix_unregister", new[] { "nm_obnenix_unregister", "" } },
            { "nm_naver_requestMyProfile", new[] { "nm_naver_requestMyProfile", "SSSSSSI" } },
            { "nm_googlePlus_requestMyProfile", new[] { "nm_googlePlus_requestMyProfile", "SSSSI" } },
            { "nm_googlePlus_requestFriends", new[] { "nm_googlePlus_requestFriends", "II" } },
            { "nm_everyFenreto_requestMyProfile", new[] { "nm_everyFenreto_requestMyProfile", "SSSSSS" } },
            { "nm_everyFenreto_requestFriends", new[] { "nm_everyFenreto_requestFriends", "II" } },
            { "nm_qq_requestMyProfile", new[] { "nm_qq_requestMyProfile", "SSSSSSSSSIBLSS" } },
            { "nm_qq_requestFriends", new[] { "nm_qq_requestFriends", "II" } },
            { "nm_weChat_requestMyProfile", new[] { "nm_weChat_requestMyProfile", "SSSSSSSSSIBLSS" } },
            { "nm_weChat_requestFriends", new[] { "nm_weChat_requestFriends", "II" } },
        };

        static object Configuration(string name, object[] args)
        {
            if (name.StartsWith("get", StringComparison.Ordinal))
            {
                object value;
                return configuration.TryGetValue(name.Substring(3), out value) ? value : null;
            }
            if (name.StartsWith("set", StringComparison.Ordinal))
            {
                configuration[name.Substring(3)] = JavaBridge.Arg(args, 0);
                return null;
            }
            throw new MissingMethodException(ClassName, "nm_configuration_" + name);
        }

        static void SignInLocal()
        {
            if (signedIn)
                return;
            signedIn = true;
            gameToken = Guid.NewGuid().ToString("N");
            sessionCiphers[CipherRC4_40] = new[] { Convert.ToHexString(RandomNumberGenerator.GetBytes(5)), string.Empty };
            sessionCiphers[CipherAES_128_CBC] = new[] { Convert.ToHexString(RandomNumberGenerator.GetBytes(16)), Convert.ToHexString(RandomNumberGenerator.GetBytes(16)) };
            channels[OwnChannel] = TestPlayerID;
            Console.WriteLine("[Java stand-in] signed in local test account {0}", TestPlayerID);
        }

        /// <summary>For the local game servers: the signed-in session's key and initial vector of a cipher type.</summary>
        internal static bool SessionCipher(int cipherType, out string key, out string initialVector)
        {
            string[] cipher;
            bool found = signedIn && sessionCiphers.TryGetValue(cipherType, out cipher);
            key = found ? sessionCiphers[cipherType][0] : null;
            initialVector = found ? sessionCiphers[cipherType][1] : null;
            return found;
        }

        static string GetRegion()
        {
            object zone = configuration["Zone"];
            return zone == null || (zone as string) == string.Empty ? "local" : zone.ToString();
        }

        static string NewOTP(int length)
        {
            if (length <= 0)
                length = 8;
            StringBuilder otp = new StringBuilder(length);
            for (int i = 0; i < length; i++)
                otp.Append((char)('0' + RandomNumberGenerator.GetInt32(10)));
            return otp.ToString();
        }

        static bool ValidOTP(string otp)
        {
            if (issuedOTP == null || otp != issuedOTP)
                return false;
            long lifeMillis = Convert.ToInt64(configuration["OTPLifeCycle"], CultureInfo.InvariantCulture) * 1000L;
            return JavaBridge.NowMillis() - issuedOTPAt <= lifeMillis;
        }

        static void ShowView(string method, int handler)
        {
            Console.WriteLine("[Java stand-in] {0}", method);
            Answer(method, handler, r => r.Int(ViewOpened));
            Answer(method, handler, r => r.Int(ViewClosed));
        }

        static void Answer(string method, int handler, Func<Reply, Reply> fill)
        {
            Reply reply = new Reply().Int(handler);
            JavaBridge.UnitySendMessage(callbackObject, method + "_callback", fill(reply).ToString());
        }
    }
}
