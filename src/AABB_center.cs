/*
 * Axis-aligned box placed around a center point, with a separate extent on each side of it. The
 * width-and-height form puts half of each size on both sides. Point tests are strict, so edges
 * count as outside.
 */
using UnityEngine;

public class AABB_center {

	public float minX;
	public float maxX;
	public float minY;
	public float maxY;

	
	public AABB_center (float x, float y, float width, float height){
		SetValues (x, y, width, height);
	}
	
	public AABB_center (float xplus, float xminus, float yplus, float yminus, float x, float y){
		SetValues (xplus, xminus, yplus, yminus, x, y);
	}
	
	public void SetValues (float x, float y, float width, float height){
		// For example, center (0,0) with width 4 and height 2 gives x from -2 to 2 and y from -1
		// to 1.
		SetValues (width * 0.5F, width * 0.5F, height * 0.5F, height * 0.5F, x, y);
	}

	public void SetValues (float xplus, float xminus, float yplus, float yminus, float x, float y){
		minX = x - xminus;
		maxX = x + xplus;

		minY = y - yminus;
		maxY = y + yplus;

	}

	public void UpdateValues (float xplus, float xminus, float yplus, float yminus, float x, float y){
		minX = x - xminus;
		maxX = x + xplus;
		
		minY = y - yminus;
		maxY = y + yplus;
		
	}
	
	public bool IsPointContained(float x, float y){
		return x > minX && x < maxX && y > minY && y < maxY;
	}	
	
	public bool IsPointContained(float x, float y, bool debug){
		if (debug) {
				Debug.Log("player pos "+ x+","+y+" box bounds "+minX+"-"+maxX+","+minY+"-"+maxY);
		}		
		return x > minX && x < maxX && y > minY && y < maxY;
	}
	
}
