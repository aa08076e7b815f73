/*
 * Plays a one-shot festival sound once the running player passes this object along z; only Ganesha
 * does anything, picking a random drum clip and crossfading it over background music when music is
 * on.
 */
using UnityEngine;

public class SoundTriggerController : MonoBehaviour {
	bool once;

	void OnEnable()
	{
		once = false;
	}

	void Update()
	{
		if (GameManager.instance.shouldPlayerRun) {
			// A positive difference means the player's z is already beyond this trigger.
			if (PlayerController.instance.transform.position.z - transform.position.z > 0 && !once) {
				once = true;
				switch (GameManager.instance.activeFestival) {
				case Festival.None:
					break;
				case Festival.IndependenceDay:
					break;
				case Festival.Janmasthami:

					break;
				case Festival.Ganesha:
					if (!AudioManager.instance.triggerZoneActive) {
						int roll = Random.Range (0, 100);
						// Random.Range with ints excludes 100, so 50–99 versus 0–49 is an even
						// split.
						if (roll > 49) {
							AudioManager.instance.triggerZoneAudio.clip = AudioManager.instance.ganeshaDrum1;
						} else {
							AudioManager.instance.triggerZoneAudio.clip = AudioManager.instance.ganeshaDrum2;
						}
						AudioManager.instance.PlayTriggerZoneAudio (true);
						AudioManager.instance.triggerZoneActive = true;
						if (DataManager.instance.getMusicState ()) {
							AudioManager.instance.StartFadeOut (AudioManager.instance.backgroundAudio, 0.0f, 0.8f);
							AudioManager.instance.StartFadeIn (AudioManager.instance.triggerZoneAudio, 0.35f, 0.8f);
						}
						AudioManager.instance.StartAutoDisable ();
					} else {
						AudioManager.instance.StartAutoDisable ();
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Resetting on disable lets a re-enabled trigger fire again.
	/// </summary>
	void OnDisable()
	{
		once = false;
	}
}
