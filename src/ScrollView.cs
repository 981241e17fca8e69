using UnityEngine;

public class ScrollView : MonoBehaviour {

    private ClipElement[] elements;

    public bool enableClip;
    	// Use this for initialization
	void Start () {

        // Once at Start, passes the clip flag and this UILayer to every ClipElement below,
        // inactive ones included; children added later are not covered.
        elements = GetComponentsInChildren<ClipElement>(true);

        foreach (var element in elements)
        {
            element.clip = enableClip;
            element.clipLayer = GetComponent<UILayer>();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
