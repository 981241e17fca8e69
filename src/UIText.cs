using UnityEngine;

// Its text shows at once on the TextMesh of its object.
public class UIText : UIElement {
    public string text {
        get { return GetComponent<TextMesh>().text; }
        set { GetComponent<TextMesh>().text = value; }
    }
}
