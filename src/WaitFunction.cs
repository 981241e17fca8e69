/*
 * Coroutine that yields once per frame until the given number of scaled game seconds has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaitFunction
{
    public static IEnumerator Wait(float delay)
    {
        var timer = Time.time + delay;

        while (Time.time < timer)
        {
            yield return null;
        }
    }
}
