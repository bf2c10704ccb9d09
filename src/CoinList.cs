using UnityEngine;

/// <summary>
/// Pool of pickup_points_3 instances. An inactive GameObject marks a free entry, and an active one
/// is in use.
/// </summary>
public class CoinList
{
	//lets keep this a relatively straight forward list class
	public System.Collections.Generic.List<pickup_points_3> pickups;
		
	private GameObject ObjectPrefab;
	
	
	public CoinList(GameObject prefab, int startSize){
		ObjectPrefab = prefab;
		pickups = new System.Collections.Generic.List<pickup_points_3>();
		for(int n=0;n<startSize;n++){
			AddObjectToList(prefab);
		}
	}
	
	public void AddObjectToList(GameObject go){
		GameObject temp = Object.Instantiate(go);
		temp.SetActive(false);
		pickups.Add(temp.GetComponent<pickup_points_3>());
	}
	
	public void UpdatePickups(){
		//F: Here the list gets updated
		//F: this is called from elsewhere
		//F: If list gets long, this can be a slow-down.
		int listCount = pickups.Count; //F:dunno if counting the length each time is costly or not.
		for(int n =0;n<listCount;n++){
			pickup_points_3 pp = pickups[n];
			if(pp.gameObject.activeSelf){
				// Pickups more than 20 units above the player's adjusted position are deactivated,
				// which returns them to the pool. Only the rest get UpdateMe.
				if(pp.transform.position.y >player_controller.PlayerPositionAdjusted.y +20){ //F: note that player_controller public vars does expose the cached players
					pp.gameObject.SetActive(false);
				}
				else{
					pp.UpdateMe();
				}
			}
		}
	}
	
	public void CleanupList(){
		//returns a list with inactive objects ready for the next level gen
		int listCount = pickups.Count;
		for(int n=0;n<listCount;n++){
			pickups[n].DisableGraphics();
			pickups[n].gameObject.SetActive(false);
		}
	}
	
	public pickup_points_3 GrabPickupFromList(){
		pickup_points_3 toreturn = null;
		int listCount = pickups.Count;
        // The scan runs over the whole list, so the last inactive entry is the one returned.
        for (int n = 0; n < listCount; n++)
        {
            if (pickups[n].gameObject.activeSelf == false)
            {
                toreturn = pickups[n];
            }
        }
		
		// When no entry is free, the pool grows by one. The new instance is added inactive, and
		// the caller is expected to activate it.
		if(toreturn == null){
            GameObject newObject = Object.Instantiate(ObjectPrefab);
            newObject.SetActive(false);
			pickups.Add(newObject.GetComponent<pickup_points_3>());
            toreturn = newObject.GetComponent<pickup_points_3>();
		}
		
		if(toreturn == null){
			Debug.LogError("This is never supposed to be null. Ever. Stefan, put the phone down.");
		}
		return toreturn;
	}
}
