/*
 * Turns a turret toward the player while the linked item_playerawareness reports the player in
 * range, copying that flag into CurrentlyAware each frame during play. It eases toward the target
 * with Slerp at RotationSpeed times the frame time, so it never snaps.
 */
using UnityEngine;

public class item_rotatingturret : MonoBehaviour
{

	public item_playerawareness _aware;
	public float RotationSpeed = 5f;
	public bool CurrentlyAware;

	private Vector3 _defaultRotation;

	private void Awake()
	{
		_defaultRotation = transform.right;
		CurrentlyAware = false;
	}

	private void Update()
	{
		if(!StateManager.IsPlayingIncludingRandom()) return;
		CheckAwareness();
		if (!CurrentlyAware)
			return;

		// The method only gets here while CurrentlyAware is true, so the player position is the
		// point taken into local space.
		Vector3 dir =
			transform.InverseTransformPoint(CurrentlyAware
			                                	? player_controller.PlayerPositionAdjusted
			                                	: _defaultRotation);
		float angle = Mathf.Atan2(dir.y, dir.x)*Mathf.Rad2Deg;

		// The Atan2 angle of the local direction, plus a 90 degree offset, is added to the current
		// z angle; a player straight along local +x gives angle 0 and a target turned 90 degrees.
		transform.rotation = Quaternion.Slerp(transform.rotation,
		                                      Quaternion.Euler(transform.rotation.eulerAngles +
		                                                       new Vector3(0, 0, angle + 90)), Time.deltaTime*RotationSpeed);
	}

	private void CheckAwareness()
	{
		if (_aware.PlayerInRange)
		{
			if (!CurrentlyAware) CurrentlyAware = _aware.PlayerInRange;
		}
		else
		{
			if (CurrentlyAware) CurrentlyAware = _aware.PlayerInRange;
		}
	}
}
