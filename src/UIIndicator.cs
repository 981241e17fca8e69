// Shows child number state (active) and hides the others.
public class UIIndicator : UIElement {
    public int state { get; private set; }

    public void SetState(int i) {
        state = i;
        for (int c = 0; c < transform.childCount; c++) {
            transform.GetChild(c).gameObject.SetActive(c == i);
        }
    }
}
