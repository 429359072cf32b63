/// <summary>Logger safe for AOT builds; it writes through Unity's Debug.</summary>
public static class AOTLogMan
{
	public static void Log(object _message)
	{
		UnityEngine.Debug.Log(_message);
	}

	public static void LogWarning(object _message)
	{
		UnityEngine.Debug.LogWarning(_message);
	}

	public static void LogError(object _message)
	{
		UnityEngine.Debug.LogError(_message);
	}
}
