// Stand-in for NGUI's UIWidget: the base of everything NGUI draws (colour, alpha, size).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	/// <summary>Alpha is the colour's own alpha, as in NGUI.</summary>
	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}
