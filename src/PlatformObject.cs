using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stretch of track the collidables stand on. length is its extent along z from its position;
/// a transition platform joins the sections listed pairwise in fromSection and toSection.
/// </summary>
public class PlatformObject : InfiniteObject
{
	public float length = 30f;
	public bool sectionTransition;
	public List<int> fromSection = new List<int>();
	public List<int> toSection = new List<int>();

	public override void init()
	{
		base.init();
		objectType = ObjectType.Platform;
	}
}
