using UnityEngine;

/// <summary>
/// Stack-based pool of GameObjects. Stored objects are inactive; handed out ones are active.
/// </summary>
public class level_GOpool {
	private System.Collections.Generic.Stack<GameObject> UnusedObjects;
	private GameObject prefab;

	public level_GOpool(GameObject pref, int startingPool)
	{
		prefab = pref;
		UnusedObjects = new System.Collections.Generic.Stack<GameObject>();
		for (int i = 0; i < startingPool; i++)
		{
			// Pre-warms the pool: each new copy is stored, and therefore deactivated, right away.
			StoreObject(CreateObject());
		}
	}

	//store: send the object back to its pool, inactive and unparented, so that destroying its
	//last holder does not destroy a pooled object.
	public void StoreObject(GameObject obj){
		obj.SetActive(false);
		obj.transform.parent = null;
		UnusedObjects.Push(obj);
	}

	//give: an unused object, or a new one when the pool is empty.
	public GameObject GiveObject()
	{
		GameObject back = UnusedObjects.Count > 0 ? UnusedObjects.Pop() : CreateObject();
		back.SetActive(true);
		return back;
	}

	public GameObject CreateObject()
	{
		return Object.Instantiate<GameObject>(prefab);
	}
}
