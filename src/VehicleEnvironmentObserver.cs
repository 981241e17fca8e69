/*
 * Shows the listed renderers at night and hides them by day, both at start and on every
 * environment change.
 */
using UnityEngine;
using System.Collections.Generic;

public class VehicleEnvironmentObserver : EnvironmentObserver
{
    public List<Renderer> renderers = new List<Renderer>();

    public override void EnvironmentChanged(bool isWinter, bool isNight)
    {
        foreach (var renderer in this.renderers)
        {
            renderer.enabled = isNight;
        }
    }
}
