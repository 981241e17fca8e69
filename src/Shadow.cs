/*
 * Each frame puts the shadow 0.25 units from its parent, on the side facing away from the Sun
 * object.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {

	public Transform parentPlane;
	public  Transform sun;
	void  Start (){
		sun = GameObject.Find ("Sun").transform;
		parentPlane = transform.parent;
		}
	
	void  Update (){
		Vector3 dif = (parentPlane.position - sun.position).normalized;
		float dist = 0.25f;
		transform.position = parentPlane.position + dist *dif;
		}
}
