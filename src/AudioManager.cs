/*
 * Central sound playback built on AudioSource components of the main camera: a looping background
 * track, a looping effect channel, a trigger-zone channel and a pool of four one-shot effect
 * sources. Start must run before any play call, because the sources are unassigned until then.
 * playSoundEffect maps a SoundEffects value to a clip and plays it on the first idle pool source,
 * dropping the request when all four are busy. The fade coroutines ramp a source's volume a fixed
 * step per frame and hold while GameManager reports a pause. The shared fade, fadeVol and fading
 * fields tie the background fader to playBackgroundMusic.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;

	/// <summary>
	/// Static flags; TaxiHorn2 clears the second one and a 3-second Invoke sets it back.
	/// </summary>
	public static bool m_elephantclipcompleted = true;
	public static bool m_bullclipcompleted = true;
	public AudioMixer mixSFX;

	public AudioClip checkPointSFX;
	public AudioClip backgroundMusic_InGame;
	public AudioClip backgroundMusic_Menu;

	public AudioClip obstacleCollision;
	public AudioClip powerUpCollection;
	public AudioClip guiTap;

	public AudioClip DoubleNan;
	public AudioClip NanCollected;
	public AudioClip Crash;
	public AudioClip TruckCrash;
	public AudioClip BarrigadeCrash;
	public AudioClip TaxiCrash;
	public AudioClip ReviveUsed;
	public AudioClip NanMagnet;
	public AudioClip Shield;
	public AudioClip SpeedBoost;
	public AudioClip Stumble;

	public AudioClip TaxiHorn1;
	public AudioClip CarMoving;
	public AudioClip TaxiMoving;
	public AudioClip TaxiHorn2;

	public AudioClip Boy_Accident;
	public AudioClip OldMan_Shouting_Accident;
	public AudioClip Pause;

	public AudioClip BirdSteal;
	public AudioClip PigeonSound;

	public AudioClip SlideSound;

	public AudioClip Claypot_break;
	public AudioClip[] Jump_Sound;
	public AudioClip[] Kallu_Laugh;
	public AudioClip[] Ballu_Laugh;
	public AudioClip[] Taunt;
	public AudioClip Rocket_Expulsion;
	public AudioClip Character_InitialDialogue;
	public AudioClip SafeBox_Opening;
	public AudioClip SafeBox;

	public AudioClip Collectable_Magnet;
	public AudioClip Collectable_Shield;
	public AudioClip Collectable_Token;
	public AudioClip DailyChallenge_Letter;


	public AudioClip krishnaFlightMode;
	public AudioClip parachuteSound;
	public AudioClip ganeshaDrum1;
	public AudioClip ganeshaDrum2;

	public AudioClip bossFightBG;
	public AudioClip bossFightPanjaBG;

	public AudioClip[] shambalaAttackSfx;

	public AudioClip projectileSfx;
	public AudioClip[] shambalaHitSfx;
	public AudioClip[] shambalaReviveSfx;
	public AudioClip[] singhamDeflectSfx;

	public AudioClip shambalaLaughterSfx;

	public AudioClip portalEntrySfx;
	public AudioClip[] flyAwaySfx;
	public AudioClip enemyNarrativeVO;
	public AudioClip enemyShockSfx;

	public AudioClip finalAttackSFX;

	public AudioClip[] narrativeSFX;
	public AudioClip[] stabbingSFX;

	//volumes
	public float backgroundMusicVolume;
	/// <summary>
	/// Clamped to 0–1 when Start applies it to the pool and the loop source.
	/// </summary>
	public float soundEffectsVolume;

	public bool fading = false;
	public bool fadingIn = false;
	public bool fadingOut = false;

	/// <summary>
	/// These sources and the pool are taken from the camera in Start, so they are null before it
	/// runs.
	/// </summary>
	internal AudioSource backgroundAudio;
	internal AudioClip _playingClip;
	internal AudioSource soundEffectsLoopAudio;
	internal AudioSource triggerZoneAudio;

	public AudioClip SpinWheelModeTransitionSound;
	public AudioClip SpinWheelSound;
	public AudioClip SpinButtonSound;
	public AudioClip SpinWheelAmbienceSound;

	private AudioSource[] soundEffectsAudio;
	private int nextSoundEffectsAudioIndex = 0;
	private float fade;

	private IEnumerator fader = null;
	private IEnumerator fadeIn = null;
	private IEnumerator fadeOut = null;
	public float fadeVol = 0;
	public bool triggerZoneActive = false;
	private float triggerZoneStartPoint = 0;
	/// <summary>
	/// Static gate that is cleared when a laugh or taunt plays and restored 6 seconds later by
	/// CheckforVO_Delay.
	/// </summary>
	public static bool _playSound = true;

	#region UnityMethods

	public void Awake()
	{
		instance = this;
	}

	// Pool sound effect audio sources and configure background music
	public void Start()
	{
		// Relies on component order: the camera needs at least seven AudioSources, with 0 for
		// background, 1–4 for the pool, 5 for the loop channel and 6 for the trigger zone.
		AudioSource[] audios = Camera.main.GetComponents<AudioSource>();

		backgroundAudio = audios[0];
		soundEffectsLoopAudio = audios[5];
		triggerZoneAudio = audios[6];

		soundEffectsLoopAudio.loop = true;
		soundEffectsLoopAudio.volume = Mathf.Clamp01(soundEffectsVolume);

		soundEffectsAudio = new AudioSource[4];
		soundEffectsAudio[0] = audios[1];
		soundEffectsAudio[1] = audios[2];
		soundEffectsAudio[2] = audios[3];
		soundEffectsAudio[3] = audios[4];

		backgroundAudio.loop = true;
		// 0.3 matches the default volume of both playBackgroundMusic overloads.
		backgroundAudio.volume = 0.3f;

		soundEffectsAudio[0].volume = Mathf.Clamp01(soundEffectsVolume);
		soundEffectsAudio[1].volume = Mathf.Clamp01(soundEffectsVolume);
		soundEffectsAudio[2].volume = Mathf.Clamp01(soundEffectsVolume);
		soundEffectsAudio[3].volume = Mathf.Clamp01(soundEffectsVolume);
	}

	// Pause the background and sound effect audio, since the game has lost focus
	public void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			if (backgroundAudio.isPlaying)
			{
				backgroundAudio.Pause();
			}

			if (soundEffectsLoopAudio.isPlaying)
			{
				soundEffectsLoopAudio.Pause();
			}

			if (triggerZoneAudio.isPlaying)
			{
				triggerZoneAudio.Pause();
			}

			for (int i = 0; i < soundEffectsAudio.Length; i++)
			{
				if (soundEffectsAudio[i].isPlaying)
				{
					soundEffectsAudio[i].Pause();
				}
			}
		}

		else
		{
			// On resume, only channels whose setting is on are unpaused, so muted channels stay
			// silent.
			if (DataManager.instance.getMusicState())
			{
				backgroundAudio.UnPause();
			}

			if (DataManager.instance.getSFXState())
			{
				soundEffectsLoopAudio.UnPause();
				triggerZoneAudio.UnPause();

				for (int i = 0; i < soundEffectsAudio.Length; i++)
				{
					soundEffectsAudio[i].UnPause();
				}
			}
		}
	}

	private IEnumerator IncreasePitch()
	{
		yield return null;
	}

	#endregion UnityMethods

	#region Background_Music_Methods

	// Play or pause the background audio
	public void playBackgroundMusic(bool play, AudioClip clip, float volume = 0.3f)
	{
		// A negative volume means keep the current background volume.
		if (volume < 0)
			volume = backgroundAudio.volume;

		// Pausing does not return here; the later steps still run, and a clip passed with play
		// false is loaded only while the game is active.
		if (!play)
		{
			backgroundAudio.Pause();
			StopCoroutine(IncreasePitch());
		}

		// Don't reload clip if it's the currently playing clip

		if (_playingClip != null)
		{
			// Asking for the clip that is already playing returns early and skips the volume
			// change too.
			if (clip == _playingClip && backgroundAudio.isPlaying)
				return;
		}

		// While a background fade runs, the volume is left to the fader.
		if (!fading)
			backgroundAudio.volume = volume;

		// If a clip has been passed, load it
		if (clip != null)
		{
			if (GameManager.instance.isGameActive())
				backgroundAudio.clip = clip;
			else if (!GameManager.instance.isGameActive())
			{
				if (play)
					backgroundAudio.clip = clip;
			}
		}

		// Configure and play the clip
		if (play)
		{
			backgroundAudio.loop = true;
			backgroundAudio.Play();
		}

		if (clip != null)
		{
			if ("Game_bg" == clip.name)
			{
				StopCoroutine(IncreasePitch());
				StartCoroutine(IncreasePitch());
			}

			// Only a non-null clip is recorded, so calls without a clip keep the previous identity
			// for the early-return check.
			_playingClip = clip;
		}
	}

	/// <summary>
	/// Same as the overload above, with the volume before the clip, and using fadeVol while a
	/// fade is in progress.
	/// </summary>
	public void playBackgroundMusic(bool play, float volume = 0.3f, AudioClip clip = null)
	{
		if (volume < 0)
			volume = backgroundAudio.volume;

		if (!play)
		{
			backgroundAudio.Pause();
			StopCoroutine(IncreasePitch());
		}

		// Don't reload clip if it's the currently playing clip

		if (_playingClip != null)
		{
			if (clip == _playingClip && backgroundAudio.isPlaying)
				return;
		}

		// Writing fadeVol keeps the volume at the fader's current level instead of jumping to the
		// requested one.
		if (!fading)
			backgroundAudio.volume = volume;
		else
			backgroundAudio.volume = fadeVol;

		// If a clip has been passed, load it
		if (clip != null)
		{
			if (GameManager.instance.isGameActive())
				backgroundAudio.clip = clip;
			else if (!GameManager.instance.isGameActive())
			{
				if (play)
					backgroundAudio.clip = clip;
			}
		}

		// Configure and play the clip
		if (play)
		{
			backgroundAudio.loop = true;
			backgroundAudio.Play();
		}

		if (clip != null && "Game_bg" == clip.name)
		{
			StopCoroutine(IncreasePitch());
			StartCoroutine(IncreasePitch());
		}

		if (clip != null)
		{
			_playingClip = clip;
		}
	}

	public void MuteBGMusic(bool toggle)
	{
		backgroundAudio.mute = toggle;
	}

	#endregion Background_Music_Methods

	#region Trigger_Audio_Methods

	// Play or stop the trigger zone audio
	public void PlayTriggerZoneAudio(bool play, AudioClip clip = null, bool pauseIt = true, float volume = 0.65f)
	{
		if (play)
		{
			// A null clip replays whatever clip the trigger source already holds.
			if (clip != null)
			{
				triggerZoneAudio.clip = clip;
			}
			triggerZoneAudio.Play();
			triggerZoneAudio.volume = volume;
		}

		else
		{
			if (triggerZoneAudio.isPlaying)
			{
				// pauseIt keeps the playback position; otherwise Stop is used.
				if (pauseIt)
					triggerZoneAudio.Pause();
				else
					triggerZoneAudio.Stop();
			}
		}
	}

	#endregion Trigger_Audio_Methods

	#region SoundEffects_Methods

	public void playloopableSoundEffects(bool play, SoundEffects soundEffect)
	{
		// With effects off, stop requests are ignored too, so a looping clip started earlier keeps
		// running.
		if (!DataManager.instance.getSFXState())
			return;
		// Forces full volume, overriding the soundEffectsVolume applied in Start.
		soundEffectsLoopAudio.volume = 1f;

		// Only Rocket_Expulsion assigns a clip; any other value replays the clip the loop source
		// already holds.
		if (soundEffect == SoundEffects.Rocket_Expulsion)
		{
			soundEffectsLoopAudio.clip = Rocket_Expulsion;
		}

		if (play)
		{
			soundEffectsLoopAudio.loop = true;
			soundEffectsLoopAudio.Play();
		}

		else
		{
			soundEffectsLoopAudio.Stop();
		}
	}

	private AudioSource GetFreeSFXAudioSource()
	{
		// Returns the first idle source in index order.
		for (int i = 0; i < soundEffectsAudio.Length; i++)
			if (!soundEffectsAudio[i].isPlaying)
				return soundEffectsAudio[i];

		// No free audio source - ignore most recent sfx request
		return null;
	}

	public void playSoundEffect(SoundEffects soundEffect, int clipID = 0)
	{
		AudioClip clip = null;
		float pitch = 1;
		int loopCount = 0;
		bool loopForever = false;

		AudioSource source = GetFreeSFXAudioSource();
		if (source == null)
			return;

		// Pitch is reset because Jump_Sound randomizes it and the source is reused. This reset
		// happens even when the settings check below then returns.
		source.loop = false;
		source.pitch = pitch;

		// Return if sound effects disabled
		if (!DataManager.instance.getSFXState())
			return;

		#region SoundEffect ENUM actions

		switch (soundEffect)
		{
			case SoundEffects.CheckPointSFX:
				source.clip = checkPointSFX;
				break;

			case SoundEffects.TaxiHorn1:
				source.clip = TaxiHorn1;
				break;

			case SoundEffects.TaxiHorn2:
				m_bullclipcompleted = false;
				Invoke("BullClipCompleted", 3);

				source.clip = TaxiHorn2;
				break;

			case SoundEffects.ButtonBack:
				source.clip = guiTap;
				break;

			case SoundEffects.ButtonPress:
				source.clip = guiTap;
				break;

			case SoundEffects.Pause:
				source.clip = Pause;
				break;

			case SoundEffects.NanCollected:
				source.clip = NanCollected;
				break;

			case SoundEffects.DoubleNan:
				source.clip = DoubleNan;
				break;

			case SoundEffects.Crash:
				source.clip = Crash;
				break;

			case SoundEffects.TruckCrash:
				source.clip = TruckCrash;
				break;

			case SoundEffects.BarrigadeCrash:
				source.clip = BarrigadeCrash;
				break;

			case SoundEffects.CarMoving:
				source.clip = CarMoving;
				break;

			case SoundEffects.TaxiMoving:
				source.clip = TaxiMoving;
				break;

			case SoundEffects.PowerUpSoundEffect:
				source.clip = powerUpCollection;
				break;

			case SoundEffects.Shield:
				source.clip = Shield;
				break;

			case SoundEffects.SpeedBoost:
				source.clip = SpeedBoost;
				break;

			case SoundEffects.NanMagnet:
				source.clip = NanMagnet;
				break;

			case SoundEffects.ReviveUsed:
				source.clip = ReviveUsed;
				break;

			case SoundEffects.Stumble:
				source.clip = Stumble;
				break;
			case SoundEffects.CarCrash:
				source.clip = Boy_Accident;
				break;
			case SoundEffects.Oldman_accident:
				source.clip = OldMan_Shouting_Accident;
				break;
			case SoundEffects.BirdStealSound:
				source.clip = BirdSteal;
				break;

			case SoundEffects.PigeonSound:
				source.clip = PigeonSound;
				break;

			case SoundEffects.SlideSound:
				{
					source.clip = SlideSound;
					break;
				}
			case SoundEffects.Jump_Sound:
				{
					source.pitch = Random.Range(0.85f, 1f);
					// The integer Random.Range excludes its maximum, so the index runs from 0 to
					// Length-1; an empty array throws. The same applies to the other random picks
					// below.
					source.clip = Jump_Sound[Random.Range(0, Jump_Sound.Length)];
					break;
				}
			case SoundEffects.Kallu_Laugh:
				source.clip = Kallu_Laugh[Random.Range(0, Kallu_Laugh.Length)];
				break;

			case SoundEffects.Ballu_Laugh:
				source.clip = Ballu_Laugh[Random.Range(0, Ballu_Laugh.Length)];
				break;

			case SoundEffects.Taunt:
				source.clip = Taunt[Random.Range(0, Taunt.Length)];
				break;

			case SoundEffects.Claypot_break:
				source.clip = Claypot_break;
				break;

			case SoundEffects.Character_InitialDialogue:
				source.clip = Character_InitialDialogue;
				break;

			case SoundEffects.SafeBox_Opening:
				source.clip = SafeBox_Opening;
				break;

			case SoundEffects.SafeBox:
				source.clip = SafeBox;
				break;

			case SoundEffects.Collectable_Token:
				source.clip = Collectable_Token;
				break;

			case SoundEffects.Collectable_Magnet:
				source.clip = Collectable_Magnet;
				break;

			case SoundEffects.Collectable_Shield:
				source.clip = Collectable_Shield;
				break;

			case SoundEffects.Letters:
				source.clip = DailyChallenge_Letter;
				break;

			case SoundEffects.Parachute:
				{
					source.clip = parachuteSound;
					break;
				}

			case SoundEffects.SpinButtonSound:
				source.clip = SpinButtonSound;
				break;

			case SoundEffects.SpinWheelSound:
				source.clip = SpinWheelSound;
				break;

			case SoundEffects.SpinWheelModeTransitionSound:
				source.clip = SpinWheelModeTransitionSound;
				break;

			case SoundEffects.ShambalaAttackSfx:
				{
					// With two clips and the Johny enemy, Random.Range(0,100) yields 0–99. Values
					// 0–89 pick clip 0 (90% of calls), and 90–99 pick clip 1.
					if (shambalaAttackSfx.Length == 2 && GameManager.instance.enemy.enemyType == EnemyAIType.Johny)
						source.clip = shambalaAttackSfx[(Random.Range(0, 100) < 90) ? 0 : 1];
					else
						source.clip = shambalaAttackSfx[0];
					break;
				}
			case SoundEffects.ProjectileSfx:
				{
					source.clip = projectileSfx;
					break;
				}
			case SoundEffects.ShambalaHitSfx:
				{
					source.clip = shambalaHitSfx[Random.Range(0, shambalaHitSfx.Length)];
					break;
				}
			case SoundEffects.ShambalaReviveSfx:
				{
					source.clip = shambalaReviveSfx[Random.Range(0, shambalaReviveSfx.Length)];
					break;
				}
			case SoundEffects.ShambalaLaughterSfx:
				{
					source.clip = shambalaLaughterSfx;
					break;
				}
			case SoundEffects.SinghamDeflectSfx:
				{
					source.clip = singhamDeflectSfx[Random.Range(0, singhamDeflectSfx.Length)];
					break;
				}
			case SoundEffects.PortalEntrySfx:
				{
					source.clip = portalEntrySfx;
					break;
				}
			case SoundEffects.FlyAwaySfx:
				{
					// With an empty array the clip stays as whatever this source played last.
					if (flyAwaySfx.Length > 0)
					{
						source.clip = flyAwaySfx[Random.Range(0, flyAwaySfx.Length)];
					}
					break;
				}
			case SoundEffects.EnemyNarrativeVO:
				{
					source.clip = enemyNarrativeVO;
					break;
				}
			case SoundEffects.EnemyShockSfx:
				{
					source.clip = enemyShockSfx;
					break;
				}
			case SoundEffects.FinalAttackSFX:
				{
					source.clip = finalAttackSFX;
					break;
				}
			case SoundEffects.StabbingSFX:
				{
					source.clip = stabbingSFX[Random.Range(0, stabbingSFX.Length)];
					break;
				}
			case SoundEffects.NarrativeSFX:
				{
					// clipID indexes the array directly, so the caller must pass a value in range.
					source.clip = narrativeSFX[clipID];
					break;
				}
		}

		#endregion SoundEffect ENUM actions

		// The clip plays in any case; only the start of the 6-second timer depends on the flag.
		if (soundEffect == SoundEffects.Kallu_Laugh || soundEffect == SoundEffects.Ballu_Laugh || soundEffect == SoundEffects.Taunt)
		{
			if (_playSound)
			{
				_playSound = false;
				Invoke("CheckforVO_Delay", 6);
			}
		}

		source.Play();
	}

	private void ElephantClipcompleted()
	{
		m_elephantclipcompleted = true;
	}

	private void BullClipCompleted()
	{
		m_bullclipcompleted = true;
	}
	private void CheckforVO_Delay()
	{
		_playSound = true;
	}
	#endregion SoundEffects_Methods

	#region Silly_Ones

	public void PauseMusic()
	{
	}

	public void ResumeMusic()
	{
	}

	#endregion Silly_Ones

	#region Fade_Methods

	public void FadeLoopAbleMusic(float _fade)
	{
		// The duration goes into the shared fade field, which FadeBackgroundToClip reads when it
		// starts.
		fade = _fade;
		// Stopping the previous handle keeps only one background fader running.
		if (fader != null)
			StopCoroutine(fader);

		fader = FadeBackgroundToClip(backgroundAudio, backgroundMusic_InGame);
		StartCoroutine(fader);
	}

	public void StopMusicFade()
	{
		if (fader != null)
			StopCoroutine(fader);
		// Clearing fading lets playBackgroundMusic set the volume directly again; the source stays
		// at whatever partial level it reached.
		fading = false;
	}

	public void StartFadeIn(AudioSource _audioSource, float targetVolume = 1f, float _fade = 1f)
	{
		fade = _fade;
		if (fadeIn != null)
			StopCoroutine(fadeIn);

		fadeIn = FadeInToVolume(_audioSource, targetVolume, _fade);
		StartCoroutine(fadeIn);
	}

	public void StopFadeIn()
	{
		if (fadeIn != null)
			StopCoroutine(fadeIn);
	}

	public void StartFadeOut(AudioSource _audioSource, float targetVolume = 0f, float _fade = 1f)
	{
		fade = _fade;
		if (fadeOut != null)
			StopCoroutine(fadeOut);

		fadeOut = FadeOutToVolume(_audioSource, targetVolume, _fade);
		StartCoroutine(fadeOut);
	}

	public void StopFadeOut()
	{
		if (fadeOut != null)
			StopCoroutine(fadeOut);
	}

	private IEnumerator FadeBackgroundToClip(AudioSource _audioSource, AudioClip clip)
	{
		float volCache = _audioSource.volume;

		// With a non-positive duration or the music off, nothing happens and the clip is not
		// switched.
		if (fade > 0f && DataManager.instance.getMusicState())
		{
			fadeVol = _audioSource.volume;
			// The step is computed once from the first frame's deltaTime. For example, volume 0.3,
			// fade 1 and deltaTime 0.02 give −0.006 per frame, about 50 frames.
			float volChange = -(_audioSource.volume / fade) * Time.deltaTime;

			while (_audioSource.isPlaying && fadeVol > 0)
			{
				fading = true;
				if (!GameManager.instance.gamePaused)
				{
					fadeVol += volChange;
					_audioSource.volume = fadeVol;
				}

				yield return null;
			}

			fading = false;

			_audioSource.Stop();
			// playBackgroundMusic then sets its default 0.3 volume, because fading is already
			// false at this point.
			_audioSource.volume = volCache;
			playBackgroundMusic(true, clip);
		}
	}

	private IEnumerator FadeOutToVolume(AudioSource _audioSource, float targetVolume = 0f, float _fade = 1f)
	{
		float volCache = _audioSource.volume;

		if (_fade > 0f && DataManager.instance.getMusicState())
		{
			// This local shadows the public fadeVol, so fade-outs never change the value
			// playBackgroundMusic reads.
			float fadeVol = _audioSource.volume;
			// Example: 0.65 to 0 over 1 second with deltaTime 0.02 gives −0.013 per frame. No
			// clamp is applied, so the last step can pass the target.
			float volChange = ((targetVolume - _audioSource.volume) / _fade) * Time.deltaTime;

			// The loop also ends as soon as the source stops or pauses, leaving the volume
			// part-way.
			while (_audioSource.isPlaying && fadeVol > targetVolume)
			{
				fadingOut = true;
				if (!GameManager.instance.gamePaused)
				{
					fadeVol += volChange;
					_audioSource.volume = fadeVol;
				}

				yield return null;
			}
			fadingOut = false;
		}
	}

	private IEnumerator FadeInToVolume(AudioSource _audioSource, float targetVolume = 1f, float _fade = 1f)
	{
		float volCache = _audioSource.volume;

		// Runs only when music is enabled; otherwise the volume is left unchanged.
		if (_fade > 0f && DataManager.instance.getMusicState())
		{
			float fadeVol = _audioSource.volume;
			float volChange = ((targetVolume - _audioSource.volume) / _fade) * Time.deltaTime;

			while (_audioSource.isPlaying && fadeVol < targetVolume)
			{
				fadingIn = true;
				if (!GameManager.instance.gamePaused)
				{
					fadeVol += volChange;
					_audioSource.volume = fadeVol;
				}

				yield return null;
			}
			fadingIn = false;
		}
	}

	#endregion Fade_Methods

	public IEnumerator AutoDisableTriggerAudio()
	{
		triggerZoneStartPoint = InfiniteObjectGenerator.instance.CurrentMovingDistance;
		// Waits until the generator's moving distance has advanced 70 units from the start point,
		// then swaps the two channels with 1-second fades.
		while (InfiniteObjectGenerator.instance.CurrentMovingDistance - triggerZoneStartPoint < 70)
		{
			yield return null;
		}
		instance.triggerZoneActive = false;
		instance.StartFadeIn(instance.backgroundAudio, 0.3f, 1f);
		instance.StartFadeOut(instance.triggerZoneAudio, 0f, 1f);
	}

	public void StartAutoDisable()
	{
		// Uses the string overload because StopCoroutine by name stops only coroutines started by
		// name. Restarting resets the start distance.
		StopCoroutine("AutoDisableTriggerAudio");
		StartCoroutine("AutoDisableTriggerAudio");
	}

	public void MuteTriggerZone(bool toggle)
	{
		triggerZoneAudio.mute = toggle;
	}

	public void ResetTriggerZone()
	{
		// Cancels any pending auto-disable before fading the channels.
		StopCoroutine("AutoDisableTriggerAudio");
		instance.triggerZoneActive = false;
		if (DataManager.instance.getMusicState())
		{
			instance.StartFadeIn(instance.backgroundAudio, 0.3f, 1f);
		}
		instance.StartFadeOut(instance.triggerZoneAudio, 0f, 1f);
		triggerZoneActive = false;
		// This pause makes the trigger-zone fade-out loop exit on its next check, since that loop
		// requires isPlaying.
		PlayTriggerZoneAudio(false, null);
	}
}
