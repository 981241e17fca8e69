using UnityEngine;

// The fill is the bar object's own x scale (its pivot sits at the anchored edge).
public class UIProgressBar : UIElement {
    float fill;

    public float progress {
        get { return fill; }
        set {
            fill = Mathf.Clamp01(value);
            Vector3 s = transform.localScale;
            s.x = fill;
            transform.localScale = s;
        }
    }
}
