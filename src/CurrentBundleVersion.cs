/*
 * Holds the bundle version as one shared, read-only string.
 */
using UnityEngine;

public static class CurrentBundleVersion
{
    public static readonly string version = "2.6";
}
