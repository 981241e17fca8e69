/*
 * Exposes the Transform's rotation and local position as properties of the script, reading and
 * writing straight through to it.
 */
using UnityEngine;

public class AObject : MonoBehaviour {

	public Quaternion rotation {
		get { return transform.rotation; }
		set { transform.rotation = value; }
	}

	public Vector3 localPosition {
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}
}
