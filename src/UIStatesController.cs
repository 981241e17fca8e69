/*
 * Hides every screen at Start, then keeps one shown; on each switch, every UIController under the
 * new screen gets ViewWillAppear before it shows and ViewDidAppear after.
 */
using UnityEngine;

// Shows one of its screens at a time, by name; the default one at Start.
public class UIStatesController : MonoBehaviour {
    public UIElement[] states;
    public int defaultStateIndex;
    UIElement current;

    void Start() {
        foreach (UIElement s in states) {
            s.show = false;
        }
        // defaultStateIndex must be a valid index into states, or Start throws.
        Show(states[defaultStateIndex]);
    }

    public void Show(string name) {
        foreach (UIElement s in states) {
            // With duplicate names the first in the array wins; an unknown name logs an error and
            // keeps the current screen shown.
            if (s.name == name) {
                Show(s);
                return;
            }
        }
        Debug.LogError("UIStatesController: no screen " + name);
    }

    void Show(UIElement screen) {
        if (current) {
            current.show = false;
        }
        current = screen;
        UIController[] controllers = screen.GetComponentsInChildren<UIController>();
        foreach (UIController c in controllers) {
            c.ViewWillAppear();
        }
        screen.show = true;
        foreach (UIController c in controllers) {
            c.ViewDidAppear();
        }
    }
}
