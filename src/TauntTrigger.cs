/*
 * Plays the taunt sound, when sound effects are on, whenever a collider on the AI layer enters
 * this trigger.
 */
using UnityEngine;

public class TauntTrigger : MonoBehaviour
{
    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("AI"))
        {
            // play Taunt Sound
            if (DataManager.instance.getSFXState()) AudioManager.instance.playSoundEffect(SoundEffects.Taunt);
        }
    }

}
