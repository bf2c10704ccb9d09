/*
 * Copies the clips assigned in the inspector into static fields on Awake, so other code can read
 * them without a reference to this component.
 */
using UnityEngine;

public class AudioClips : MonoBehaviour {
	
	public AudioClip				MovingWallClipPrefab;
	public static AudioClip			MovingWallClip;

	public AudioClip				TurretChargingClipPrefab;
	public static AudioClip			TurretChargingClip;
	
	
	private void Awake () {
		MovingWallClip = MovingWallClipPrefab;
		TurretChargingClip = TurretChargingClipPrefab;
	}
	
}
