/*
 * A UIElement with a rectangle centred on its world position, which hit-tests a touch ray by its
 * origin's x and y alone; the base SetEvent ignores every touch.
 */
using UnityEngine;

public class UILayer : UIElement {
    public Vector2 size;

    public Rect bound {
        get { return new Rect(position.x - size.x / 2, position.y - size.y / 2, size.x, size.y); }
    }

    public int order {
        get { return depth; }
    }

    public bool Contains(Ray ray) {
        return show && bound.Contains(ray.origin);
    }

    public virtual bool SetEvent(UITouch touch) {
        return false;
    }
}
