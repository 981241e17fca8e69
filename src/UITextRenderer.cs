using UnityEngine;

// Its text shows on the TextMesh of its object when Render is called.
public class UITextRenderer : UIElement {
    public string text;
    public UIFont font;

    public void Render() {
        GetComponent<TextMesh>().text = text;
    }
}
