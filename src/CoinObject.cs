using UnityEngine;

/// <summary>
/// A coin on the track. Touching it (or being pulled in by the magnet) credits the run's coins
/// through GameManager; then it goes back to its pool.
/// </summary>
public class CoinObject : CollidableObject
{
	public int coinValue = 1;
	public float magnetSpeed = 30f;

	private int playerLayer;

	public override void init()
	{
		base.init();
		objectType = ObjectType.Coin;
	}

	public override void Awake()
	{
		base.Awake();
		playerLayer = LayerMask.NameToLayer("Player");
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == playerLayer)
		{
			collect();
		}
	}

	/// <summary>
	/// While the magnet runs, coins within its reach ahead of the player fly to the player and are
	/// credited when they arrive.
	/// </summary>
	void Update()
	{
		if (!inUse || GameManager.instance == null || !GameManager.instance.gameActive || GameManager.instance._gamePaused)
		{
			return;
		}
		if (PowerUpManager.instance == null || !PowerUpManager.instance.isPowerUpActive(PowerUpTypes.CoinMagnet))
		{
			return;
		}
		Vector3 playerPosition = PlayerController.instance.transform.position;
		Vector3 offset = playerPosition - transform.position;
		if (offset.sqrMagnitude > PowerUpManager.instance.magnetRange * PowerUpManager.instance.magnetRange)
		{
			return;
		}
		float step = magnetSpeed * Time.deltaTime;
		if (offset.magnitude <= step + 0.5f)
		{
			collect();
		}
		else
		{
			transform.position = transform.position + offset.normalized * step;
		}
	}

	public void collect()
	{
		if (!inUse)
		{
			return;
		}
		GameManager.instance.coinCollected(coinValue);
		deactivate();
	}
}
