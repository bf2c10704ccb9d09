using UnityEngine;

public class level_back_materialManager : MonoBehaviour {

	/// <summary>
	/// Background materials per depth band, read by platform_back_selector: the top band, the
	/// middle band and the deepest band.
	/// </summary>
	public Material[] BackMaterialList;
	public Material[] BackMaterialList2;
	public Material[] BackMaterialList3;
	/// <summary>
	/// Static copies of the inspector lists. Readers get null until this Awake has run.
	/// </summary>
	public static Material[] BackMaterials;
	public static Material[] BackMaterials2;
	public static Material[] BackMaterials3;

	void Awake () {
		BackMaterials = BackMaterialList;
		BackMaterials2 = BackMaterialList2;
		BackMaterials3 = BackMaterialList3;
	}
}
