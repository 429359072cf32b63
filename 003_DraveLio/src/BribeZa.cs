/*
 * Holds one shared BribeZaController Unity component behind a lazily created singleton, and offers
 * static readers that pull fields off the front of a semicolon-separated string. Each reader takes
 * the source by ref and strips what it consumed, so calls must follow the field order of the
 * string. GetResultValue chains these readers to build an NMResult.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// Unity NativePlugin의 Controller를 활용하는 모듈 입니다.<br/>
/// 플랫폼 API에서 지원하는 메서드를 제공하여 게임별 커스터마이징을 돕습니다.
/// </summary>
public class BribeZa
{
    /// <summary>
    /// 다운로드 한 SDK의 버전을 가리킵니다.
    /// </summary>
    /// <value>The version.</value>
    public static string Version
    {
        get
        {
            return "2.0.14";
        }
    }

    public static BribeZa _instance = null;
    public static BribeZa Instance
    {
        get
        {
            if(_instance == null)
                _instance = new BribeZa();
            return _instance;
        }
    }

    public BribeZaController _controller = null;

	/// <summary>
	/// Manage the Unity Native Object To Singleton Pattern[Memory Heap] about Active
	/// </summary>
    public BribeZaController Controller
	{
		get{
			if(_controller == null)
            {
                // Reuses a controller already in the scene before creating one. A new one is named
                // "BribeZaController" and kept across scene loads.
                _controller = (BribeZaController)Object.FindObjectOfType(typeof(BribeZaController));
                if (_controller == null)
                {
                    _controller = new GameObject("BribeZaController").AddComponent<BribeZaController>();
                    Object.DontDestroyOnLoad(_controller);
                }
            }

            return _controller;
		}
		set{
			// If a controller is already held and a different one is assigned, the incoming one's
			// GameObject is destroyed and the held one stays; assigning null clears the reference.
			if(_controller == value)
				return;

			if(_controller != null)
            {
                if (value != null)
                {
					Object.Destroy (value.gameObject);
                    return;
                }
            }
            _controller = value;
		}
	}

    public static bool GetIntValue(ref string source, ref int resInt)
    {
        // Reads up to the first ';', parses it, and removes the token and the separator; "12;rest"
        // yields 12 and leaves "rest". With no ';', it returns false and changes neither argument.
        int index = source.IndexOf(";");
        if(index == -1)
            return false;

        resInt = int.Parse(source.Substring(0, index));
        source = source.Remove(0, index + 1);
        return true;
    }

    public static bool GetLongValue(ref string source, ref long resLong)
    {
        int index = source.IndexOf(";");
        if(index == -1)
            return false;

        resLong = long.Parse(source.Substring(0, index));
        source = source.Remove(0, index + 1);
        return true;
    }

    public static bool GetFloatValue(ref string source, ref float resFloat)
    {
        int index = source.IndexOf(";");
        if(index == -1)
            return false;

        // Parses with the invariant culture's number format.
        resFloat = float.Parse(source.Substring(0, index), CultureInfo.InvariantCulture);
        source = source.Remove(0, index + 1);
        return true;
    }

    public static bool GetDoubleValue(ref string source, ref double resDouble)
    {
        int index = source.IndexOf(";");
        if(index == -1)
            return false;

        resDouble = double.Parse(source.Substring(0, index), CultureInfo.InvariantCulture);
        source = source.Remove(0, index + 1);
        return true;
    }

    public static bool GetBoolValue(ref string source, ref bool resBool)
    {
        int index = source.IndexOf(";");
        if(index == -1)
            return false;

        // Only the exact token "T" gives true; "F", an empty token or anything else gives false.
        resBool = (source.Substring(0, index) == "T" ? true : false);
        source = source.Remove(0, index + 1);
        return true;
    }

    public static bool GetStringValue(ref string source, ref string resString)
    {
        int index = source.IndexOf(";");
        if (index == -1)
            return false;

        // Strings are length-prefixed, so the text may itself contain ';'. For "5;hello;x", the
        // length 5 is read, "hello" is taken, and 6 characters are removed (the text plus its
        // trailing separator), leaving "x".
        int strlen = int.Parse(source.Substring(0, index));
        source = source.Remove(0, index + 1);

        resString = source.Substring(0, strlen);
        source = source.Remove(0, strlen + 1);

        // A zero-length string such as "0;;" comes back as null rather than empty.
        if (resString.Length == 0)
            resString = null;

        return true;
    }

    public static NMResult GetResultValue(ref string source)
    {
        string resultMessage = string.Empty;
        int resultCode = 0;
        string resultTimestamp = string.Empty;

        // Fields are read in the order message, code, timestamp. The success flags are not
        // checked, so a missing field keeps its initial value.
        bool getStringResult = GetStringValue(ref source, ref resultMessage);
        bool getIntResult = GetIntValue(ref source, ref resultCode);
        bool getString2Result = GetStringValue(ref source, ref resultTimestamp);

        return new NMResult(resultMessage, resultCode, resultTimestamp);
    }
}
