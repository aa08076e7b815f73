using UnityEngine;

/// <summary>
/// The rival who chases the player: it runs chaseDistance behind, following the player's lane.
/// When a boss fight starts (BattleModeOn) it takes its special form and runs out ahead to
/// bossDistance, where the boss (ShambalaController on the same object) attacks; its health is
/// the boss's, and the HUD's fill bar shows the damage done.
/// </summary>
public class EnemyController : MonoBehaviour
{
	public EnemyAIType enemyType = EnemyAIType.Johny;
	public int health = 5;
	[HideInInspector]
	public int currentHealth;

	public float chaseDistance = 6f;
	public float bossDistance = 26f;
	public float runSpeed = 20f;
	public float strafeSpeed = 8f;
	public float jumpVelocity = 11f;
	public float gravity = 30f;

	public GameObject normalAvatar;
	public GameObject specialAvatar;
	public Animator animator;
	public EnemyVFXManager vfx;

	[HideInInspector]
	public bool battleMode;
	[HideInInspector]
	public int lane = 1;

	private bool jumping;
	private float verticalVelocity;
	private bool pauseSubscribed;

	void Awake()
	{
		currentHealth = health;
	}

	void OnEnable()
	{
		if (GameManager.instance != null && !pauseSubscribed)
		{
			GameManager.instance.onPauseGame += onPauseGame;
			pauseSubscribed = true;
		}
	}

	void OnDisable()
	{
		if (GameManager.instance != null && pauseSubscribed)
		{
			GameManager.instance.onPauseGame -= onPauseGame;
			pauseSubscribed = false;
		}
	}

	void Start()
	{
		OnEnable();
	}

	public void onPauseGame(bool paused)
	{
		if (animator != null)
		{
			animator.speed = paused ? 0f : 1f;
		}
	}

	void Update()
	{
		GameManager gm = GameManager.instance;
		if (gm == null || !gm.gameActive || gm._gamePaused || !gm.shouldPlayerRun || PlayerController.instance == null)
		{
			return;
		}

		Vector3 position = transform.position;
		float targetZ = PlayerController.instance.transform.position.z + (battleMode ? bossDistance : -chaseDistance);
		position.z = Mathf.MoveTowards(position.z, targetZ, runSpeed * Time.deltaTime);

		if (!battleMode)
		{
			lane = PlayerController.instance.currentLane;
		}
		position.x = Mathf.MoveTowards(position.x, InfiniteObjectGenerator.instance.laneX(lane), strafeSpeed * Time.deltaTime);

		if (jumping)
		{
			position.y += verticalVelocity * Time.deltaTime;
			verticalVelocity -= gravity * Time.deltaTime;
			if (position.y <= 0f)
			{
				position.y = 0f;
				jumping = false;
			}
		}
		transform.position = position;
	}

	/// <summary>
	/// Whether it has reached its boss-fight place ahead of the player.
	/// </summary>
	public bool inBossPosition()
	{
		return battleMode && PlayerController.instance != null && Mathf.Abs(transform.position.z - (PlayerController.instance.transform.position.z + bossDistance)) < 0.5f;
	}

	public void BattleModeOn()
	{
		battleMode = true;
		currentHealth = health;
		if (vfx != null)
		{
			vfx.PlayLeviationEffect(true);
		}
		if (animator != null)
		{
			animator.SetBool("Battle", true);
		}
	}

	/// <summary>
	/// The special form fights; going back to the normal form ends the fight and it drops back
	/// behind the player.
	/// </summary>
	public void SetAIAVatar(AIAvatar newAvatar)
	{
		if (normalAvatar != null)
		{
			normalAvatar.SetActive(newAvatar == AIAvatar.Normal);
		}
		if (specialAvatar != null)
		{
			specialAvatar.SetActive(newAvatar == AIAvatar.Special);
		}
		if (newAvatar == AIAvatar.Normal)
		{
			battleMode = false;
			if (vfx != null)
			{
				vfx.PlayLeviationEffect(false);
			}
			if (animator != null)
			{
				animator.SetBool("Battle", false);
			}
		}
	}

	public void GoToCenterLane()
	{
		lane = 1;
	}

	public void ForcedJump()
	{
		if (jumping)
		{
			return;
		}
		jumping = true;
		verticalVelocity = jumpVelocity;
		if (animator != null)
		{
			animator.SetTrigger("Jump");
		}
	}

	public void TakeDamage(int damage)
	{
		currentHealth = Mathf.Max(0, currentHealth - damage);
		if (vfx != null)
		{
			vfx.PlayHitEffect(true);
		}
		if (TopLeftPanel.instance != null)
		{
			// The HUD's fill bar plays the final blow when it is full.
			TopLeftPanel.instance.UpdatePanjaFill();
		}
		else if (currentHealth == 0)
		{
			GameManager.instance.PlayPanjaFightSequence();
		}
	}

	/// <summary>
	/// Back behind the start line, normal form, full health (a new run).
	/// </summary>
	public void resetForRun()
	{
		SetAIAVatar(AIAvatar.Normal);
		currentHealth = health;
		lane = 1;
		jumping = false;
		verticalVelocity = 0f;
		float playerZ = PlayerController.instance != null ? PlayerController.instance.transform.position.z : 0f;
		transform.position = new Vector3(0f, 0f, playerZ - chaseDistance);
		if (vfx != null)
		{
			vfx.ResetParticles();
		}
	}
}
