/*
 * Every time seconds, forces a garbage collection and unloads unused assets. The countdown
 * restarts from time after each run, and the first run waits a full period.
 */
using UnityEngine;
using System;

public class GarbageHelper : MonoBehaviour {
    public float time;
    float timer;

    void Start() {
        timer = time;
    }

    void Update() {
        timer -= Time.deltaTime;
        if (timer <= 0) {
            timer = time;
            GC.Collect();
            Resources.UnloadUnusedAssets();
        }
    }
}
