/*
 * Extends the click button with a scale tween: pressing grows scaleTarget toward scale, releasing
 * returns it to the scale captured in Awake, and with dragCancel a drag while held shrinks it back
 * early.
 */
using System.Collections;
using UnityEngine;

public class PanelInputButtonScale : PanelInputButton {
    public GameObject scaleTarget;
    public Vector3 scale = new Vector3(1.1f, 1.1f, 1.1f);
    public float scaleTime = 0.1f;
    public bool dragCancel = false;

    Vector3 scaleInit;
    bool scaleActive = false;
                  
    void Awake () {
        scaleInit = (scaleTarget != null) ? scaleTarget.transform.localScale : transform.localScale;
    }

    protected override void OnPress(bool press)
    {
        if (scaleTarget != null)
            TweenScale.Begin(scaleTarget, scaleTime, (press) ? scale : scaleInit);
        scaleActive = press;
    }

    void OnDrag (Vector2 delta)
    {
        if (dragCancel && scaleActive && (scaleTarget != null))
        {
            TweenScale.Begin(scaleTarget, 0.25f, scaleInit);
            scaleActive = false;
        }
    }

    public IEnumerator ShowScaleCTA()
    {
        if (scaleTarget != null)
        {
            // Doubles the configured scale for a call-to-action pulse: with the defaults it grows
            // to 2.2, then returns to the initial scale after scaleTime.
            TweenScale.Begin(scaleTarget, scaleTime, 2*scale);
            yield return new WaitForSeconds(scaleTime);
            TweenScale.Begin(scaleTarget, scaleTime, scaleInit);
        }
        yield return 0;
    }
}
