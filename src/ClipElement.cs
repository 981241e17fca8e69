/*
 * Slides a quad's second UV set to follow how far its renderer bounds stick out of a clipping
 * layer's bounds. Start stores the plane size and puts the four starting UV2 points on the mesh.
 * While clip is set, Update calls DoClip each frame. DoClip measures the overhang with
 * GetRectInterection and passes it to UpdateUV, which offsets the starting points into the newUV
 * buffer that is reused from frame to frame.
 */
using UnityEngine;

public class ClipElement : MonoBehaviour {

    public UILayer clipLayer;
    public bool clip;

    private Renderer renderComponent;
    private Mesh mesh;
    private Vector2 size;

    /// <summary>
    /// Scales the normalised overhang before it is added to the UVs, so an overhang of one full
    /// plane width moves each UV2 point by 0.33.
    /// </summary>
    private const float SHIFT_MULTIPLYER = 0.33f;
    private Vector2[] initialCoordinates = new Vector2[]{
    new Vector2(0.33333f, 0.33333f),
    new Vector2(0.33333f, 0.66666f),
    new Vector2(0.66666f, 0.66666f),
    new Vector2(0.66666f, 0.33333f)};

    private Vector2[] newUV;

    private bool firstClip = true;



    /// <summary>
    /// Gives how far b reaches past a on each axis, divided by width and height. Where b reaches
    /// past a on both sides, the max-side value is written last and wins. Example: a.xMin 0, b.xMin
    /// -2 and width 4 give x = -2 / 4 = -0.5.
    /// </summary>
    internal static Vector2 GetRectInterection(Rect a, Rect b, float width, float height)
    {
        Vector2 v = Vector2.zero;

        if (a.xMin > b.xMin)
        {
            v.x = b.xMin - a.xMin;
        }
        if (a.xMax < b.xMax)
        {
            v.x = b.xMax - a.xMax;
        }

        if (a.yMin > b.yMin)
        {
            v.y = b.yMin - a.yMin;
        }
        if (a.yMax < b.yMax)
        {
            v.y = b.yMax - a.yMax;
        }

        v.x /= width;
        v.y /= height;

        return v;
    }

    	// Use this for initialization
	void Start () {
        renderComponent = GetComponent<Renderer>();
        mesh = GetComponent<MeshFilter>().mesh;
        // Takes the size from a PlaneEditor if present, otherwise from a MutablePlaneEditor.
        var plane = GetComponent<PlaneEditor>();
        if(!plane)
        {
            size = GetComponent<MutablePlaneEditor>().size;
        }else
        {
            size = plane.size;
        }
        mesh.uv2 = initialCoordinates;
        // The mesh now has four UV2 points, so the buffer holds four entries and matches the loop
        // in UpdateUV.
        newUV = new Vector2[mesh.uv2.Length];
    }
	
	// Update is called once per frame
	void Update () {
	    if(clip)
        {
            DoClip();
        }
	}

    void UpdateUV(Mesh view, Vector2 shift, Quaternion rotation, Vector2 scaleFactor)
    {
        // Calculate the new UV
        if (shift.Equals(Vector2.zero))
        {
            
           
            view.uv2 = initialCoordinates;            
        }
        else
        {
            shift *= SHIFT_MULTIPLYER;
            // Turns the shift by the negated Euler angles of the object's rotation, which for a
            // turn about a single axis is the inverse turn.
            var finalShift = Quaternion.Euler(-rotation.eulerAngles) * new Vector3(shift.x, shift.y);

            for (int counter = 0; counter < view.uv2.Length; counter++)
            {
                // Clamp01 keeps each point inside the texture. Example: x overhang -0.5 times 0.33
                // is -0.165, and 0.33333 - 0.165 gives about 0.168.
                newUV[counter].x = Mathf.Clamp01(initialCoordinates[counter].x  + finalShift.x);
                newUV[counter].y = Mathf.Clamp01(initialCoordinates[counter].y + finalShift.y);
            }
            view.uv2 = newUV;
        }
    }

    private void DoClip()
    {
        var bounds = renderComponent.bounds;
        // Only x and y of the world bounds are used, so the clip test runs in the XY plane.
        var r = new Rect(bounds.min.x, bounds.min.y, bounds.size.x, bounds.size.y);
        var shift = GetRectInterection(clipLayer.bound, r, size.x,size.y);

        var scaleFactor = new Vector2(size.x / r.width, size.y / r.height);

        UpdateUV(mesh, shift, transform.rotation,scaleFactor);
        
    }
}
