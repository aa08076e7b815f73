/*
 * Shrinks the panel once at start so it fits screens taller than the reference aspect ratio.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class PanelScaler : MonoBehaviour
{
    public Vector2 referenceRes=new Vector2(720f,1280);
    private float scale;
    // Use this for initialization
	void Start ()
	{
	    scale = referenceRes.x*Screen.height/(referenceRes.y*Screen.width);
        // For example, 1080x2400 gives 1.25 and a local scale of 0.8, while wider screens clamp to
        // 1 and are never enlarged.
        if (scale<1f)
	    {
	        scale = 1f;
	    }
        transform.localScale = Vector3.one/scale;
	}
}
