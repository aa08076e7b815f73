using UnityEngine;

/// <summary>
/// Sits on the costume shop's shirt grid. Child i of the grid is shirt item i; the item worn
/// (StoreViewCustomCharacter's applied shirt) lights its "Glow" child, the others' glows go off.
/// </summary>
public class ShowSelectedShirt : MonoBehaviour
{
    public void GlowSelectedShirt()
    {
        int applied = StoreViewCustomCharacter.instance.GetCurrentAppliedShirt();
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
