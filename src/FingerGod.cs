/*
 * Turns the first touch (finger id 0) and the left mouse button into begin, move and end messages
 * sent to one object under the pointer. FingerBegin picks the target with a sphere cast,
 * FingerMove forwards moves to it, and FingerEnd casts again to choose between end and cancel. The
 * target field holds the chosen object from begin until end and is cleared afterwards.
 */
using UnityEngine;

// FingerGod
public class FingerGod : MonoBehaviour
{
    /// LayerMask для луча
    private int fingerMask = 0;

    /// Точность попадания в цель
    public float precision;

    /// Выбранный объект
    private GameObject target = null;

    void OnGizmos()
    {
    }
    /// Awake
    void Awake()
    {
        // Only colliders on the Finger and HUD layers are hit by the finger casts.
        fingerMask = 1 << LayerMask.NameToLayer("Finger");
        fingerMask = fingerMask | (1 << LayerMask.NameToLayer("HUD"));
    }

    /// Палец ткнул на устройство
    void FingerBegin()
    {
		// The cast has radius precision and length 100, so a larger precision lets touches land
		// slightly off small colliders.
		Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
		
		RaycastHit hit;
		if (Physics.SphereCast(ray, precision, out hit, 100, fingerMask))
        {
            // Only the object that owns the hit collider receives messages, not its parents.
            // DontRequireReceiver keeps objects without handlers from logging errors.
            if (hit.collider.gameObject != null)
            {
                target = hit.collider.gameObject;
                target.SendMessage("OnFingerBegin", string.Empty, SendMessageOptions.DontRequireReceiver);
            }
		}
    }

    /// Палец поехал
    void FingerMove()
    {
        // Moves that come without a prior begin on a target are ignored.
        if (target == null)
        {
            return;
        }
        target.SendMessage("OnFingerMove", string.Empty, SendMessageOptions.DontRequireReceiver);
    }

    /// Палец убрали
    void FingerEnd()
    {
        if (target == null)
        {
            return;
        }		
		
		Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;
        if (Physics.SphereCast(ray, precision, out hit, 100, fingerMask))
        {
            // Releasing over the same object counts as a tap. Releasing elsewhere or over nothing
            // sends OnFingerCancel.
            if (target == hit.collider.gameObject)
            {
                target.SendMessage("OnFingerEnd", string.Empty, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                target.SendMessage("OnFingerCancel", string.Empty, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            target.SendMessage("OnFingerCancel", string.Empty, SendMessageOptions.DontRequireReceiver);
        }

        // Clearing the target means later moves and ends do nothing until a new begin hits
        // something.
        target = null;
    }

    /// Преобразует координаты тача в координаты мира
    Vector3 FingerToWorld()
    {
        // Normal up with distance -2 gives the horizontal plane at y = 2, so the result is where
        // the pointer ray meets that height.
        Plane plane = new Plane(Vector3.up, -2);

        Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

        float dist = 0;
        plane.Raycast(ray, out dist);

        return ray.origin + ray.direction * dist;
    }
    /// Update
    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            // Only finger id 0 is handled, so a second finger neither starts nor interrupts a
            // drag.
            if (touch.fingerId != 0) continue;

            if (touch.phase == TouchPhase.Began)
            {
                FingerBegin();
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                FingerMove();
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                FingerEnd();
            }
        }
		
		
		// The mouse is checked after the touches on every frame, using the same three handlers.
		if(Input.GetMouseButtonDown(0))
		{
			FingerBegin();
		}
		else if(Input.GetMouseButton(0))
		{
			FingerMove();
		}
		else if(Input.GetMouseButtonUp(0))
		{
			FingerEnd();
		}
	}
}
