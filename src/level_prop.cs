using UnityEngine;

/// <summary>
/// PropOffset is applied with Transform.Translate after positioning, so it is in the prop's local
/// space.
/// </summary>
public class level_prop : MonoBehaviour {
	//This just keeps track of the prop type and it's pool index for usage later on.
	public Vector3 PropOffset;
	public int world; 
	public int poolIndex;
}
