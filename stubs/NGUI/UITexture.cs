// Stand-in for NGUI's UITexture: a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
}
