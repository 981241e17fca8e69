/*
 * Pairs a touch's phase with the world ray that UILayer.SetEvent overrides test against.
 */
using UnityEngine;

public class UITouch {
    public TouchPhase phase;
    public Ray ray;

    public UITouch(TouchPhase phase, Ray ray) {
        this.phase = phase;
        this.ray = ray;
    }
}
