using UnityEngine;

public class level_grungematerials_keeper : MonoBehaviour {
	
	//Similar to the level_tileKeeper this class handles the camera on wich material type is to go onto the sides of the level
	public Material[] SideWallMaterialList;
	/// <summary>
	/// A static copy of the inspector list. Readers get null until this Awake has run.
	/// </summary>
	public static Material[] SideWallMaterials;
	
	// Use this for initialization
	void Awake () {
		SideWallMaterials = SideWallMaterialList;
	}
}
