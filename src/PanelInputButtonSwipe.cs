/*
 * Adds horizontal swipe detection to the scaling button: drag x-deltas are summed from the moment
 * of press and, once the total passes swipeThreshold either way, one direction message is sent for
 * that press.
 */
using UnityEngine;

public class PanelInputButtonSwipe : PanelInputButtonScale {
  public string swipeFunction;
  public float swipeThreshold = 250f;

  private bool swipeActive = false;
  private float swipeDist;
  private Vector3 swipePos = Vector3.zero;
	
  protected override void OnPress (bool press)
  {
    base.OnPress(press);
		
    swipeActive = press;
    if (swipeActive)
    {
      swipePos = UICamera.currentTouch.pos;
      swipeDist = 0;
    }
  }
  
  protected virtual void OnDrag(Vector2 drag)
  {
    if (swipeActive)
    {
      swipeDist += drag.x;
		
      // For example, deltas of 120, 90 and 50 sum to 260, which is at least 250, so 1 is sent and
      // later drags are ignored until the next press.
      if (swipeDist >= swipeThreshold || swipeDist <= -swipeThreshold)
      {
        SendSwipe((swipeDist > 0) ? 1 : -1);
        swipeActive = false;
      }
    }
  }

  protected virtual void SendSwipe(int dir)
  {
    if (string.IsNullOrEmpty(swipeFunction))
      return;
    if (inputTarget == null)
      inputTarget = gameObject;
    inputTarget.SendMessage(swipeFunction, dir, SendMessageOptions.DontRequireReceiver);
  }
}
