/*
 * Lets one touch drive two NGUI scroll views. A press is forwarded to both, and the first drag
 * picks one by comparing horizontal and vertical travel from the press point. The other view is
 * released, so only the chosen one follows later drags until the press ends.
 */
using UnityEngine;

public class PanelInputScrollMulti : MonoBehaviour {
  public UIScrollView scrollViewHorizontal;
  public UIScrollView scrollViewVertical;

  private UIScrollView mScroll;
  private bool mPressed = false;
  private bool mDragHorizontal = false;
  private Vector3 mDragStart;

  private void OnDisable ()
  {
    // A press still held when the component is disabled is released on both views.
    if (mPressed )
    {
      scrollViewHorizontal.Press(false);
      scrollViewVertical.Press(false);
    }
    mScroll = null;
  }

  private void OnPress (bool pressed)
  {
    if (!enabled || !NGUITools.GetActive(this))
      return;
    
    mPressed = pressed;
    if (pressed)
    {
      mDragStart = UICamera.currentTouch.pos;
      scrollViewHorizontal.Press(true);
      scrollViewVertical.Press(true);
      return;
    }
        
    // After a drag the unchosen view was already released, so only the chosen one needs releasing;
    // with no drag both are released.
    if (mScroll)
    {
      if (mDragHorizontal)
        scrollViewHorizontal.Press(false);
      else
        scrollViewVertical.Press(false);
      mScroll = null;
      mDragHorizontal = false;
    }
    else
    {
      scrollViewHorizontal.Press(false);
      scrollViewVertical.Press(false);
    }
  }

  private void OnDrag (Vector2 delta)
  {
    if (enabled && NGUITools.GetActive(this))
    {
      if (mScroll) mScroll.Drag();
      else
      {
        Vector3 touchPos = UICamera.currentTouch.pos;
        float absX = Mathf.Abs(touchPos.x - mDragStart.x);
        float absY = Mathf.Abs(touchPos.y - mDragStart.y);

        // Ties go horizontal; travel of (30, 10) picks horizontal. The drag event that makes the
        // choice does not itself call Drag.
        if (absX >= absY)
        {
          mScroll = scrollViewHorizontal;
          scrollViewVertical.Press(false);
          mDragHorizontal = true;
        }
        else
        {
          mScroll = scrollViewVertical;
          scrollViewHorizontal.Press(false);
          mDragHorizontal = false;
        }
      }
    }
  }
}
