/*
 * Drives a de-icing rig: two side particle emitters, a rear emitter object, and an arm that swings
 * toward a target one degree per frame. CleanTarget turns the arm until it faces the target and
 * then starts spraying. The rear emitter comes on two seconds after the side emitters.
 * StopCleaning stops spraying and swings the arm back using the degrees and direction that the
 * last turn recorded in angleRotated and axisRotation.
 */
using System.Collections;
using UnityEngine;

public class Deicer : MonoBehaviour {

    public Transform arm1, arm2, emmiterBack,joint1,joint2;
    public ParticleEmitter emitterRight,emitterLeft;
    /// <summary>
    /// Degrees turned toward targets since the last StopCleaning; it grows by one for each frame of
    /// a turn.
    /// </summary>
    private float angleRotated;
    /// <summary>
    /// Sign of the axis for turning back, opposite to the sign used in the last turn toward a
    /// target.
    /// </summary>
    private int axisRotation;
    
	// Use this for initialization
	void Start () {
        // All spraying starts switched off.
        emitterLeft.emit = false;
        emitterRight.emit = false;
        emmiterBack.gameObject.SetActive(false);
	}

    public void StartDeicing()
    {
        StartCoroutine(StartDeice());
    }
    IEnumerator StartDeice()
    {
        emitterLeft.emit = true;
        emitterRight.emit = true;

        yield return new WaitForSeconds(2);
        emmiterBack.gameObject.SetActive(true);
    }

    public void StopDeicing()
    {
        StartCoroutine(StopDeice());
    }
    IEnumerator StopDeice()
    {
        emitterLeft.emit = false;
        emitterRight.emit = false;

        yield return new WaitForSeconds(0.2f);
        emmiterBack.gameObject.SetActive(false);

    }

    public void CleanTarget(Transform target)
    {
        StartCoroutine(CleaningTarget(target,1));
    }

    public void StopCleaning()
    {
        // Stops spraying and swings the arm back one degree per frame for the degrees turned since
        // the last stop, in axisRotation's direction.
        StartCoroutine(StopDeice());
        StartCoroutine(MoveCannon(angleRotated));
        // The next turn counts its own degrees from zero.
        angleRotated = 0;
    }

    /// <summary>
    /// Runs the turn to completion before spraying starts, because each step waits for the nested
    /// coroutine to finish.
    /// </summary>
    IEnumerator CleaningTarget(Transform target,float time)
    {
        yield return StartCoroutine(MoveCannon(target, time));

        yield return StartCoroutine(StartDeice());
    }

    IEnumerator MoveCannon(Transform target, float time)
    {
        bool isFacing = false;

        var fixedPosition = target.transform.position;
        // Raises the target point to joint2's height so only the horizontal angle counts.
        fixedPosition.y = joint2.transform.position.y;
        Vector3 finalDirection = (fixedPosition - joint2.transform.position).normalized;
        Vector3 relativePos = arm2.transform.InverseTransformPoint(target.position);
        // Picks the turning direction from which side of arm2 the target lies on, judged by its
        // local y.
        var axisMultiplier = relativePos.y > 0 ? -1 : 1;
        axisRotation = axisMultiplier * -1;

        while (!isFacing)
        {            
            arm2.transform.RotateAround(joint2.transform.position,axisMultiplier * Vector3.up, 1);
            angleRotated += 1;
            // The arm faces the target once its negative right axis is within one degree of the
            // flattened direction.
            if(Mathf.Abs(Vector3.Angle(finalDirection,-arm2.transform.right.normalized)) <= 1)
            {
                isFacing = true;
            }
            yield return 0;
        }
    }

    IEnumerator MoveCannon(Vector3 direction)
    {
        bool isFacing = false;

        Vector3 relativePos = arm2.transform.TransformDirection(direction).normalized * 10;

        var axisMultiplier = relativePos.y > 0 ? 1 : -1;
        while (!isFacing)
        {
            arm2.transform.RotateAround(joint2.transform.position, axisMultiplier * Vector3.up, 1);
            if (Mathf.Abs(Vector3.Angle(direction, -arm2.transform.right.normalized)) <= 2)
            {
                isFacing = true;
            }
            yield return 0;
        }
    }

    /// <summary>
    /// Turns back one degree per frame until the stored angle is reached. For example, an angle of
    /// 37 takes 37 frames.
    /// </summary>
    IEnumerator MoveCannon(float angle)
    {
        float it = 0;
        while (it < angle)
        {
            arm2.transform.RotateAround(joint2.transform.position, axisRotation * Vector3.up, 1);
            it ++;
            yield return 0;
        }
    }
}
