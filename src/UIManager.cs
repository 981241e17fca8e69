using System.Collections.Generic;
using UnityEngine;

// The menu's root: turns the mouse and touches into UITouch through its camera and gives each
// press, with its later phases, to the enabled, active UIEventListener under it of highest order
// that contains it. SetEvent's result is ignored, as UIEventListener says.
public class UIManager : MonoBehaviour {
    public Camera uiCamera;
    const int MOUSE_ID = -1;
    readonly Dictionary<int, UIEventListener> captured = new Dictionary<int, UIEventListener>();
    Vector3 lastMouse;

    void Update() {
        Camera cam = uiCamera ? uiCamera : GetComponent<Camera>();
        if (Input.touchCount > 0) {
            for (int i = 0; i < Input.touchCount; i++) {
                Touch t = Input.GetTouch(i);
                Dispatch(t.fingerId, t.phase, cam.ScreenPointToRay(t.position));
            }
            return;
        }
        Vector3 mouse = Input.mousePosition;
        Ray ray = cam.ScreenPointToRay(mouse);
        if (Input.GetMouseButtonDown(0)) {
            Dispatch(MOUSE_ID, TouchPhase.Began, ray);
        } else if (Input.GetMouseButton(0)) {
            Dispatch(MOUSE_ID, mouse != lastMouse ? TouchPhase.Moved : TouchPhase.Stationary, ray);
        }
        if (Input.GetMouseButtonUp(0)) {
            Dispatch(MOUSE_ID, TouchPhase.Ended, ray);
        }
        lastMouse = mouse;
    }

    void Dispatch(int id, TouchPhase phase, Ray ray) {
        UIEventListener target;
        if (phase == TouchPhase.Began) {
            target = captured[id] = Find(ray);
        } else if (!captured.TryGetValue(id, out target)) {
            return;
        }
        if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) {
            captured.Remove(id);
        }
        if (target as MonoBehaviour) {
            target.SetEvent(new UITouch(phase, ray));
        }
    }

    UIEventListener Find(Ray ray) {
        UIEventListener best = null;
        foreach (MonoBehaviour m in GetComponentsInChildren<MonoBehaviour>()) {
            UIEventListener l = m as UIEventListener;
            if (l != null && m.enabled && l.Contains(ray) && (best == null || l.order > best.order)) {
                best = l;
            }
        }
        return best;
    }
}
