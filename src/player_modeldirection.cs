/*
 * Turns the model toward +z or -z according to the parent player_controller's current direction,
 * easing toward it each frame.
 */
using UnityEngine;

public class player_modeldirection : MonoBehaviour
{
    public player_controller playa;
    public float RotationMultiplier = 8f;
	// Use this for initialization
	void Start ()
	{
	    playa = transform.parent.GetComponent<player_controller>();
	}

	// Update is called once per frame
	void Update () {
        // A direction of 0 would give LookRotation a zero vector, so the last facing is kept.
        if(playa.ReturnCurrentDirection()==0)return;
        Quaternion rotation = Quaternion.LookRotation(new Vector3(0, 0, playa.ReturnCurrentDirection()), Vector3.up);
        // The blend is 8 × frame time; at 60 fps the model covers about 13% of the remaining turn
        // per frame.
        transform.localRotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime*RotationMultiplier);
	}
}
