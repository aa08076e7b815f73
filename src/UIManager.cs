using UnityEngine;

/// <summary>
/// Holds the black tint laid over the game behind dialogs (revive, not-enough-currency).
/// </summary>
public class UIManager : MBSingleton<UIManager>
{
    public GameObject blackTilt;

    public void SetActiveBlackTilt(bool state)
    {
        if (blackTilt != null && blackTilt.activeSelf != state)
        {
            blackTilt.SetActive(state);
        }
    }
}
