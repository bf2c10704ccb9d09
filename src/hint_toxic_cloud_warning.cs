/*
 * Adds up warning time from callers and drains it at half of real time each frame. Once the total
 * passes WarningTime, it shows a large notification and resets to zero.
 */
using UnityEngine;

public class hint_toxic_cloud_warning : MonoBehaviour {

	public string 			CloudWarning;
	
	public float			WarningTime = 10f;
	
	private float			_warningTimer;
	
	static public	hint_toxic_cloud_warning instance;
	
	void Awake(){
		instance = this;
	}
	
	void Update () {
		_warningTimer = Mathf.Clamp(_warningTimer -= Time.deltaTime/2f, 0, float.PositiveInfinity);
	}
	
	public void UptickWarningTimer(float value){
		_warningTimer += value;
		
		CheckTimer();
	}
	
	private void CheckTimer(){
		if (_warningTimer > WarningTime){
			events.RequestLargeNotification(CloudWarning);
			_warningTimer = 0f;
		}
	}
}
