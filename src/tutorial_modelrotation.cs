/*
 * Spins its object every frame by RotationSpeed, in degrees per second around each axis.
 */
using UnityEngine;

public class tutorial_modelrotation : MonoBehaviour
{


	public Vector3 RotationSpeed;

	void Update ()
	{
		transform.Rotate(RotationSpeed * Time.deltaTime);
	
	}
}
