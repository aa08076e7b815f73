/*
 * Branded pickup: each time it is enabled it takes an index from the branding manager, shows that
 * index's mesh and plays that index's effect. When the player touches it, it hides itself, plays
 * the collected effect for the same index and adds to the branding manager's shared count.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdItemObject : CollidableObject
{
    private int playerLayer;

    int AdItemIndex;
    public GameObject collectibleObj;

    public List<ParticleSystem> adParticleObjects;

    public override void init()
    {
        base.init();
        this.objectType = ObjectType.FestivalItem;
    }

    public override void Awake()
    {
        base.Awake();
        this.playerLayer = LayerMask.NameToLayer("Player");
    }
    public override void OnEnable()
    {
        AdItemIndex = GameManager.instance.brandingManager.GetBrandingItemIndex;
        collectibleObj.GetComponent<MeshFilter>().mesh = GameManager.instance.brandingManager.GetNextMesh(AdItemIndex);

        // The call is made by method name after 0.1 seconds, so renaming PlayAdItemVFS stops the
        // effect without any compile error.
        Invoke("PlayAdItemVFS", 0.1f);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == playerLayer)
        {
            this.gameObject.SetActive(false);

            PlayerController.instance.PlayAdItemCollectedParticle(true, AdItemIndex);

            GameManager.instance.brandingManager.brandingItemCollected += 1;
            // With collectionTarget 5, the 5th, 10th and 15th pickups play the splash and clear
            // the obstacles ahead; other pickups only add to the count.
            if(GameManager.instance.brandingManager.brandingItemCollected % GameManager.instance.brandingManager.collectionTarget == 0)
            {
                GameManager.instance.PlayFruitSplash();
                GameManager.instance.ClearFrontObstacles();
            }
        }
    }

    void PlayAdItemVFS()
    {
        for (int i = 0; i < adParticleObjects.Count; i++)
        {
            // Only the particle system at AdItemIndex is shown and played, and every other one is
            // hidden and stopped.
            if(i == AdItemIndex)
            {
                adParticleObjects[i].gameObject.SetActive(true);
                adParticleObjects[i].Play();
            }
            else
            {
                adParticleObjects[i].gameObject.SetActive(false);
                adParticleObjects[i].Stop();
            }    
        }
    }
}
