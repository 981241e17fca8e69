using System.Collections.Generic;
using UnityEngine;

namespace renmeTec
{
    // small class for calcualting a mean average value of vector samples
    class MeanAverageVec
    {
        private readonly List<Vector3> _buffer;
        /// <summary>
        /// Holds at most this many samples, oldest at index 0, so dropping index 0 always removes
        /// the oldest.
        /// </summary>
        private readonly int _maxCount;

        public MeanAverageVec(int sample_count)
        {
            _maxCount = sample_count;
            _buffer = new List<Vector3>(_maxCount);
        }

        // reset sampling
        public void Reset()
        {
            _buffer.Clear();
        }

        // add a sample
        public void AddSample(Vector3 value)
        {
            // buffer full?
            if (_buffer.Count >= _maxCount) { _buffer.RemoveAt(0); } // remove first
            // add new to buffer end
            _buffer.Add(value);
        }

        // return the calculated mean average
        public Vector3 Get()
        {
            // no samples
            if (_buffer.Count == 0) { return Vector3.zero; }

            // calculate sum of all samples
            Vector3 sum = Vector3.zero;
            // The sum is rebuilt on every Get, so cost grows with the count.
            for (int i = 0; i < _buffer.Count; i++) { sum += _buffer[i]; }

            // return mean average
            return sum / _buffer.Count;
        }
    }

    // small class for calcualting a mean average value of float samples
    class MeanAverageF
    {
        private readonly List<float> _buffer;
        private readonly int _maxCount;

        public MeanAverageF(int sample_count)
        {
            _maxCount = sample_count;
            // A negative sample_count makes this List constructor throw. With zero, the first
            // AddSample calls RemoveAt(0) on an empty list and throws, so callers need at least 1.
            _buffer = new List<float>(_maxCount);
        }

        // reset sampling
        public void Reset()
        {
            _buffer.Clear();
        }

        // add a sample
        public void AddSample(float value)
        {
            // buffer full?
            if (_buffer.Count >= _maxCount) { _buffer.RemoveAt(0); } // remove first
            // add new to buffer end
            _buffer.Add(value);
        }

        // return the calculated mean average
        public float Get()
        {
            // no samples
            if (_buffer.Count == 0) { return 0.0f; }

            // calculate sum of all samples
            float sum = 0.0f;
            // Divides by the current count, not _maxCount, so a part-filled buffer still gives a
            // true mean. With _maxCount 3 and samples 1, 2, 3 the mean is 2; adding 6 drops the 1,
            // giving (2+3+6)/3 ≈ 3.67.
            for (int i = 0; i < _buffer.Count; i++) { sum += _buffer[i]; }

            // return mean average
            return sum / _buffer.Count;
        }
    }

} // renmeTec
