/*
 * Axis-aligned box built from a lower corner plus width and height. The point test is strict, so
 * points on an edge count as outside.
 */
using UnityEngine;

public class AABB {
	
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	
	
	public AABB (float x, float y, float width, float height){
		SetValues (x, y, width, height);
	}

	public void SetValues (float x, float y, float width, float height){
		minX = x;
		maxX = x+width;
		minY = y;
		maxY = y+height;
	}
	
	public bool IsPointContained(float x, float y){
		return x > minX && x < maxX && y > minY && y < maxY;
	}
	
}
