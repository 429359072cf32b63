// Stand-in for the NGUI toolkit: NGUITools, helpers for adding children, activity checks and parent look-ups.
using UnityEngine;

public static class NGUITools
{
	/// <summary>A copy of the prefab under the parent, on its layer, at the parent's origin with no rotation and unit scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		Attach(parent, go);
		return go;
	}

	static void Attach(GameObject parent, GameObject go)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>True when the object is active in the scene.</summary>
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	/// <summary>The first T on the object or one of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}
