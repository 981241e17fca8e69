/*
 * Gives a wind cone a slight random yaw every angleTime seconds. When leader is set, it also flips
 * through the texture frames every frameTime seconds. The frames are set on the shared material,
 * so one leader animates every cone that uses the same material.
 */
using UnityEngine;
using System.Collections;

public class WindCone : MonoBehaviour {

    public bool leader;
    public Texture[] textures;
    public float angleTime = 10;
    public float frameTime = 0.2f;

    private float angleTimer;
    private float frameTimer;
    private int frame;

	// Use this for initialization
	void Start () {
        angleTimer = angleTime;        
        frameTimer = frameTime;
    }

    IEnumerator Init()
    {
        while(true)
        {
            int index = 0;
            while (index < textures.Length && leader)
            {
                GetComponent<Renderer>().sharedMaterial.mainTexture = textures[index];
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.09f, 0.12f));
                index++;
            }

            
            // The integer form of Random.Range excludes its maximum, so the yaw is a whole number
            // from -5 to 4 degrees.
            transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(-5, 5), 0);
        }
       
    }

    void FixedUpdate()
    {
        angleTimer -= Time.deltaTime;
        if (angleTimer <= 0)
        {
            angleTimer = angleTime;
            transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(-5, 5), 0);
        }
        if (leader)
        {
            frameTimer -= Time.deltaTime;
            if (frameTimer <= 0)
            {
                // The frame is advanced before use and wraps with the modulo, so the first change
                // shows index 1.
                GetComponent<Renderer>().sharedMaterial.mainTexture = textures[++frame % textures.Length];
                frameTimer = frameTime;
            }
        }
    }
    
	
}
