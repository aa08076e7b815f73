using UnityEngine;

/// <summary>
/// The boss of a boss fight. Once the enemy stands in its place ahead, it throws a projectile
/// down a random lane every attackInterval: red ones hurt the player, green ones can be knocked
/// back, and each one knocked back into the boss costs it damagePerHit of its health. Beaten (the
/// HUD's fill bar full), it stops attacking and the exit portal comes.
/// </summary>
public class ShambalaController : MonoBehaviour
{
	public EnemyController enemy;
	public float attackInterval = 2.5f;
	public int damagePerHit = 1;
	public float projectileHeight = 1f;
	/// <summary>
	/// Projectiles start this far in front of the boss: a projectile at or beyond
	/// ShambalaProjectile's 25-unit bound counts as one knocked back into the boss.
	/// </summary>
	public float projectileSpawnOffset = 4f;

	/// <summary>
	/// Chances of the three projectile kinds: small red, large red, green.
	/// </summary>
	public float[] attackWeights = { 0.35f, 0.25f, 0.4f };
	public Animator animator;

	[HideInInspector]
	public bool defeated;

	private float attackTimer;

	void Awake()
	{
		if (enemy == null)
		{
			enemy = GetComponent<EnemyController>();
		}
	}

	void Update()
	{
		GameManager gm = GameManager.instance;
		if (gm == null || !gm.gameActive || gm._gamePaused || !gm.shouldPlayerRun || !gm.isBossFightActive || defeated)
		{
			return;
		}
		EnemyController body = enemy != null ? enemy : gm.enemy;
		if (body == null || !body.inBossPosition())
		{
			return;
		}
		attackTimer -= Time.deltaTime;
		if (attackTimer <= 0f)
		{
			attackTimer = attackInterval;
			attack();
		}
	}

	public void attack()
	{
		ShambalaAttackTypes attackType = pickAttack();
		int lane = Random.Range(0, 3);
		Vector3 position = new Vector3(InfiniteObjectGenerator.instance.laneX(lane), projectileHeight, transform.position.z - projectileSpawnOffset);
		ShambalaProjectile projectile = InfiniteObjectGenerator.instance.spawnProjectile(attackType, position);
		if (projectile == null)
		{
			return;
		}
		EnemyController body = enemy != null ? enemy : GameManager.instance.enemy;
		if (body != null && body.vfx != null)
		{
			body.vfx.PlayProjectileSpawnEffect((int)attackType - 1);
		}
		if (animator != null)
		{
			animator.SetTrigger("Attack");
		}
		if (DataManager.instance.getSFXState())
		{
			AudioManager.instance.playSoundEffect(SoundEffects.ShambalaAttackSfx);
		}
	}

	private ShambalaAttackTypes pickAttack()
	{
		float total = 0f;
		for (int i = 0; i < attackWeights.Length; i++)
		{
			total += attackWeights[i];
		}
		float roll = Random.value * total;
		for (int i = 0; i < attackWeights.Length; i++)
		{
			roll -= attackWeights[i];
			if (roll < 0f)
			{
				return (ShambalaAttackTypes)(i + 1);
			}
		}
		return ShambalaAttackTypes.Green;
	}

	/// <summary>
	/// A knocked-back projectile reached the boss.
	/// </summary>
	public void TakeDamage()
	{
		if (defeated)
		{
			return;
		}
		if (DataManager.instance.getSFXState())
		{
			AudioManager.instance.playSoundEffect(SoundEffects.ShambalaHitSfx);
		}
		EnemyController body = enemy != null ? enemy : GameManager.instance.enemy;
		body.TakeDamage(damagePerHit);
	}

	public void defeat()
	{
		defeated = true;
		if (animator != null)
		{
			animator.SetTrigger("Defeat");
		}
		if (DataManager.instance.getSFXState())
		{
			AudioManager.instance.playSoundEffect(SoundEffects.FinalAttackSFX);
		}
	}

	/// <summary>
	/// Ready for the next fight.
	/// </summary>
	public void resetFight()
	{
		defeated = false;
		attackTimer = attackInterval;
	}
}
