/*
 * Places radar blips on the tk2d UI camera every frame while a run is being played. There are
 * three blips: one for the nearest visible relic within a depth window below the player, one for
 * the nearest visible pickup, and one for the final relic. Start creates the blips according to
 * the profile's upgrade values, and OnDisable hides them. Each search returns Vector3.zero when
 * nothing qualifies, and Update treats that value as "hide the blip". World positions go through
 * the main camera's viewport and are then scaled and clamped to the UI camera's extents.
 */
using UnityEngine;

public class player_radar : MonoBehaviour
{
	public GameObject FinalRelicBlipPrefab;
	private GameObject _finalrelicblip;
	public GameObject RelicBlipPrefab;
	private GameObject _relicBlip;
	public GameObject PointBlipPrefab;
	private GameObject _pointBlip;
	public float MaximumDepth;
	private float _maximumDepth;
	
	private tk2dCamera UICam;
	private Vector3 FinalRelicPosition;
	
	void OnDisable() {
		if (_relicBlip != null) {
			_relicBlip.SetActive(false);
		}
		if (_pointBlip != null) {
			_pointBlip.SetActive(false);
		}
		if (_finalrelicblip != null) {
			_finalrelicblip.SetActive(false);
		}
	}
	void Start() {
		// The search depth is MaximumDepth times the radar upgrade value times 1.5. For example,
		// with 10 × 0.5 × 1.5 the depth is 7.5.
		_maximumDepth = MaximumDepth * profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.radar_size_multiplier) * 1.5f;
		
		UICam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<tk2dCamera>();
		
		// The final-relic blip is always created. Placing it at minus the screen size keeps it off
		// view until Update first positions it.
		_finalrelicblip = Instantiate(FinalRelicBlipPrefab);
		_finalrelicblip.transform.position = new Vector3(-Screen.width, -Screen.height, 0.0f);
		
		// The radar_size_multiplier default is 0.0, so the relic blip only exists once an acquired
		// upgrade raises that value above zero.
		if (profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.radar_size_multiplier) > 0f) {
			_relicBlip = Instantiate(RelicBlipPrefab);
			_relicBlip.transform.position = new Vector3(-Screen.width, -Screen.height, 0.0f);
		}
		
		// The pickup blip exists only when radar_detect_hazards is above zero.
		if (profile_manager.PlayerProfile.Stats.RequestMultiplier(UpgradeProperties.radar_detect_hazards) > 0f) {
			_pointBlip = Instantiate(PointBlipPrefab);
		}
	}
	
	void Update() {
		if (StateManager.IsPlayingIncludingRandom()) {
			var relicPos = WorldPosNearestRelic();
			if (_relicBlip != null) {
				if (relicPos != Vector3.zero) {
					if (!_relicBlip.activeSelf) {
						_relicBlip.SetActive(true);
					}
					_relicBlip.transform.position = ScreenToUICam(relicPos, UICam);
				}
				else {
					if (_relicBlip.activeSelf) {
						_relicBlip.SetActive(false);
					}
				}
				
				// The pickup blip is only updated inside the relic-blip branch, so it needs both
				// upgrades in order to move.
				if (_pointBlip != null) {
					var pointPos = WorldPosNearestPoint();
					if (pointPos != Vector3.zero) {
						if (!_pointBlip.activeSelf) {
							_pointBlip.SetActive(true);
						}
						_pointBlip.transform.position = ScreenToUICam(pointPos, UICam);
					}
					else {
						if (_pointBlip.activeSelf) {
							_pointBlip.SetActive(false);
						}
					}
				}
			}
			
			// This blip is shown and moved on every playing frame. When no final relic exists, it
			// is placed at the projection of the world origin.
			FinalRelicPosition = WorldPosFinalRelic();
			if (!_finalrelicblip.activeSelf) {
				_finalrelicblip.SetActive(true);
			}
			_finalrelicblip.transform.position = ScreenToUICam(FinalRelicPosition, UICam);
		}
	}
	
	/// <summary>
	/// Viewport coordinates in the 0–1 range are scaled to UI units and clamped, so off-screen
	/// targets stick to the edge. For example, viewport x 1.3 with width 960 gives 1248, which
	/// clamps to 960. A z of -1 is set for the UI layer.
	/// </summary>
	private Vector3 ScreenToUICam(Vector3 pos, tk2dCamera uicam) {
		var viewPos = Camera.main.WorldToViewportPoint(pos);
		viewPos.x = Mathf.Clamp(viewPos.x * uicam.ScreenExtents.width, 0, uicam.ScreenExtents.width);
		viewPos.y = Mathf.Clamp(viewPos.y * uicam.ScreenExtents.height, 0, uicam.ScreenExtents.height);
		viewPos.z = -1.0f;
		return viewPos;
	}
	
	//reference to level_generator for the nearest visible relic
	private Vector3 WorldPosNearestRelic() {
		float nearestDistance = float.PositiveInfinity;
		Vector3 outPos = Vector3.zero;
		for (int i = 0; i < level_generator.RelicsInLevel.Count; i++) {
			//is hidden...continue
			if (level_generator.RelicsInLevel[i].PickupGraphics.activeSelf == false) {
				continue;
			}
			
			//set temp values
			var pos = level_generator.RelicsInLevel[i].transform.position;
			//is relic behind me...continue
			if (pos.y > player_controller.PlayerPosition.y + 0.75f) {
				continue;
			}

			//is relic too far below...continue
			if (Mathf.Abs(pos.y - player_controller.PlayerPosition.y) > _maximumDepth) {
				continue;
			}
			//if relic is closer than our current...update
			if (Vector3.Distance(pos, player_controller.PlayerPosition) < nearestDistance) {
				nearestDistance = Vector3.Distance(pos, player_controller.PlayerPosition);
				outPos = pos;
			}
		}
		return outPos;
	}
	
	//reference to level_generator for the final relic and find its position
	private Vector3 WorldPosFinalRelic() {
		Vector3 outPos = Vector3.zero;
		for (int i = 0; i < level_generator.RelicsInLevel.Count; i++) {
			// Every final relic overwrites outPos, so the last one in the list wins.
			if (level_generator.RelicsInLevel[i].isFinalRelic == false) {
				continue;
			}
			outPos = level_generator.RelicsInLevel[i].transform.position;
		}
		return outPos;
	}
	
	private Vector3 WorldPosNearestPoint() {
		float nearestDistance = float.PositiveInfinity;
		Vector3 outPos = Vector3.zero;
		for (int i = 0; i < level_generator.CurrentLevelPickups.Count; i++) {
			// A pickup with no graphics is skipped before activeSelf is read.
			if (level_generator.CurrentLevelPickups[i].PickupGraphics == null) {
				continue;
			}
			//is hidden...continue
			if (level_generator.CurrentLevelPickups[i].PickupGraphics.activeSelf == false) {
				continue;
			}
			
			//set temp values
			var pos = level_generator.CurrentLevelPickups[i].transform.position;
			//if pickup is closer than our current...update
			if (Vector3.Distance(pos, player_controller.PlayerPosition) < nearestDistance) {
				nearestDistance = Vector3.Distance(pos, player_controller.PlayerPosition);
				outPos = pos;
			}
		}
		return outPos;
	}
}
