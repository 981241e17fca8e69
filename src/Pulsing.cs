/*
 * Shows one child of sprites at a time, switching every 0.1 seconds without end. OnEnable
 * reactivates sprites, model and all mesh-renderer objects under sprites, then starts the cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pulsing : MonoBehaviour
{
	public Transform model;
	public Transform sprites;

    private void Awake()
    {

    }

	private void Start () 
	{
		// OnEnable has already started the cycle; this start replaces it, so one cycle runs.
		StopAllCoroutines();
		StartCoroutine (Init());
	}

	private IEnumerator Init() 
	{
		if(sprites != null) 
		{
			for(;;)
			{
				// With fewer than two children, wait a frame and check again.
				if(sprites.childCount < 2)
				{
					yield return null;
					continue;
				}
				// With three children, this shows Sprite1, then Sprite2, then starts over.
				for(int i=1;i< sprites.childCount;i++)
				{
					foreach(Transform child in sprites) 
					{
						child.gameObject.SetActive(false);
					}
					sprites.FindChild("Sprite" + i).gameObject.SetActive(true);
					yield return new WaitForSeconds(0.1f);
				}
			}
		}
	}

	private void OnEnable()
	{
		sprites.gameObject.SetActive(true);
		model.gameObject.SetActive(true);

		
		foreach( var r in sprites.GetComponentsInChildren<MeshRenderer>(true))
		{
			r.gameObject.SetActive(true);
		}

		StartCoroutine(Init());

	}

	void OnDisable()
	{

	}

}
