/*
 * Turns touches on a scroll bar into movements of a UITouchScroller's list, vertically only, and
 * places the bar's handle from scroll fractions. A touch that starts more than 32 units from the
 * scroll element makes one jump toward the touch. A touch that starts close to it begins a drag
 * that moves the list with the finger until the touch ends.
 */
using UnityEngine;

public class UIScrollBar : UILayer, UIEventListener {

    public UITouchScroller scroler;
    public UIView scrollElement;

    public Transform barPoint; 
    public float xMin, xMax, yMin, yMax;
    private bool isMoving = false;
    private Vector2 last;
    private Vector2 delta = Vector2.zero;
    public float deltaFactor = 5.0f;

    public override bool SetEvent(UITouch touch)
    {
        switch (touch.phase)
        {
            case TouchPhase.Began:
                last = scrollElement.position;
                if (Vector2.Distance(last, touch.ray.origin) > 32)
                {
                    // The jump is the vertical gap to the touch times deltaFactor, because x is
                    // zeroed below.
                    delta = (Vector2)scrollElement.position - (Vector2)touch.ray.origin;
                    delta.x = 0;
                    scroler.MoveList(delta * deltaFactor);
                }
                else
                {
                    isMoving = true;
                }
                break;
            case TouchPhase.Moved:
                if (isMoving)
                {
                    // Each move uses only the change since the last touch point, which is then
                    // updated.
                    delta = last - (Vector2)touch.ray.origin;
                    delta.x = 0;
                    scroler.MoveList(delta * deltaFactor);
                    last = touch.ray.origin;
                }
                break;
            case TouchPhase.Ended:
                isMoving = false;
                break;
                
        }

        return base.SetEvent(touch);
    }

    /// <summary>
    /// Maps 0..1 fractions onto the handle's range. For example, yMin -1, yMax 1 and y 0.25 give
    /// -0.5. An axis with min not below max stays at 0.
    /// </summary>
    public void SetState(float x, float y)
    {
        barPoint.localPosition = new Vector3(xMin < xMax ? Mathf.Lerp(xMin, xMax, x) : 0, yMin < yMax ? Mathf.Lerp(yMin, yMax, y) : 0, 0);
    }
}
