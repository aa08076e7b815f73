/*
 * Enemy that, while it is ahead of the player and the player comes within range, plays a laugh
 * sound once and triggers its CastSpell animation. Update moves through two flags: a first range
 * check sets moving and starts InitiateAttack, which sets attacked; a later check within
 * startMoveSquaredDistance casts the spell and clears moving. After that neither branch matches
 * until OnEnable resets both flags. While enabled, the component follows GameManager's pause event
 * by freezing the animator.
 */
using UnityEngine;
using System.Collections;

public class GruntController : MonoBehaviour {

	public GameObject Mesh;
	Transform thisTransform;
	public float startMoveSquaredDistance;
	public float obstacleAppearanceDistance;
    public Animator animator;
    bool moving;
    bool attacked;
    public SoundEffects soundEffect = SoundEffects.Kallu_Laugh;
    
    void Start () {
		thisTransform = transform;
        moving = false;
        attacked = false;
        
    }

    private void OnEnable()
    {
        // Resetting both flags here allows one more cast each time the object is enabled.
        moving = false;
        attacked = false;
        GameManager.instance.onPauseGame += this.onPauseGame;
    }

    public void OnDisable()
    {
        GameManager.instance.onPauseGame -= this.onPauseGame;
    }

    public void onPauseGame(bool paused)
    {
        animator.speed = paused ? 0 : 1;
    }

    void Update()
    {
        
        if (GameManager.instance.gameActive)
        {
            
            Vector3 dirToPlayer = (thisTransform.position - PlayerController.instance.transform.position).normalized;
            // dirToPlayer points from the player to this enemy, so a positive dot product means
            // the enemy is still in front of the player.
            if (Vector3.Dot(dirToPlayer, PlayerController.instance.transform.forward) > 0)
            {
                if (Vector3.SqrMagnitude(thisTransform.position - PlayerController.instance.transform.position) < startMoveSquaredDistance && moving == true && attacked == true)
                {
                    moving = false;
                    if (DataManager.instance.getSFXState() && AudioManager._playSound)
                    {
                        AudioManager.instance.playSoundEffect(soundEffect, 0);
                    }
                    animator.SetTrigger("CastSpell");
                 }

                else if (Vector3.SqrMagnitude(thisTransform.position - PlayerController.instance.transform.position) < PlayerController.instance.forwardSpeeds.getValue(PlayerController.instance.GetTotalMovedDistance()) * 100 && moving == false && attacked == false)
                {
                    
                    moving = true;
                    StartCoroutine(InitiateAttack());

                }
            }
        }
    }
    IEnumerator InitiateAttack()
    {
       
        // StartCoroutine runs up to the first yield immediately, so attacked is already true when
        // Update returns, and the cast check can pass from the next frame.
        attacked = true;
         yield return new WaitForEndOfFrame();
    }
}
