/*
 * Spins the object about its up axis at maxSpeed scaled by an envelope value, and shows one of
 * three images chosen by that value; StartAnim targets 1 (at once when instant) and StopAnim
 * targets 0.
 */
using UnityEngine;

public class HeliRotor : MonoBehaviour {

    public float rotateChangeTime = 3.0f;
    public float maxSpeed = 1200f;

    public GameObject[] images;

    renmeTec.EnvelopeF _animK = new renmeTec.EnvelopeF(0.0f);
    public bool IsFullRotated { get { return _animK.Get() == 1.0f; } }

    void Start() 
    {
        UpdateImage();
    }

    void UpdateImage()
    {
        float k = _animK.Get();
        // Image 0 below 0.8, image 1 below 0.9, otherwise image 2; images needs at least three
        // entries.
        int index = 2;
        if (k < 0.8f)
            index = 0;
        else if (k < 0.9f)
            index = 1;

        for (int i = 0; i < 3; ++i)
            images[i].SetActive(i == index);
    }

    public void StartAnim(bool instant)
    {
        if (!instant)
            _animK.SetWithTime(1.0f, rotateChangeTime);
        else
            _animK.Set(1.0f);
        UpdateImage();
    }

    public void StopAnim()
    {
        _animK.SetWithTime(0.0f, rotateChangeTime);
        UpdateImage();
    }

    void Update()
    {
        float dt = Time.deltaTime;
        _animK.TimePass(dt);
        UpdateImage();
        // At value 1 and 60 fps, a maxSpeed of 1200 gives a -20 degree turn per frame.
        float dAngle = -maxSpeed * _animK.Get() * dt;
        transform.localRotation = transform.localRotation * Quaternion.AngleAxis(dAngle, Vector3.up);
    }
}
