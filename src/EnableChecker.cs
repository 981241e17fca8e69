using UnityEngine;

public class EnableChecker : MonoBehaviour {

    public GameObject[] objects;
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// When enabled, copies the parent's active state.
    /// </summary>
    void OnEnable()
    {
                gameObject.SetActive(transform.parent.gameObject.active);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
