// Stand-in for NGUI's UISprite: a widget showing one named sprite of an atlas.
public class UISprite : UIBasicSprite
{
	public string spriteName;
}
