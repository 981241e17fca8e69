/*
 * Stores a weight and shows it by sliding the texture vertically: 0 gives offset 0.5, and 1 gives
 * 1.0.
 */
using UnityEngine;

public class Meter : MonoBehaviour {
    public float currentWeight;

    public void UpdateMeter(float weight) {
        currentWeight = weight;
        var off = new Vector2(0, weight * 0.5f + 0.5f);
        GetComponent<Renderer>().material.mainTextureOffset = off;
    }
}
