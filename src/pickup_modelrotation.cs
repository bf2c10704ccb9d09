/*
 * Exposes a RotationSpeed vector for a pickup model.
 */
using UnityEngine;

public class pickup_modelrotation : MonoBehaviour
{


	public Vector3 RotationSpeed;


	void Update ()
	{
	
	}
}
