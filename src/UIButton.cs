/*
 * Turns the Began, Ended and Canceled phases of the touches it receives into a pressed flag and a
 * click callback; state derives from that flag and from disable.
 */
using System;
using UnityEngine;

// Clicks when pressed and released inside while enabled and not disabled.
public class UIButton : UILayer, UIEventListener {
    public enum State { Normal, Pressed, Disabled }

    public Action<UIButton> onClicked;
    public bool disable;
    bool pressed;

    public State state {
        get { return disable ? State.Disabled : pressed ? State.Pressed : State.Normal; }
    }

    public override bool SetEvent(UITouch touch) {
        switch (touch.phase) {
            case TouchPhase.Began:
                // A press that starts while disabled never clicks, even if disable is cleared
                // before the touch ends; one that starts enabled fails if disable is set by the
                // end.
                pressed = !disable;
                break;
            case TouchPhase.Ended:
                if (pressed && enabled && !disable && Contains(touch.ray) && onClicked != null) {
                    onClicked(this);
                }
                pressed = false;
                break;
            case TouchPhase.Canceled:
                pressed = false;
                break;
        }
        // It claims every touch, whatever its phase or position.
        return true;
    }
}
