/*
 * Serializable data holder linking a festival to its UI fill bar sprites, image, label, holder
 * object and size limits.
 */
using UnityEngine;

[System.Serializable]
public class FestFillObject
{
    public string name;
    public Festival festival;
    public UISprite fillBar;
    public UISprite fillBG;
    public UISprite festImage;
    public UILabel collectionLabel;
    public GameObject fillObjectHolder;

    public int marginMax;
    public int marginMin;
    public int heightMax;
    public int heightMin;
}
