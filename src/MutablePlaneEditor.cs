// uvAnchor: 0 = the plane is anchored at its left edge, otherwise at its right edge.
public class MutablePlaneEditor : PlaneEditor {
    public int uvAnchor;
}
