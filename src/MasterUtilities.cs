/*
 * Static helpers. The floor number from PositionToFloor feeds the sine attenuation, and
 * achievement unlocks are skipped unless the game service is connected.
 */
using UnityEngine;

public class MasterUtilities : MonoBehaviour {
	
	
	public static int PositionToFloor(Vector3 pos){
		// Floors are 1.5 units tall going downward: y 0 gives 1, y -1.5 gives 2, and y -2 gives
		// ceil(2.33), which is 3.
		return Mathf.CeilToInt(pos.y / 1.5f *-1 + 1);
	}
	
	public static GameObject GrabPickupV2 (){
		return Resources.Load<GameObject>("LevelPickups/"+"pickup_score_V2");
	}
	
	public static void UnlockAchievement(string tag){
		if (SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			
			htcdebugcode.DebugLine = "Requesting achievement tag "+ tag;
			
			SA_Singleton<UM_GameServiceManager>.Instance.UnlockAchievement(tag);
		}	
	}
	
	
	public static float SinusAttenuation(Vector3 pos, int floorinterval){
		float returnvalue = 1f;
		
		int floor = PositionToFloor(pos);
		
		// With floorinterval 4, floor 2 gives 1 and floor 4 gives about 0, so the factor peaks
		// midway and repeats every interval.
		returnvalue = Mathf.Abs(Mathf.Sin (floor/(float)floorinterval*Mathf.PI));
		
		
		return returnvalue;
	}
	
	public static float SinusAttenuation (int floor, int floorinterval){
		float returnvalue = 1f;
		
		returnvalue = Mathf.Abs(Mathf.Sin (floor/(float)floorinterval*Mathf.PI));
		
		
		return returnvalue;
	}
	
}
