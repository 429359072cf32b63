using UnityEngine;

/// <summary>
/// Each helper returns null while BribeZa has no controller, so callers must handle null.
/// </summary>
public class NMUtil
{
	public static string GetTimeZone()
	{
		if (BribeZa.Instance.Controller == null) {
			return null;
		}
		return BribeZaController.nm_util_getTimeZone();
	}
	
	public static string GetNMDeviceKey()
	{
		if (BribeZa.Instance.Controller == null) {
			return null;
		}
		return BribeZaController.nm_util_getNMDeviceKey();
	}
	
	public static string GetPlatformADID()
	{
		if (BribeZa.Instance.Controller == null) {
			return null;
		}
		Debug.Log("not support");
		return null;
	}
}
