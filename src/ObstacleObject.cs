using UnityEngine;

/// <summary>
/// Something in a lane the player must avoid: running into it reports the crash to GameManager,
/// which decides whether a shield, a boost or a revive saves the run.
/// </summary>
public class ObstacleObject : CollidableObject
{
	protected int playerLayer;

	public override void Awake()
	{
		base.Awake();
		playerLayer = LayerMask.NameToLayer("Player");
	}

	public override void init()
	{
		base.init();
		objectType = ObjectType.Obstacle;
		playerLayer = LayerMask.NameToLayer("Player");
	}

	void OnTriggerEnter(Collider other)
	{
		// Portals are gates the player runs through; they act on crossing, not on contact.
		if (this is PortalObject)
		{
			return;
		}
		if (other.gameObject.layer == playerLayer && GameManager.instance.gameActive && GameManager.instance.shouldPlayerRun)
		{
			GameManager.instance.obstacleCollision(this, other.transform.position);
		}
	}
}
