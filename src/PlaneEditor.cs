using UnityEngine;

// A plane of the given size; alpha is its material colour's alpha.
public class PlaneEditor : MonoBehaviour {
    public Vector2 size;

    public float alpha {
        get { return GetComponent<Renderer>().material.color.a; }
        set {
            Renderer r = GetComponent<Renderer>();
            Color c = r.material.color;
            c.a = value;
            r.material.color = c;
        }
    }
}
