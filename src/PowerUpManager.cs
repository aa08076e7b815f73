using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The timers of the power-ups running in a run, one per type, counted down in unpaused game
/// time; and the special power-up (head start or mega head start), which runs for a distance.
/// When a timer runs out GameManager switches the power-up off.
/// </summary>
public class PowerUpManager : MonoBehaviour
{
	public static PowerUpManager instance;

	[HideInInspector]
	public SpecialPowerUpTypes activeSpecialPowerUp = SpecialPowerUpTypes.None;

	public float magnetRange = 12f;
	public float defaultHeadStartDistance = 500f;
	public float defaultMegaHeadStartDistance = 1500f;

	private Dictionary<PowerUpTypes, float> remainingTime = new Dictionary<PowerUpTypes, float>();
	private float specialPowerUpEndDistance;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		GameManager gm = GameManager.instance;
		if (gm == null || !gm.gameActive || gm._gamePaused || !gm.shouldPlayerRun)
		{
			return;
		}

		if (remainingTime.Count > 0)
		{
			List<PowerUpTypes> running = new List<PowerUpTypes>(remainingTime.Keys);
			for (int i = 0; i < running.Count; i++)
			{
				remainingTime[running[i]] -= Time.deltaTime;
				if (remainingTime[running[i]] <= 0f)
				{
					gm.activatePowerUp(running[i], false);
				}
			}
		}

		if (activeSpecialPowerUp != SpecialPowerUpTypes.None && InfiniteObjectGenerator.instance.CurrentMovingDistance >= specialPowerUpEndDistance)
		{
			DeactivateSpecialPowerUp();
		}
	}

	public void startPowerUp(PowerUpTypes powerUpType, float duration)
	{
		remainingTime[powerUpType] = duration;
	}

	public void endPowerUp(PowerUpTypes powerUpType)
	{
		remainingTime.Remove(powerUpType);
	}

	public bool isPowerUpActive(PowerUpTypes powerUpType)
	{
		return remainingTime.ContainsKey(powerUpType);
	}

	public float getRemainingTime(PowerUpTypes powerUpType)
	{
		float time;
		return remainingTime.TryGetValue(powerUpType, out time) ? time : 0f;
	}

	public bool anyPowerUpActive()
	{
		return remainingTime.Count > 0;
	}

	/// <summary>
	/// Runs the player ahead at head-start speed for the distance the store data gives the boost.
	/// </summary>
	public void ActivateSpecialPowerUp(SpecialPowerUpTypes specialPowerUp)
	{
		if (specialPowerUp == SpecialPowerUpTypes.None)
		{
			DeactivateSpecialPowerUp();
			return;
		}
		float distance = specialPowerUp == SpecialPowerUpTypes.MegaHeadStart ? DataManager.instance.GetMegaHeadStartPowerupDistance() : DataManager.instance.GetHeadStartPowerupDistance();
		if (distance <= 0f)
		{
			distance = specialPowerUp == SpecialPowerUpTypes.MegaHeadStart ? defaultMegaHeadStartDistance : defaultHeadStartDistance;
		}
		activeSpecialPowerUp = specialPowerUp;
		specialPowerUpEndDistance = InfiniteObjectGenerator.instance.CurrentMovingDistance + distance;
		PlayerController.instance.EnableDisablePlayer(true);
		if (AudioManager.instance != null && DataManager.instance.getSFXState())
		{
			AudioManager.instance.playSoundEffect(SoundEffects.SpeedBoost);
		}
	}

	/// <summary>
	/// Ends the head start; the player lands with a short blink and the track ahead is cleared.
	/// </summary>
	public void DeactivateSpecialPowerUp()
	{
		if (activeSpecialPowerUp == SpecialPowerUpTypes.None)
		{
			return;
		}
		activeSpecialPowerUp = SpecialPowerUpTypes.None;
		InfiniteObjectGenerator.instance.ClearFrontObstacles();
		PlayerController.instance.ActivatePlayerBlink(2f);
		if (InGameRightPanel.instance != null)
		{
			InGameRightPanel.instance.enablePowerUps();
		}
	}

	/// <summary>
	/// Switches off every timed power-up (a boss fight starts, the run ends).
	/// </summary>
	public void StopPowerUps()
	{
		List<PowerUpTypes> running = new List<PowerUpTypes>(remainingTime.Keys);
		for (int i = 0; i < running.Count; i++)
		{
			GameManager.instance.activatePowerUp(running[i], false);
		}
		remainingTime.Clear();
	}

	public void StopSpecialPowerUps()
	{
		DeactivateSpecialPowerUp();
	}

	/// <summary>
	/// Clears everything without the landing effects (a new run).
	/// </summary>
	public void resetAll()
	{
		remainingTime.Clear();
		activeSpecialPowerUp = SpecialPowerUpTypes.None;
	}
}
