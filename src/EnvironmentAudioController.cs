/*
 * Turns the attached AudioSource on or off from the saved SFX setting each time the object is
 * enabled, and pauses or resumes it with the application.
 */
using UnityEngine;

public class EnvironmentAudioController : MonoBehaviour {

    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        if (DataManager.instance.getSFXState())
            audioSource.enabled = true;
        else
            audioSource.enabled = false;
        
    }

    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (audioSource.isPlaying)
                audioSource.Pause();
        }
        else
            audioSource.UnPause();

    }
}
