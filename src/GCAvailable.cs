/*
 * On start, enables the buttons and hides the soon objects when gcController is enabled, and does
 * the reverse otherwise.
 */
using UnityEngine;

public class GCAvailable : MonoBehaviour {

	public UIButton[] button;
	public GameObject[] soon;
	public GameCenterController gcController;
	// Use this for initialization
	void Start () {

		foreach(var item in button)
		{

						item.enabled = gcController.enabled;
		}
	 	foreach(var item in soon)
	 	{

						item.SetActive(!gcController.enabled);
		}
	}
}
