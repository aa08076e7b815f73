using UnityEngine;

[RequireComponent(typeof(AppearanceProbability))]
[RequireComponent(typeof(AppearanceRules))]
public class Collectible : CollidableObject
{
    public CollectibleType collectibleType;    

    /// <summary>
    /// Only the player collects it, once: it then goes back to its pool (the enemy running behind
    /// in the same lane would otherwise count it again).
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != LayerMask.NameToLayer("Player"))
            return;
        switch (this.collectibleType)
        {
            case CollectibleType.Revive:   
                // add to the player's currency wallet
                DataManager.instance.addToCurrency(1);

                // add to the current level's total premium coins
                DataManager.instance.setLevelPremiumCoins(1);

                // play collection sound effect
                if (DataManager.instance.getSFXState() == true)
                {
                    AudioManager.instance.playSoundEffect(SoundEffects.Collectable_Token, 0);
                }
                break;            

            case CollectibleType.MysteryBox:
                // The saved mystery box count is read and written back one higher.
                DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() + 1);
                if (DataManager.instance.getSFXState() == true)
                {
                    AudioManager.instance.playSoundEffect(SoundEffects.SafeBox, 0);
                }
                break;   
            // Cap pickups have no effect here, and unknown types fall through to default.
            case CollectibleType.Cap:
                
                break;         

            default:
                break;

        }
        deactivate();
    }


}
