using UnityEngine;

/// <summary>Transform lookups.</summary>
public static class TransformUtil
{
	/// <summary>The first transform named _strName under _gObj (itself included), depth first; null if none.</summary>
	public static Transform FindTransform(GameObject _gObj, string _strName)
	{
		GameObject gObjFound = Common.Util.getFindChild(_gObj, _strName, true);
		return gObjFound != null ? gObjFound.transform : null;
	}
}
