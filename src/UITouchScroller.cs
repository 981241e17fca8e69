/*
 * Scrolls a child transform within fixed bounds by touch drag and mouse wheel, with momentum after
 * release. Moved touches move the list by the scaled change in touch position and keep that change
 * as delta. After Ended, Update keeps applying delta and shrinks it each frame. Update also
 * reports the current position as 0..1 fractions to an optional scroll bar.
 */
using UnityEngine;

public class UITouchScroller :UILayer, UIEventListener{

    public Transform elements;

    public float xScale = 1, yScale = 1;

    public float xBoundsMin, xBoundsMax, yBoundsMin, yBoundsMax;

    public UIScrollBar scrollBar;

    private Vector2 last;

    private bool ended = false;
    private Vector2 delta;
    public float mouseWheelFactor = 5.0f;
    public float scrollFade = 0.1f;
    
    public override bool SetEvent(UITouch touch)
    {
        switch (touch.phase)
        {
            case TouchPhase.Began:
                this.last = touch.ray.origin; ended = false;
                break;
            case TouchPhase.Moved:
                // The list moves opposite to the finger, scaled per axis by xScale and yScale.
                this.delta = new Vector2((this.last.x - touch.ray.origin.x) * xScale, (this.last.y- touch.ray.origin.y) * yScale);
                MoveList(delta);
                this.last = touch.ray.origin;
                
                break;
            case TouchPhase.Ended:
                ended = true;
                break;
        }

        return base.SetEvent(touch);
    }

    void Update()
    {
        // The camera is shown only while the inherited show flag is set.
        GetComponent<Camera>().enabled = show;

        if (delta.magnitude > 0.2f && ended)
        {
            MoveList(delta);
            // Shrinks by scrollFade each frame. From a delta of length 1 at 0.1, the length stays
            // above 0.2 for 16 moves (0.9^16 is about 0.185).
            delta = delta * (1 - scrollFade);
        }else
        {
            // Once momentum has faded, or if there was none, the released state is cleared.
            ended = false;
        }

        float x = (elements.localPosition.x - xBoundsMin) / (xBoundsMax - xBoundsMin);
        // y is inverted, so the top bound gives a fraction of 0.
        float y = 1 - (elements.localPosition.y - yBoundsMin) / (yBoundsMax - yBoundsMin);

        if (scrollBar)
        {
            scrollBar.SetState(x, y);
        }
    }

    public void MoveList(Vector2 delta)
    {
        // Clamping to the bounds keeps the list from moving past its ends.
        Vector3 pos = new Vector3(Mathf.Clamp(elements.localPosition.x + delta.x, xBoundsMin, xBoundsMax), Mathf.Clamp(elements.localPosition.y + delta.y, yBoundsMin, yBoundsMax), elements.localPosition.z);
        elements.localPosition = pos;
    }

    void OnGUI()
    {
        if (Event.current.type == EventType.ScrollWheel)
        {
            // The wheel sets delta too, so the momentum in Update can reuse it.
            delta = Event.current.delta * mouseWheelFactor;
            delta.x = 0;
            MoveList(delta);

        }
    }

}
