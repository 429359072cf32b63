// Stand-in for the Android (Java) side of the platform: shared plumbing of the Java-side stand-ins (argument reading, UnitySendMessage, the callback record format).
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace JavaSide
{
    /// <summary>
    /// What the Java plugins share: reading the boxed arguments of a CallStatic, and answering the C# side the
    /// way UnityPlayer.UnitySendMessage does (GameObject.Find(name).SendMessage(method, text)).
    /// </summary>
    internal static class JavaBridge
    {
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject receiver = string.IsNullOrEmpty(gameObjectName) ? null : GameObject.Find(gameObjectName);
            if (receiver == null)
            {
                // Like Unity, a message to a missing object is dropped with a log line.
                Console.WriteLine("[Java stand-in] UnitySendMessage: no GameObject '{0}' for {1}", gameObjectName, methodName);
                return;
            }
            receiver.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
        }

        public static object Arg(object[] args, int index)
        {
            return args != null && index < args.Length ? args[index] : null;
        }

        public static string Str(object[] args, int index)
        {
            object value = Arg(args, index);
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static int Int(object[] args, int index)
        {
            object value = Arg(args, index);
            return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static bool Bool(object[] args, int index)
        {
            object value = Arg(args, index);
            return value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        public static long NowMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }

    /// <summary>
    /// The record the SDK's Java side sends back: fields each end in ';', strings are "length;text;",
    /// booleans "T"/"F", and a result is message, code, timestamp.
    /// </summary>
    internal sealed class Reply
    {
        readonly StringBuilder text = new StringBuilder();

        public Reply Int(long value)
        {
            text.Append(value.ToString(CultureInfo.InvariantCulture)).Append(';');
            return this;
        }

        public Reply Bool(bool value)
        {
            text.Append(value ? "T" : "F").Append(';');
            return this;
        }

        public Reply Str(string value)
        {
            value = value ?? string.Empty;
            text.Append(value.Length.ToString(CultureInfo.InvariantCulture)).Append(';').Append(value).Append(';');
            return this;
        }

        public Reply Result(int code, string message)
        {
            return Str(message).Int(code).Str(JavaBridge.NowMillis().ToString(CultureInfo.InvariantCulture));
        }

        public override string ToString()
        {
            return text.ToString();
        }
    }
}
