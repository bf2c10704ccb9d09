/*
 * Holds a public Position value, and OnEnable is empty, so nothing here uses it.
 */
using UnityEngine;

public class baisclight_positioning : MonoBehaviour {


public Vector3 Position;







	void OnEnable ()
	{





	}






}
