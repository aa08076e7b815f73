/*
 * A pooled projectile driven by a per-frame state machine. On enable it grows from zero scale to
 * full size and then moves with the world generator's delta. When it hits the player, the red
 * types cause an obstacle collision. The Green type is deflected instead: it builds curves and
 * flies back toward the shambala, which takes damage when the projectile reaches maxZBound. While
 * the game is paused, Update does nothing.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(AppearanceProbability))]
[RequireComponent(typeof(CollidableAppearanceRules))]
public class ShambalaProjectile : ObstacleObject
{
	/// <summary>
	/// Flow is scale then forward; hold and then revert follow only after a Green hit.
	/// </summary>
	public enum ShambalaProjectileStates
	{
		scale = 0,
		forward = 1,
		revert = 2,
		hold = 3
	}
	public ShambalaProjectileStates state;
	/// <summary>
	/// It is not assigned here, so it keeps its default of 0 as the lower z limit.
	/// </summary>
	private float minZBound;
	public ShambalaAttackTypes projectileType;
	public AnimationCurve xCurve;
	public AnimationCurve yCurve;
	public AnimationCurve zCurve;
	private float scaleTimer;
	private float revertTimer;
	private float holdTimer;
	private float revertSpeed;
	private bool once;
	public float forwardSpeed = 1.2f;
	public float reverseSpeed = 2f;
	public float chargingSpeed = 1f;
	private float curveHeight = 3f;
	private float shambalaHeight = 1f;
	private float xCurveFactor = 1.2f;
	/// <summary>
	/// A projectile reaching z 25 counts as having struck the shambala.
	/// </summary>
	private float maxZBound = 25f;
	private void Start()
	{
	}
	/// <summary>
	/// Resets all timers so a reused projectile starts again from zero scale.
	/// </summary>
	private void OnEnable()
	{
		once = false;
		base.transform.localScale = Vector3.zero;
		scaleTimer = 0f;
		revertTimer = 0f;
		holdTimer = 0f;
		revertSpeed = 0f;
		state = ShambalaProjectileStates.scale;
	}
	private void Update()
	{
		if (!GameManager.instance._gamePaused)
		{
			switch (state)
			{
			case ShambalaProjectileStates.scale:
				if (!once)
				{
					// With chargingSpeed 1 the growth takes about one second; with 2 it takes
					// about half a second.
					scaleTimer += Time.deltaTime * chargingSpeed;
				}
				// Once scaleTimer reaches 1, scale snaps to one and once stops any further growth.
				if (scaleTimer < 1f && !once)
				{
					base.transform.localScale = Vector3.one * scaleTimer;
				}
				else
				{
					once = true;
					scaleTimer = 1f;
					base.transform.localScale = Vector3.one;
					state = ShambalaProjectileStates.forward;
				}
				break;
			case ShambalaProjectileStates.forward:
				// Moves the projectile toward lower z at 1.2 times the world's per-frame movement.
				base.transform.position -= InfiniteObjectGenerator.instance.delta * forwardSpeed;
				break;
			case ShambalaProjectileStates.revert:
				// Curve time advances at revertSpeed, which starts at reverseSpeed (2) and decays
				// by one per second down to a floor of 1, so the return starts fast.
				revertTimer += Time.deltaTime * revertSpeed;
				revertSpeed -= Time.deltaTime;
				if (revertSpeed < 1f)
				{
					revertSpeed = 1f;
				}
				base.transform.position = new Vector3(xCurve.Evaluate(revertTimer), yCurve.Evaluate(revertTimer), zCurve.Evaluate(revertTimer));
				break;
			case ShambalaProjectileStates.hold:
				// While holding, it drifts at 5% of the world's movement.
				base.transform.position -= InfiniteObjectGenerator.instance.delta * 0.05f;
				holdTimer += Time.deltaTime;
				// True after any frame with positive deltaTime, so the hold lasts about one frame.
				if (holdTimer > 0f)
				{
					if (DataManager.instance.getSFXState())
					{
						AudioManager.instance.playSoundEffect(SoundEffects.SinghamDeflectSfx);
					}
					if (DataManager.instance.getSFXState())
					{
						AudioManager.instance.playSoundEffect(SoundEffects.ProjectileSfx);
					}
					state = ShambalaProjectileStates.revert;
					revertSpeed = reverseSpeed;
				}
				break;
			}
			Vector3 position = base.transform.position;
			if (position.z < minZBound)
			{
				deactivate();
			}
			// The shambala takes damage only while the player controller is enabled, but the
			// projectile is deactivated either way.
			if (base.transform.position.z >= maxZBound)
			{
				if (PlayerController.instance.enabled)
				{
					GameManager.instance.shambala.TakeDamage();
				}
				deactivate();
			}
		}
	}
	private void OnTriggerEnter(Collider other)
	{
		// Reacts only to the player layer while the player is enabled, running and the game is
		// active.
		if (PlayerController.instance.enabled && GameManager.instance.shouldPlayerRun && GameManager.instance.gameActive && other.gameObject.layer == playerLayer)
		{
			switch (projectileType)
			{
			case ShambalaAttackTypes.None:
				break;
			case ShambalaAttackTypes.SmallRed:
				GameManager.instance.obstacleCollision(this, other.transform.position);
				break;
			case ShambalaAttackTypes.LargeRed:
				GameManager.instance.obstacleCollision(this, other.transform.position);
				break;
			case ShambalaAttackTypes.Green:
				PlayerController.instance.playerAnimation.Deflect();
				// Each new curve starts at the current position. For example, at z 10 with the
				// shambala at z 30, the path peaks at y 3 at time 0.5 over z 20, then ends at x 0,
				// y 1 and z 30. Because maxZBound is 25, the projectile is deactivated before it
				// reaches the end.
				xCurve = new AnimationCurve();
				yCurve = new AnimationCurve();
				zCurve = new AnimationCurve();
				xCurve.AddKey(0f, base.transform.position.x);
				yCurve.AddKey(0f, base.transform.position.y);
				zCurve.AddKey(0f, base.transform.position.z);
				xCurve.AddKey(0.75f, base.transform.position.x * xCurveFactor);
				yCurve.AddKey(0.5f, curveHeight);
				zCurve.AddKey(0.5f, (GameManager.instance.shambala.transform.position.z + base.transform.position.z) * 0.5f);
				xCurve.AddKey(1f, 0f);
				yCurve.AddKey(1f, 1f);
				zCurve.AddKey(1f, GameManager.instance.shambala.transform.position.z);
				state = ShambalaProjectileStates.hold;
				break;
			}
		}
	}
}
