/*
 * Switches between summer and winter and fades a shared material's _BlendValue to match.
 * ChangeStation records the station and sets the target to 1 for winter or 0 for summer. After one
 * frame it clears the transition flags and raises OnStationChange. Update moves the blend value
 * toward the target by 0.1 per second, so a full change takes about 10 seconds. Because the
 * material is shared, every object that uses it follows the blend.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Weather : MonoBehaviour
{

    public const int DEFAULT_WINTER_TIME = 60;
    public const int DEFAULT_SUMMER_TIME = 270;
    public const float SHADER_INCREMENTAL_VALUE = 0.1f;

    public bool changeCompleted = true;
    public bool isInTransition;
    public Station currentStation;

    private float shaderCurrentValue;
    private float shaderDestinationValue;

    public event StationEventHandler OnStationChange;

    private void Start()
    {
        GetComponent<Renderer>().sharedMaterial.SetFloat("_BlendValue", 0);
    }

    private void Update()
    {
        // An exact comparison is enough because the targets are 0 and 1, and Clamp01 lands on them
        // exactly.
        if (shaderCurrentValue != shaderDestinationValue)
        {
            var factor = shaderCurrentValue > shaderDestinationValue ? -SHADER_INCREMENTAL_VALUE : SHADER_INCREMENTAL_VALUE;

            shaderCurrentValue = Mathf.Clamp01(shaderCurrentValue + factor * Time.deltaTime);

            GetComponent<Renderer>().sharedMaterial.SetFloat("_BlendValue", shaderCurrentValue);
        }
    }

    public void ChangeStation(Station station)
    {

        currentStation = station;
        isInTransition = true;
        changeCompleted = false;
        StartCoroutine(ChangeStation());
    }

    IEnumerator ChangeStation()
    {
        shaderDestinationValue = currentStation == Station.Winter ? 1 : 0;

        // The event is raised one frame after the change, and the shader fade is still running
        // then.
        yield return 0;
        isInTransition = false;
        changeCompleted = true;

        if (OnStationChange != null)
        {
            OnStationChange(currentStation);
        }
    }

    public enum Station
    {
        Summer,
        Winter
    }

    public delegate void StationEventHandler(Station station);
}
