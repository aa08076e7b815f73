/*
 * Follower that copies the player's position every frame, freezes its animator while the game is
 * paused, and plays left or right fly animations on the player's FlyStrafe event.
 * FlyFollowerProfile pairs a name with an animator and a linked prefab.
 */
using System;
using UnityEngine;

public class PlayerFlyFollower : MonoBehaviour
{
    public Animator animator;

    /// <summary>
    /// Subscribed on enable and removed on disable, so re-enabling does not add a second handler;
    /// PlayerController.instance must exist at both points.
    /// </summary>
    private void OnEnable()
    {
        PlayerController.instance.FlyStrafe += FlyStrafe;
    }

    private void OnDisable()
    {
        PlayerController.instance.FlyStrafe -= FlyStrafe;
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = PlayerController.instance.transform.position;

        if(GameManager.instance._gamePaused)
        {
            animator.speed = 0;
        }
        else
        {
            animator.speed = 1;
        }
    }

    
    public void FlyStrafe(bool right)
    {
        if(right)
        {
            animator.SetTrigger("FlyRight");
        }
        else
        {
            animator.SetTrigger("FlyLeft");
        }
    }
}

[Serializable]
public class FlyFollowerProfile
{
    public string name;
    public Animator animator;
    public GameObject linkedPrefab;
}
