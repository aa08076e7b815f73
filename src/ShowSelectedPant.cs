using UnityEngine;

/// <summary>
/// Sits on the costume shop's pant grid. Child i of the grid is pant item i; the item worn
/// (StoreViewCustomCharacter's applied pant) lights its "Glow" child, the others' glows go off.
/// </summary>
public class ShowSelectedPant : MonoBehaviour
{
    public void GlowSelectedPant()
    {
        int applied = StoreViewCustomCharacter.instance.GetCurrentAppliedPant();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform glow = transform.GetChild(i).Find("Glow");
            if (glow != null)
            {
                glow.gameObject.SetActive(i == applied);
            }
        }
    }
}
