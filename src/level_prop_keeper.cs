using UnityEngine;

/// <summary>
/// Keeps one pool per prop prefab. level_generator places the props it is given and hands them
/// back on cleanup.
/// </summary>
public class level_prop_keeper : MonoBehaviour {
	
	public GameObject[] PropPrefabs;
	
	private level_GOpool[] props;
	
	public int DefaultStartingValue = 3;
	
	void OnEnable(){
		events.OnGameStateChanging +=EventsOnOnGameStateChanging;
	}
	
	void EventsOnOnGameStateChanging(GameStates stateUpdate)
	{
		if(stateUpdate == GameStates.initialize){
			Initialize();
		}
	}
	
	/// <summary>
	/// The pools are created on the first initialize only. Later initialize events keep the existing
	/// props.
	/// </summary>
	public void Initialize(){
		if(props == null){
			props = new level_GOpool[PropPrefabs.Length];
			for(int n=0;n<PropPrefabs.Length;n++){
				props[n] = new level_GOpool(PropPrefabs[n], DefaultStartingValue);
			}
		}
	}
	
	void OnDisable(){
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
	}
	
	/// <summary>
	/// A prop of a random kind. Its poolIndex records the pool it goes back to.
	/// </summary>
	public level_prop GiveRandomProp(){
		int index = Random.Range(0,props.Length);
		level_prop prop = props[index].GiveObject().GetComponent<level_prop>();
		prop.poolIndex = index;
		return prop;
	}
	
	public void ReturnProp(level_prop prop){
		props[prop.poolIndex].StoreObject(prop.gameObject);
	}
}
