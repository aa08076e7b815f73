/*
 * Turns a quick, mostly horizontal touch flick into press and click events that UICamera.Notify
 * sends to this component's own GameObject. On frames with touches, unless UI input has focus, it
 * records the start time and position of a touch that began as the only finger. When that touch
 * ends, it checks the time taken and the distance moved. A flick under 0.5 seconds and over 50
 * pixels whose horizontal part is larger sends OnPress false, then OnClick once per press. Other
 * endings send nothing.
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
    /// <summary>
    /// These hold the start of the touch that began while it was the only finger.
    /// </summary>
    Vector2 fingerStartPos = Vector2.zero;

    bool isSwipe = false;
    float fingerStartTime = 0.0f;

    /// <summary>
    /// The distance is in screen pixels from touch.position, and the time is in seconds.
    /// </summary>
    float minSwipeDist = 50f;
    float maxSwipeTime = 0.5f;

    private GameObject go;
    /// <summary>
    /// Each touch start sets this flag and each click clears it, so a press yields at most one
    /// OnClick.
    /// </summary>
    private bool mPress = false;

    void OnEnable()
    {
        go = this.gameObject;
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            // While a UI input has focus, swipe tracking stops for the frame.
            if (UICamera.inputHasFocus) return;
            UICamera.currentTouch = UICamera.controller;
            UICamera.currentScheme = UICamera.ControlScheme.Touch;
            UICamera.currentTouch.current = this.gameObject;
            UICamera.currentTouch.current = null;
            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        {
                            // A finger that comes down beside another keeps the first one's start.
                            if (Input.touchCount == 1)
                            {
                                isSwipe = true;
                                fingerStartTime = Time.time;
                                fingerStartPos = touch.position;
                            }
                            mPress = true;
                            // OnPress true is sent on every touch start, including a second
                            // finger.
                            UICamera.Notify(go, "OnPress", true);
                            break;
                        }
                    case TouchPhase.Canceled:

                        {
                            // A cancelled touch drops the swipe, so its end sends nothing.
                            isSwipe = false;
                            break;
                        }
                    case TouchPhase.Ended:

                        {
                            float gestureTime = Time.time - fingerStartTime;
                            // Example: a start at (100,200) and an end at (180,210) after 0.3 s
                            // give a distance of about 80.6, over 50 and under 0.5 s, with |x| 80
                            // over |y| 10, so it is read as right.
                            float gestureDist = (touch.position - fingerStartPos).magnitude;

                            if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                            {
                                Vector2 direction = touch.position - fingerStartPos;
                                Vector2 swipeType = Vector2.zero;

                                // Equal components count as vertical, and a vertical swipe leaves
                                // swipeType.x at 0, so no event is sent.
                                if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                                {
                                    swipeType = Vector2.right * Mathf.Sign(direction.x);
                                }
                                else
                                {
                                    swipeType = Vector2.up * Mathf.Sign(direction.y);
                                }

                                if (swipeType.x != 0.0f)
                                {
                                    if (swipeType.x > 0.0f)
                                    {
                                        // moving right
                                        UICamera.Notify(go, "OnPress", false);
                                        if (mPress)
                                        {
                                            UICamera.Notify(go, "OnClick", null);
                                            mPress = false;
                                        }
                                    }
                                    else
                                    {
                                        // moving left
                                        UICamera.Notify(go, "OnPress", false);
                                        if (mPress)
                                        {
                                            UICamera.Notify(go, "OnClick", null);
                                            mPress = false;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                }
                // The current target is cleared after each touch is handled.
                UICamera.currentTouch.current = null;
            }
        }
    }
}
