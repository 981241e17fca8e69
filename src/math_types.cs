/*
 * Serializable integer and float min–max ranges; each query first swaps min and max if they are
 * reversed, then measures, tests, clamps, interpolates or samples within the bounds.
 */
using System;
using UnityEngine;

#pragma warning disable 0660, 0661

[Serializable]
public struct Range {
    public int     min;
    public int     max;

    public Range(int from, int to) {
        this.min = from;
        this.max = to;
        Normalize();
    }

    public int      length {
        get {
            Normalize();
            // Counts both ends inclusively, so min 2 and max 5 give 4.
            return Mathf.Abs(max - min + 1);
        }
    }

    public bool     isZero {
        get {
            // True only when both bounds are zero.
            return min == 0 && min == max;
        }
    }

    public void     Normalize() {
        if(min > max) {
            int     m = min;
            min = max;
            max = m;
        }
    }

    public bool     IsInRange(int x) {
        Normalize();
        return (x >= min && x <= max);
    }

    /// <summary>
    /// Интерполит между минимумом и максимумом
    /// </summary>
    /// <param name="k">[0, 1]. Значания кламиируются!</param>
    /// <returns>Возвращает интерполированное ззначение [min, max]</returns>
    public float    Lerp(float k) {
        Normalize();
        // An out-of-range k is clamped first, so on 2..6 a k of 1.5 yields 6 and a k of 0.5 yields
        // 4.
        return Mathf.Lerp(this.min, this.max, Mathf.Clamp01(k));
    }

    public int      Clamp(int x) {
        Normalize();
        return Mathf.Clamp(x, this.min, this.max);
    }
    public float    Clamp(float x) {
        Normalize();
        // Compares directly so the float is returned unrounded; on 1..3, 2.5 stays 2.5 and 4.2
        // becomes 3.
        if(this.min > x) return this.min;
        if(this.max < x) return this.max;
        return x;
    }

    public int      GetRandom() {
        Normalize();
        // Unity's integer overload excludes its upper bound, so adding one makes max reachable:
        // 1..3 samples from 1, 2 or 3.
        return UnityEngine.Random.Range(this.min, this.max + 1);
    }

    public int      GetRandom(System.Random random) {
        Normalize();
        // System.Random.Next also excludes the upper bound, hence the same plus one.
        return random.Next(this.min, this.max + 1);
    }
}

[Serializable]
public struct RangeF {
    public float   min;
    public float   max;

    public RangeF(int from, int to) {
        this.min = from;
        this.max = to;
        Normalize();
    }

    public RangeF(float from, float to) {
        this.min = from;
        this.max = to;
        Normalize();
    }

    public float    length {
        get {
            Normalize();
            // A plain difference with no plus one, unlike Range, since the bounds are continuous:
            // 2..5 gives 3.
            return Mathf.Abs(max - min);
        }
    }

    public bool     isZero {
        get {
            return min == 0 && min == max;
        }
    }

    public void     Normalize() {
        if(min > max) {
            float   m = min;
            min = max;
            max = m;
        }
    }

    public bool     IsInRange(int x) {
        Normalize();
        return (x >= min && x <= max);
    }

    public float    Clamp(float x) {
        Normalize();
        return Mathf.Clamp(x, this.min, this.max);
    }

    /// <summary>
    /// Возвращает среднее значение [min, max]
    /// </summary>
    public float    GetMiddle() {
        Normalize();
        return (min + max) * 0.5f;    
    }

    public float    GetRandom() {
        Normalize();
        return UnityEngine.Random.Range(this.min, this.max);
    }

    public float    GetRandom(System.Random random) {
        Normalize();
        // Scales NextDouble's [0, 1) onto the span; on 2..6 a draw of 0.5 gives 4.
        return (float)(random.NextDouble() * (this.max - this.min) + this.min);
    }
}
#pragma warning restore 0660, 0661
