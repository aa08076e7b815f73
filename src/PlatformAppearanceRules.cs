/*
 * Spawn rule for platforms that adds section-transition checks to the base appearance rules, using
 * the PlatformObject that init fetches from the same object.
 */
using UnityEngine;

public class PlatformAppearanceRules : AppearanceRules
{
    private PlatformObject platformObject;

    public override void init()
    {
        base.init();

        this.platformObject = GetComponent<PlatformObject>();
    }

    public override bool canSpawnObject(float distance, ObjectSpawnData spawnData)
    {
        if (base.canSpawnObject(distance, spawnData) == false)
        {
            return false;
        }  

        // A transition spawn accepts only transition platforms; one with an empty fromSection list
        // fits any transition.
        if (spawnData.sectionTransition == true)
        {
            if (this.platformObject.sectionTransition == true)
            {
                if (this.platformObject.fromSection.Count == 0)
                {
                    return true;
                }
                else
                {
                    // fromSection and toSection are read as pairs by index, so toSection needs as
                    // many entries; a pair matches prevSection followed by section.
                    for (int i = 0; i < this.platformObject.fromSection.Count; i++)
                    {
                        if (this.platformObject.fromSection[i] == spawnData.prevSection && this.platformObject.toSection[i] == spawnData.section)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        else
        {
            // Outside a transition, transition platforms are refused and every other platform
            // passes.
            if (this.platformObject.sectionTransition == true)
            {
                return false;
            }
        }

        return true;
    }
}
