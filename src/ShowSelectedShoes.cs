using UnityEngine;

/// <summary>
/// Sits on the costume shop's shoes grid. Child i of the grid is shoes item i; the item worn
/// (StoreViewCustomCharacter's applied shoes) lights its "Glow" child, the others' glows go off.
/// </summary>
public class ShowSelectedShoes : MonoBehaviour
{
    public void GlowSelectedShoes()
    {
        int applied = StoreViewCustomCharacter.instance.GetCurrentAppliedShoes();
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
