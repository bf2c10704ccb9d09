/*
 * Sets the camera's native width so DefaultHeight spans the screen height at screen aspect: a
 * 750x1334 screen gives 638.
 */
using UnityEngine;

public class UI_SetUICameraWidth : MonoBehaviour
{
	public tk2dCamera cammycamera; 
	
	public float DefaultWidth = 640;
	
	public float DefaultHeight = 1136; 

	void Awake()
	{
		float newWidth; 
		
		newWidth = Mathf.Clamp(DefaultHeight / Screen.height * Screen.width, 0.0f, float.PositiveInfinity);
	
		cammycamera.nativeResolutionWidth = Mathf.FloorToInt(newWidth); 
	}
}
