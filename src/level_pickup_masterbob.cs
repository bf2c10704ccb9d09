using UnityEngine;

public class level_pickup_masterbob : MonoBehaviour {
	//F: This script updates the tweening on the level pickups
	
	//F: Tweening is used for the hovering display of the pickups above the wellroom ground

	public static float MasterBob;
	
	public float Amplitude = 0.1f; //the height of the bobs.
	public float Speed = 0.1f; //of the bobs.
	
	// Update is called once per frame
	void Update () {
		// PingPong keeps the value between 0 and Amplitude, so the bob never goes below the rest
		// height. With both values at 0.1, it rises for 1 second and falls for 1 second. It is
		// static, so all pickups bob in sync.
		MasterBob = Mathf.PingPong(Time.time*Speed,Amplitude);
	}
}
