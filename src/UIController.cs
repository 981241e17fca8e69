using UnityEngine;

// UIStatesController calls these around showing the screen that holds it.
public class UIController : MonoBehaviour {
    public virtual void ViewWillAppear() {
    }

    public virtual void ViewDidAppear() {
    }
}
