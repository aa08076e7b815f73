// Stand-in for NGUI's NGUITools: helpers for finding components up the hierarchy and checking activity.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The first T on the object or one of its parents, or null.</summary>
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

	/// <summary>True when the behaviour is enabled and its object is active in the hierarchy.</summary>
	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}
}
