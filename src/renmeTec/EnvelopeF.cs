using System;

namespace renmeTec {
    /// <summary>
    /// A float that moves linearly to a target over a set time and stops exactly on it.
    /// </summary>
    public class EnvelopeF {
        float _value;
        float _target;
        float _speed;

        public EnvelopeF(float start) {
            _value = _target = start;
        }

        public float Get() {
            return _value;
        }

        public void Set(float v) {
            _value = _target = v;
        }

        public void SetWithTime(float target, float seconds) {
            if(seconds <= 0.0F) { Set(target); return; }
            _target = target;
            _speed = Math.Abs(target - _value) / seconds;
        }

        public void TimePass(float dt) {
            float step = _speed * dt;
            if(Math.Abs(_target - _value) <= step) _value = _target;
            else _value += _target > _value ? step : -step;
        }
    }
}
