using System;
using UnityEngine;

/// <summary>
/// The runner. It stays at z = 0 while the track moves past (InfiniteObjectGenerator), runs in one
/// of three lanes, and reads swipes from the touch screen: left and right change lane, up jumps,
/// down slides. Its forward speed grows with the distance (forwardSpeeds, per second);
/// forwardSpeed is this frame's share of it. Boosts change the speed and lift it off the ground:
/// speed boost, head starts and the jetpack or matki flight.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public static PlayerController instance;

	public DistanceValueList forwardSpeeds = new DistanceValueList(0f, 17f, 2000f, 20f, 6000f, 23f);
	[HideInInspector]
	public float forwardSpeed;

	public float flyingSpeed = 25f;
	public float headStartSpeed = 60f;
	public float speedBoostMultiplier = 1.5f;
	public float strafeSpeed = 14f;
	public float jumpVelocity = 11f;
	public float gravity = 30f;
	public float slideDuration = 0.8f;
	public float flyHeight = 6f;
	public float flyRiseSpeed = 10f;
	public float minSwipeDistance = 50f;
	public float maxSwipeTime = 0.5f;
	public float transitionBlinkTime = 1f;

	public PlayerAnimation playerAnimation;
	public GameObject playerModel;
	public GameObject flyFollower;
	public GameObject jetpackObject;
	public GameObject shieldObject;
	public GameObject magnetObject;
	public GameObject hoverBoardObject;
	public GameObject transitionEffect;
	public ParticleSystem[] adItemParticles = new ParticleSystem[0];
	public ParticleSystem[] particles = new ParticleSystem[0];

	/// <summary>
	/// Raised on each lane change while flying: true for right.
	/// </summary>
	public event Action<bool> FlyStrafe;

	[HideInInspector]
	public int currentLane = 1;
	[HideInInspector]
	public bool isJumping;
	[HideInInspector]
	public bool isSliding;
	[HideInInspector]
	public bool isFlying;
	[HideInInspector]
	public bool isBlinking;

	private float verticalVelocity;
	private float slideTimer;
	private float blinkTimer;
	private bool touchTracking;
	private Vector2 touchStartPosition;
	private float touchStartTime;

	void Awake()
	{
		instance = this;
		forwardSpeeds.init();
		forwardSpeed = forwardSpeeds.getValue(0f) / 30f;
		if (playerAnimation == null)
		{
			playerAnimation = GetComponent<PlayerAnimation>();
			if (playerAnimation == null)
			{
				playerAnimation = gameObject.AddComponent<PlayerAnimation>();
			}
		}
	}

	void Update()
	{
		GameManager gm = GameManager.instance;
		if (gm == null || !gm.gameActive || gm._gamePaused || !gm.shouldPlayerRun)
		{
			touchTracking = false;
			return;
		}

		forwardSpeed = currentSpeedPerSecond() * Time.deltaTime;

		readSwipes();
		moveSideways();
		moveVertically();

		if (isSliding)
		{
			slideTimer -= Time.deltaTime;
			if (slideTimer <= 0f)
			{
				stopSlide();
			}
		}

		if (isBlinking && blinkTimer > 0f)
		{
			blinkTimer -= Time.deltaTime;
			if (blinkTimer <= 0f)
			{
				DeActivatePlayerBlink(1);
			}
		}
	}

	/// <summary>
	/// The speed this moment, per second: head starts run fastest, flying has its own speed, and
	/// the speed boost multiplies the running speed.
	/// </summary>
	public float currentSpeedPerSecond()
	{
		PowerUpManager powerUps = PowerUpManager.instance;
		if (powerUps != null && powerUps.activeSpecialPowerUp != SpecialPowerUpTypes.None)
		{
			return headStartSpeed;
		}
		if (isFlying)
		{
			return flyingSpeed;
		}
		float speed = forwardSpeeds.getValue(GetTotalMovedDistance());
		if (powerUps != null && powerUps.isPowerUpActive(PowerUpTypes.SpeedIncrease))
		{
			speed *= speedBoostMultiplier;
		}
		return speed;
	}

	public float GetTotalMovedDistance()
	{
		return InfiniteObjectGenerator.instance != null ? InfiniteObjectGenerator.instance.CurrentMovingDistance : 0f;
	}

	private void readSwipes()
	{
		if (Input.touchCount <= 0)
		{
			return;
		}
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				touchTracking = true;
				touchStartPosition = touch.position;
				touchStartTime = Time.time;
			}
			else if (touch.phase == TouchPhase.Canceled)
			{
				touchTracking = false;
			}
			else if (touch.phase == TouchPhase.Ended && touchTracking)
			{
				touchTracking = false;
				Vector2 direction = touch.position - touchStartPosition;
				if (Time.time - touchStartTime > maxSwipeTime || direction.magnitude < minSwipeDistance)
				{
					continue;
				}
				if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
				{
					changeLane(direction.x > 0f ? 1 : -1);
				}
				else if (direction.y > 0f)
				{
					jump();
				}
				else
				{
					slide();
				}
			}
		}
	}

	public void changeLane(int direction)
	{
		int lane = Mathf.Clamp(currentLane + direction, 0, 2);
		if (lane == currentLane)
		{
			return;
		}
		currentLane = lane;
		if (playerAnimation != null)
		{
			playerAnimation.Strafe(direction > 0);
		}
		if (isFlying && FlyStrafe != null)
		{
			FlyStrafe(direction > 0);
		}
	}

	public void jump()
	{
		if (isJumping || isFlying)
		{
			return;
		}
		stopSlide();
		isJumping = true;
		verticalVelocity = jumpVelocity;
		if (playerAnimation != null)
		{
			playerAnimation.Jump();
		}
	}

	public void slide()
	{
		if (isFlying)
		{
			return;
		}
		if (isJumping)
		{
			// A slide in the air brings the player down fast.
			verticalVelocity = -jumpVelocity * 1.5f;
		}
		isSliding = true;
		slideTimer = slideDuration;
		if (playerAnimation != null)
		{
			playerAnimation.Slide(true);
		}
	}

	private void stopSlide()
	{
		if (!isSliding)
		{
			return;
		}
		isSliding = false;
		if (playerAnimation != null)
		{
			playerAnimation.Slide(false);
		}
	}

	/// <summary>
	/// A trampoline or ramp throws the player up with its own velocity. Unless continueSlide, a
	/// slide in progress ends.
	/// </summary>
	public void AutoJump(bool continueSlide, float velocity, AutoJumperType jumperType)
	{
		if (isFlying)
		{
			return;
		}
		if (!continueSlide)
		{
			stopSlide();
		}
		isJumping = true;
		verticalVelocity = velocity > 0f ? velocity : jumpVelocity;
		if (playerAnimation != null)
		{
			playerAnimation.Jump();
		}
	}

	private void moveSideways()
	{
		Vector3 position = transform.position;
		float targetX = InfiniteObjectGenerator.instance.laneX(currentLane);
		position.x = Mathf.MoveTowards(position.x, targetX, strafeSpeed * Time.deltaTime);
		transform.position = position;
	}

	private void moveVertically()
	{
		Vector3 position = transform.position;
		if (isFlying || (PowerUpManager.instance != null && PowerUpManager.instance.activeSpecialPowerUp != SpecialPowerUpTypes.None))
		{
			position.y = Mathf.MoveTowards(position.y, flyHeight, flyRiseSpeed * Time.deltaTime);
			isJumping = false;
			verticalVelocity = 0f;
		}
		else if (isJumping)
		{
			position.y += verticalVelocity * Time.deltaTime;
			verticalVelocity -= gravity * Time.deltaTime;
			if (position.y <= 0f)
			{
				position.y = 0f;
				isJumping = false;
				verticalVelocity = 0f;
				if (playerAnimation != null)
				{
					playerAnimation.Run();
				}
			}
		}
		else if (position.y > 0f)
		{
			// Coming down after a flight.
			position.y = Mathf.MoveTowards(position.y, 0f, flyRiseSpeed * Time.deltaTime);
		}
		transform.position = position;
	}

	/// <summary>
	/// Whether an obstacle touched now is passed without harm: flying, head starts, the speed
	/// boost and the blink after a revive or reward.
	/// </summary>
	public bool isProtected()
	{
		PowerUpManager powerUps = PowerUpManager.instance;
		if (isFlying || isBlinking)
		{
			return true;
		}
		if (powerUps != null && (powerUps.activeSpecialPowerUp != SpecialPowerUpTypes.None || powerUps.isPowerUpActive(PowerUpTypes.SpeedIncrease)))
		{
			return true;
		}
		return false;
	}

	public void setFlying(bool flying)
	{
		isFlying = flying;
		if (jetpackObject != null)
		{
			jetpackObject.SetActive(flying);
		}
		if (playerAnimation != null)
		{
			playerAnimation.Fly(flying);
		}
		if (flying)
		{
			stopSlide();
		}
	}

	public void ResetFly()
	{
		setFlying(false);
		EnableDisablePlayer(true);
		Vector3 position = transform.position;
		position.y = 0f;
		transform.position = position;
	}

	/// <summary>
	/// Shows the player's own model, or (false) hides it behind the flying follower.
	/// </summary>
	public void EnableDisablePlayer(bool enable)
	{
		if (playerModel != null)
		{
			playerModel.SetActive(enable);
		}
		if (flyFollower != null)
		{
			flyFollower.SetActive(!enable);
		}
	}

	/// <summary>
	/// Blinking: untouchable until DeActivatePlayerBlink (or seconds, when given).
	/// </summary>
	public void ActivatePlayerBlink()
	{
		isBlinking = true;
		blinkTimer = 0f;
	}

	public void ActivatePlayerBlink(float seconds)
	{
		isBlinking = true;
		blinkTimer = seconds;
	}

	/// <summary>
	/// Ends the blink; the model is shown again unless showModel is 0.
	/// </summary>
	public void DeActivatePlayerBlink(int showModel)
	{
		isBlinking = false;
		blinkTimer = 0f;
		if (showModel != 0 && playerModel != null && !isFlyFollowerShown())
		{
			playerModel.SetActive(true);
		}
	}

	private bool isFlyFollowerShown()
	{
		return flyFollower != null && flyFollower.activeSelf;
	}

	public void PlayAdItemCollectedParticle(bool play, int index)
	{
		if (index < 0 || index >= adItemParticles.Length || adItemParticles[index] == null)
		{
			return;
		}
		adItemParticles[index].gameObject.SetActive(play);
		if (play)
		{
			adItemParticles[index].Play();
		}
		else
		{
			adItemParticles[index].Stop();
		}
	}

	public void ResetParticles()
	{
		for (int i = 0; i < particles.Length; i++)
		{
			if (particles[i] != null)
			{
				particles[i].Stop();
			}
		}
		for (int i = 0; i < adItemParticles.Length; i++)
		{
			if (adItemParticles[i] != null)
			{
				adItemParticles[i].Stop();
				adItemParticles[i].gameObject.SetActive(false);
			}
		}
		if (transitionEffect != null)
		{
			transitionEffect.SetActive(false);
		}
	}

	/// <summary>
	/// The flash of a portal crossing, with a short blink.
	/// </summary>
	public void ShowTransition()
	{
		if (transitionEffect != null)
		{
			transitionEffect.SetActive(false);
			transitionEffect.SetActive(true);
		}
		ActivatePlayerBlink(transitionBlinkTime);
	}

	/// <summary>
	/// Shows the boost objects the player carries.
	/// </summary>
	public void showPowerUpObject(PowerUpTypes powerUpType, bool show)
	{
		GameObject target = null;
		switch (powerUpType)
		{
			case PowerUpTypes.Invincibility: target = shieldObject; break;
			case PowerUpTypes.CoinMagnet: target = magnetObject; break;
			case PowerUpTypes.HoverBoard: target = hoverBoardObject; break;
			case PowerUpTypes.JetPack: target = jetpackObject; break;
		}
		if (target != null)
		{
			target.SetActive(show);
		}
	}

	public void crash()
	{
		stopSlide();
		isJumping = false;
		verticalVelocity = 0f;
		if (playerAnimation != null)
		{
			playerAnimation.Crash();
		}
	}

	/// <summary>
	/// Back to the start line for a new run: centre lane, on the ground, nothing running.
	/// </summary>
	public void resetForRun()
	{
		currentLane = 1;
		isJumping = false;
		isSliding = false;
		isBlinking = false;
		blinkTimer = 0f;
		verticalVelocity = 0f;
		// One nominal frame (1/30 s) of the starting speed, until the first running frame sets
		// the real share: track pieces built before then read it (JumpCoinGroup's arcs).
		forwardSpeed = forwardSpeeds.getValue(0f) / 30f;
		touchTracking = false;
		setFlying(false);
		EnableDisablePlayer(true);
		ResetParticles();
		showPowerUpObject(PowerUpTypes.Invincibility, false);
		showPowerUpObject(PowerUpTypes.CoinMagnet, false);
		showPowerUpObject(PowerUpTypes.HoverBoard, false);
		transform.position = new Vector3(0f, 0f, transform.position.z);
		if (playerAnimation != null)
		{
			playerAnimation.Run();
		}
	}
}
