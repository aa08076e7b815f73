/*
 * Drives an enemy's visual effects: particle systems follow the game's pause state, one-shot
 * effect objects are restarted by switching them off and on, and a revive effect appears after a
 * delay that counts only unpaused time. Start subscribes GamePaused to GameManager's onPauseGame,
 * which routes to PauseParticles or ResumeParticles. ResetParticles hides every effect object,
 * stops all particle systems and cancels any pending revive countdown. The countdown's progress
 * lives in reviveEffectTimer, which is shared by the ReviveEffect coroutine and the resume path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyVFXManager : MonoBehaviour
{
	//Particle Systems
	public ParticleSystem[] particleSystems;
	public GameObject hitEffect;
	public GameObject leviationEffect;
	public GameObject reviveEffect;
	public GameObject[] bossfightAttachments;
	public GameObject[] projectileSpawnEffects;

	public float reviveEffectDelay = 5f;
	/// <summary>
	/// Seconds counted toward reviveEffectDelay. It is nonzero only while a countdown is in
	/// progress, and it returns to zero when the countdown finishes or ResetParticles runs.
	/// </summary>
	private float reviveEffectTimer;

	protected void Start()
	{
		GameManager.instance.onPauseGame += GamePaused;
    }

	public void ResumeParticles()
	{
		for (int i = 0; i < particleSystems.Length; i++)
		{
			// Only paused systems are restarted, so systems that were stopped or never played stay
			// that way.
			if(particleSystems[i].isPaused)
				particleSystems[i].Play();
		}

		// The countdown still running from before the pause is replaced, not doubled.
		if (reviveEffectTimer > 0f)
		{
			StopCoroutine("ReviveEffect");
			// ReviveEffect adds to reviveEffectTimer instead of clearing it, so the restarted
			// countdown continues from the time already counted.
			StartCoroutine("ReviveEffect");
		}
	}

	public void PauseParticles()
	{
		for (int i = 0; i < particleSystems.Length; i++)
			if(particleSystems[i].isPlaying)
			particleSystems[i].Pause();

	}

	protected void GamePaused(bool paused)
	{
		if(paused)
			PauseParticles();
		else
			ResumeParticles();
	}

	public void ResetParticles()
	{

		hitEffect.SetActive(false);
		leviationEffect.SetActive(false);
		reviveEffect.SetActive(false);
		for (int i = 0; i < projectileSpawnEffects.Length; i++)
		{
			projectileSpawnEffects [i].SetActive(false);
		}

		for (int i = 0; i < particleSystems.Length; i++)
		{
			particleSystems[i].Stop();
		}

		reviveEffectTimer = 0f;
		// StopCoroutine with a string stops only coroutines started by that name, which is how
		// every start in this class is made.
		StopCoroutine("ReviveEffect");

	}

	public void PlayHitEffect(bool play)
	{
		// Switching the object off before setting it to play means true restarts the effect even
		// if it is already active, and false simply leaves it inactive.
		hitEffect.SetActive(!play);
		hitEffect.SetActive(play);
	}

	public void PlayLeviationEffect(bool play)
	{
		leviationEffect.SetActive(!play);
		leviationEffect.SetActive(play);
	}

	public void ShowReviveEffect()
	{
		reviveEffect.SetActive(false);
		reviveEffect.SetActive(true);
	}

	public void PlayReviveEffect()
	{
		StopCoroutine("ReviveEffect");
		StartCoroutine("ReviveEffect");
	}

	public void PlayProjectileSpawnEffect(int index)
	{
		// An index at or past the array length is ignored.
		if (index < projectileSpawnEffects.Length) {
			projectileSpawnEffects [index].SetActive (false);
			projectileSpawnEffects [index].SetActive (true);
		}
	}

	/// <summary>
	/// Counts up to reviveEffectDelay, skipping frames while the game is paused, then restarts the
	/// revive object. For example, a delay of 5 at 60 frames per second takes about 300 unpaused
	/// frames.
	/// </summary>
	protected IEnumerator ReviveEffect()
	{
		// The first frame's delta is added without checking the pause flag.
		reviveEffectTimer += Time.deltaTime;
		while (reviveEffectTimer < reviveEffectDelay)
		{
			if (!GameManager.instance._gamePaused)
				reviveEffectTimer += Time.deltaTime; 

			yield return null;
		}

		// Clearing the timer here stops ResumeParticles from restarting a countdown that has
		// already finished.
		reviveEffectTimer = 0f;

		reviveEffect.SetActive(false);
		reviveEffect.SetActive(true);
	}
}
