/*
 * Swings the object's local rotation back and forth around one axis, between minus and plus half
 * of a randomized angle range, centred on the rotation held when play runs. Start picks the axis
 * vector and may call play, which arms the swing. Update then moves the angle each frame and
 * reverses at each limit. The stop method halts it by zeroing the internal speed, which both play
 * and Update check.
 */
using System;
using UnityEngine;

internal class ttPingPongRotate : MonoBehaviour
{
    public enum Axis
    {
        axisX,
        axisY,
        axisZ
    }

    public float angleRange = 30f;

    public float angleRangeRandom;

    public bool autostart = true;

    private float _angle;

    private float _angleMax;

    private Vector3 _axis = Vector3.forward;

    private float _dir = 1f;

    private float _speed;

    private Quaternion _startRotation;

    public Axis axis = Axis.axisZ;

    public System.Action<ttRotate> OnEnd;

    public bool randomStart;

    public float speed = 1f;

    public bool updateWhilePaused;

    private void Start()
    {
        switch (axis)
        {
            case Axis.axisX:
                this._axis = Vector3.left;
                break;

            case Axis.axisY:
                this._axis = Vector3.up;
                break;

            case Axis.axisZ:
                this._axis = Vector3.forward;
                break;


        }

        if (autostart)
        {
            play();
        }
    }

    public void play()
    {
        // A nonzero _speed means a swing is running, so repeated play calls don't recapture the
        // centre rotation. A public speed of 0 leaves the swing idle.
        if (_speed == 0f)
        {
            this._startRotation = transform.localRotation;
            this._speed = speed;
            this._angle = 0f;
            this._dir = 1f;
            // With angleRange 30 and angleRangeRandom 10, the full sweep is 25 to 35 degrees, so
            // the limits fall between ±12.5 and ±17.5.
            this._angleMax = angleRange + UnityEngine.Random.Range(-angleRangeRandom * 0.5f, angleRangeRandom * 0.5f);
            if (randomStart)
            {
                this._angle = UnityEngine.Random.Range(-_angleMax * 0.5f, _angleMax * 0.5f);
                transform.localRotation = _startRotation * Quaternion.AngleAxis(_angle, _axis);
            }
        }
    }

    public void stop()
    {
        this._speed = 0f;
    }

    private void Update()
    {
        if (_speed == 0f)
            return;

        float deltaTime = updateWhilePaused
                              ? Time.deltaTime
                              : renmeTec.GameTime.deltaTime;

        float angleSpeed = _dir * _speed;

        // AngleAxis takes degrees, so speed 1 moves about 6.28 degrees per second.
        this._angle += angleSpeed * (2 * Mathf.PI) * deltaTime;

        if (angleSpeed > 0f)
        {
            // An overshooting frame is clamped to the limit, so the swing never passes it.
            if (_angle >= _angleMax * 0.5f)
            {
                transform.localRotation = _startRotation * Quaternion.AngleAxis(_angleMax * 0.5f, _axis);
                this._dir = -1f;
                this._angle = _angleMax * 0.5f;
            }
        }
        else
        {
            if (_angle <= -_angleMax * 0.5f)
            {
                transform.localRotation = _startRotation * Quaternion.AngleAxis(-_angleMax * 0.5f, _axis);
                this._dir = 1f;
                this._angle = -_angleMax * 0.5f;
            }
        }

        // The angle is always applied relative to _startRotation, so the rotation doesn't drift
        // over many swings.
        transform.localRotation = _startRotation * Quaternion.AngleAxis(_angle, _axis);
    }
}
