using UnityEngine;

/// <summary>Transform lookups.</summary>
public static class TransformUtil
{
	/// <summary>The first transform named _strName under _gObj (itself included), depth first; null if none.</summary>
	public static Transform FindTransform(GameObject _gObj, string _strName)
	{
		if (_gObj == null)
			return null;
		return FindTransform(_gObj.transform, _strName);
	}

	private static Transform FindTransform(Transform _tm, string _strName)
	{
		if (_tm.name == _strName)
			return _tm;
		for (int i = 0; i < _tm.childCount; ++i)
		{
			Transform tmFound = FindTransform(_tm.GetChild(i), _strName);
			if (tmFound != null)
				return tmFound;
		}
		return null;
	}
}
