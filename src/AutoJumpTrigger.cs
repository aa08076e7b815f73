/*
 * Trigger volume that launches the player with its configured jump velocity and jumper type, and
 * forces the enemy to jump on trampolines.
 */
using UnityEngine;

public class AutoJumpTrigger : MonoBehaviour {

    public AutoJumperType jumperType;
    public float jumpHeight;
    public float jumpVelocity;
    public float minDistance;
    public float midDistance;
    public float maxDistance;
    public bool draw;

    const int gravity = 30, segments = 30, minSpeed = 17, midSpeed = 20, maxSpeed = 23;

	void OnTriggerEnter (Collider other) 
	{
		if (other.CompareTag ("Player")) 
		{
			PlayerController.instance.AutoJump (false, jumpVelocity, jumperType);
		} 
		// AI objects react only to trampoline jumpers; other jumper types leave them alone.
		if (other.CompareTag ("AI") && jumperType == AutoJumperType.Trampoline)
			GameManager.instance.enemy.ForcedJump ();	
	}
}
