/*
 * Unloads unused assets twice when the component wakes.
 */
using UnityEngine;

public class ResourceHelper : MonoBehaviour {

	void Awake () {
		Resources.UnloadUnusedAssets();
		Resources.UnloadUnusedAssets();
	}
}
