using UnityEngine;

public class level_item_autoDisable : MonoBehaviour {

	//F: This script controls the disablige of items - like pits and spikes to turn them off when they have reached the 
	//F: end of the arregnment of frustum of the camera
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
