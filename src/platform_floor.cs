/*
 * Shows one of three floor variants by toggling their GameObjects, or hides all three.
 */
using UnityEngine;

public class platform_floor : MonoBehaviour
{
	public GameObject Type2;
	public GameObject Type1;
	public GameObject Type3;

	/// <summary>
	/// With enabling true only the chosen type is active; with false it is hidden and the other two
	/// shown. Types outside 1 to 3 change nothing.
	/// </summary>
	public void EnableFloor(int type,bool enabling)
	{
		switch(type)
		{
			case 1:
				Type1.SetActive(enabling);
				Type2.SetActive(!enabling);
				Type3.SetActive(!enabling);
				break;
			case 2:
				Type1.SetActive(!enabling);
				Type2.SetActive(enabling);
				Type3.SetActive(!enabling);
				break;
			case 3:
				Type1.SetActive(!enabling);
				Type2.SetActive(!enabling);
				Type3.SetActive(enabling);
				break;
		}
	}
	
	public void DisableFloor()
	{
		Type1.SetActive(false);
		Type2.SetActive(false);
		Type3.SetActive(false);
	}
}
