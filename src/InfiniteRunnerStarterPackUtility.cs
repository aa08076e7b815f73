/*
 * Static scene helpers: one sets a transform and all its descendants active or inactive, children
 * before the parent; the other evaluates a point on a quadratic Bezier curve.
 */
using UnityEngine;

public class InfiniteRunnerStarterPackUtility : MonoBehaviour {
	public static void ActiveRecursively(Transform obj, bool active){
		if(obj==null) return;
		if(obj.gameObject==null) return;

		foreach(Transform childObj in obj){
			ActiveRecursively(childObj,active);
		}

		obj.gameObject.SetActive(active);
	}

	public static Vector3 CalculateBezierPoint(Vector3 p0 , Vector3 p1, Vector3 p2, float t){
		float oneMinusT = (1-t);
		// The weights are (1-t)², 2t(1-t) and t²; at t = 0.5 they come to 0.25, 0.5 and 0.25.
		return oneMinusT*oneMinusT*p0 + 2*t*(1-t)*p1 + t*t*p2;
	}
}

/// <summary>Lets callers write transform.ActiveRecursively(active) for the utility above.</summary>
public static class InfiniteRunnerStarterPackExtensions {
	public static void ActiveRecursively(this Transform obj, bool active){
		InfiniteRunnerStarterPackUtility.ActiveRecursively(obj, active);
	}
}
