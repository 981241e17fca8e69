/*
 * Hides and shows UI subtrees by switching renderers on or off, rechecking every renderer below,
 * inactive ones included, whenever one element's flag changes.
 */
using UnityEngine;

public class UIElement : MonoBehaviour {
    public int depth;
    bool shown = true;

    // Whether it is drawn: false when it or any UIElement above it is hidden.
    public virtual bool show {
        get { return Drawn(transform); }
        set {
            shown = value;
            // Each renderer is checked against its own ancestors, so showing a parent leaves the
            // renderers of a still-hidden child off.
            foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) {
                r.enabled = Drawn(r.transform);
            }
        }
    }

    public Vector3 position {
        get { return transform.position; }
        set { transform.position = value; }
    }

    static bool Drawn(Transform t) {
        for (; t != null; t = t.parent) {
            foreach (UIElement e in t.GetComponents<UIElement>()) {
                if (!e.shown) return false;
            }
        }
        return true;
    }
}
