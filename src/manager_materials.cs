using UnityEngine;

public class manager_materials : MonoBehaviour {

	/// <summary>
	/// One colour per gem colour, indexed by ScoreColours.
	/// </summary>
	public Color[] ColourList;
	/// <summary>
	/// A static copy of the inspector list. Readers get null until this Awake has run.
	/// </summary>
	public static Color[] Colours;

	void Awake () {
		Colours = ColourList;
	}
}
