/*
 * Shows either a "free" label or a tap-to-spin label on the spin button, depending on
 * SpinWheelTimer, and scrolls the tap-to-spin label leftward in an endless loop. UpdateState runs
 * on each enable; Update moves the label every frame while it is enabled.
 */
using UnityEngine;

public class FreeSpinBtnStateManager : MonoBehaviour
{
    public UILabel FreeLable;
    public UILabel TapToSpinLabel;
    public UISprite TapToSpinBg;
    public float _scrollSpeed = 40f;

    // Use this for initialization
    void Start()
    {

    }


    private void OnEnable()
    {
        UpdateState();
    }

    public void UpdateState()
    {
        // Reading the remaining time refreshes bIsFreeSpinAvail first.
        string remaining = SpinWheelTimer.Instance.RemainingTime;
        if (SpinWheelTimer.Instance.bIsFreeSpinAvail)
        {
            FreeLable.enabled = false;
            TapToSpinLabel.enabled = true;
            TapToSpinBg.enabled = true;
        }
        else
        {
            FreeLable.enabled = true;
            TapToSpinBg.enabled = false;
            TapToSpinLabel.enabled = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (TapToSpinLabel.enabled || TapToSpinLabel.isActiveAndEnabled)
        {
            // While x is in (−184, 134], the label moves toward −185 at _scrollSpeed units per
            // second. Once it passes −184 it jumps back to 134, giving a right-to-left loop. A
            // label that starts outside that range snaps to 134 on the next frame.
            if (TapToSpinLabel.transform.localPosition.x <= 134f && TapToSpinLabel.transform.localPosition.x > -184f)
            {
                TapToSpinLabel.transform.localPosition = Vector3.MoveTowards(TapToSpinLabel.transform.localPosition, new Vector3(-185f, TapToSpinLabel.transform.localPosition.y, TapToSpinLabel.transform.localPosition.z), Time.deltaTime * _scrollSpeed);
            }
            else
            {
                TapToSpinLabel.transform.localPosition = new Vector3(134f, TapToSpinLabel.transform.localPosition.y, TapToSpinLabel.transform.localPosition.z);
            }
        }
    }
}
