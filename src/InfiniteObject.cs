using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every track object the generator places: platforms, scenery, obstacles, coins,
/// power-ups and collectibles. A pooled object is taken by InfiniteObjectManager.objectFromPool,
/// placed by orient, shown by activate, and goes back to its pool with deactivate.
/// </summary>
public class InfiniteObject : MonoBehaviour
{
	public ObjectType objectType;

	[HideInInspector]
	public Transform thisTransform;

	/// <summary>
	/// The index of the prototype this object was copied from, in its kind's prototype list.
	/// </summary>
	[HideInInspector]
	public int localIndex = -1;

	/// <summary>
	/// The pool list it belongs to (set by InfiniteObjectManager).
	/// </summary>
	[HideInInspector]
	public ObjectType poolType;

	/// <summary>
	/// The platform this object stands on; null for platforms and free objects.
	/// </summary>
	[HideInInspector]
	public PlatformObject platformParent;

	/// <summary>
	/// The lane it was placed in (0 left, 1 centre, 2 right), -1 when not in a lane.
	/// </summary>
	[HideInInspector]
	public int lane = -1;

	/// <summary>
	/// True while the object is out of its pool.
	/// </summary>
	[HideInInspector]
	public bool inUse;

	public virtual void Awake()
	{
		thisTransform = transform;
	}

	/// <summary>
	/// Called once on each prototype and each pooled copy; subclasses set objectType here.
	/// </summary>
	public virtual void init()
	{
		thisTransform = transform;
	}

	/// <summary>
	/// Places the object on a platform, at a position relative to that platform.
	/// </summary>
	public virtual void orient(PlatformObject parent, Vector3 position, Quaternion rotation)
	{
		platformParent = parent;
		Transform t = transform;
		if (parent != null)
		{
			t.parent = parent.transform;
			t.localPosition = position;
		}
		else
		{
			t.parent = null;
			t.position = position;
		}
		t.rotation = rotation;
	}

	/// <summary>
	/// Places a free-standing object (a platform, a projectile) at a world position.
	/// </summary>
	public virtual void orient(Vector3 position, Quaternion rotation)
	{
		platformParent = null;
		Transform t = transform;
		t.parent = null;
		t.position = position;
		t.rotation = rotation;
	}

	public virtual void activate()
	{
		inUse = true;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Sends the object, and the pooled objects it carries, back to the pool.
	/// </summary>
	public virtual void deactivate()
	{
		// Children are sent back first (a platform's obstacles and coins, a coin arc's coins).
		List<InfiniteObject> carried = new List<InfiniteObject>();
		foreach (Transform child in transform)
		{
			InfiniteObject childObject = child.GetComponent<InfiniteObject>();
			if (childObject != null && childObject.inUse)
			{
				carried.Add(childObject);
			}
		}
		for (int i = 0; i < carried.Count; i++)
		{
			carried[i].deactivate();
		}

		inUse = false;
		platformParent = null;
		lane = -1;
		if (InfiniteObjectManager.instance != null)
		{
			InfiniteObjectManager.instance.returnToPool(this);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A destroyed object leaves the pool's lists with it.
	/// </summary>
	protected virtual void OnDestroy()
	{
		if (InfiniteObjectManager.instance != null)
		{
			InfiniteObjectManager.instance.forget(this);
		}
	}
}
