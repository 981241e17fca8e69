/*
 * Fades a set of child lights and the scene's grey ambient light between day and night. Start
 * records each light's intensity as its maximum, sets every light to zero, and then subscribes
 * through the base class. An environment change records the wanted state and sets a flag. While
 * that flag is set, Update steps the lights and the ambient value each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Pairs a light with the intensity it fades up to. The one-argument constructor takes the light's
/// current intensity as that maximum.
/// </summary>
public struct LightIntencityData
{
    public Light light;
    public float maxIntencity;

    public LightIntencityData(Light light, float maxIntencity)
    {
        this.light = light;
        this.maxIntencity = maxIntencity;
    }

    public LightIntencityData(Light light)
    {
        this.light = light;
        this.maxIntencity = light.intensity;
    }
}

public class LightEnvironmentObserver : EnvironmentObserver
{
    public const float LIGHT_CHANGING_SPEED = 0.5f;

    private const float MIN_AMBIENT_COLOR = 0.2f;  
    private readonly List<LightIntencityData> lights = new List<LightIntencityData>();

    public float ambientColor;

    

    private bool needUpdate;
    private bool nightNeeded;

    public override void EnvironmentChanged(bool isWinter, bool isNight)
    {
        nightNeeded = isNight;
        needUpdate = true;
    }

    protected override void Start()
    {
        ambientColor = RenderSettings.ambientLight.grayscale;

        // The maximum intensities must be captured here, before the loop below sets every light to
        // zero.
        lights.AddRange(gameObject.GetComponentsInChildren<Light>().Select(l => new LightIntencityData(l)));

        foreach(var light in lights)
        {
            light.light.intensity = 0;
        }

        base.Start();
    }

    private void Update()
    {
        if(needUpdate)
        {
            needUpdate = false;
            // At 0.5 per second, with deltaTime 0.02 each step is 0.01, so a light with maximum 1
            // needs about 100 frames to fade in.
            var value = Time.deltaTime * LIGHT_CHANGING_SPEED;

            if (nightNeeded)
            {               
                foreach(var light in lights)
                {
                    if(light.light.intensity < light.maxIntencity)
                    {
                        // Keeps the fade running while any light is still below its maximum. Only
                        // the reference held in the struct is changed, so the foreach copy is
                        // enough.
                        needUpdate = true;
                        light.light.intensity += value;
                    }
                }
            }
            else
            {                
                foreach (var light in lights)
                {
                    if (light.light.intensity > 0)
                    {
                        needUpdate = true;
                        light.light.intensity -= value;
                    }
                }
            }

            // Night lowers the ambient value and day raises it, kept between 0.2 and 1.
            ambientColor = Mathf.Clamp(nightNeeded ? ambientColor - value : ambientColor + value, MIN_AMBIENT_COLOR, 1);
            RenderSettings.ambientLight = new Color(ambientColor, ambientColor, ambientColor);

            if (!needUpdate)
            {
                // The last step can overshoot, so intensities are clamped back into 0..max once
                // the fade ends.
                this.NormalizeLightData();
            }
        }       
    }

    private void NormalizeLightData()
    {
        foreach(var light in lights)
        {
            light.light.intensity = Mathf.Clamp(light.light.intensity, 0, light.maxIntencity);
        }
    }
}
