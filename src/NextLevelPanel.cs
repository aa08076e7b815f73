/*
 * On enable, sets the NextLevel button's click type to LevelNextNext.
 */
using UnityEngine;

public class NextLevelPanel : MonoBehaviour
{
    public GUIClickEventReceiver NextLevel;

	// Use this for initialization
	void Start ()
	{
	}

    void OnEnable()
    {
        NextLevel.clickType = ClickType.LevelNextNext;
    }
}
