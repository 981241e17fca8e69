/*
 * Spins the object by angle degrees around Z on each physics step by multiplying its inherited
 * rotation, so the speed does not depend on frame rate.
 */
using UnityEngine;
public class LoadingIndicator : AObject
{
   public float angle;
	
	
	void Start ()
	{
		
	}
	
	void FixedUpdate ()
	{
		rotation *= Quaternion.Euler(0f, 0f, angle);
	}
}
