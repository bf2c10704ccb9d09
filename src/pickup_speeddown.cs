using UnityEngine;

/// <summary>
/// Standalone pickup that does not derive from pickup_base. It runs its own Update, uses separate
/// width and height, and ignores the magnet.
/// </summary>
public class pickup_speeddown : MonoBehaviour
{
	
	//Part of the pickup magnet system. float describing the long side of the rectangle that collides with the player
	public float CollisionDistanceWidth;
	//Part of the pickup magnet system. float describing the height of the rectangle that collides with the player
	public float CollisionDistanceHeight;
	
	public GameObject PickupGraphics;
	
	public int PlacedOnFloor;
	
	
	AABB boxy;
	
	void OnEnable()
	{
		
		// Without assigned graphics the whole object acts as the graphics, so collecting it
		// disables the object and stops its Update.
		if (PickupGraphics == null)
		{
			PickupGraphics = gameObject;}
		EnableGraphics();
		PlacedOnFloor = MasterUtilities.PositionToFloor(transform.position);
		
		// The box is fixed at the position on enable, and moving the object leaves it behind.
		boxy = new AABB(transform.position.x,transform.position.y,CollisionDistanceWidth,CollisionDistanceHeight);
		
	}
	
	
	
	void OnDisable()
	{
		
	}
	
	void Update()
	{
		if(!StateManager.IsPlaying()){
			return;
		}
		
		
		
		// The activeSelf check stops a second collection while the object stays enabled.
		if (IsPlayerInRange() && PickupGraphics.activeSelf)
		{
			PickupAction();
		}
	}
	
	
	
	public virtual void PickupAction(){
        events.PlayerHitSpeedDown();
		
		PickupDestruction();
	}
	
	
	public virtual void PickupDestruction(){
		DisableGraphics();
		events.RequestOneShotParticle(OneShotParticles.GroundLeafExplosion,transform.position);

	}
	
	
	void DisableGraphics(){
		PickupGraphics.SetActive(false);
	}
	
	void EnableGraphics(){
		PickupGraphics.SetActive(true);
	}
	
	
	
	public bool IsPlayerInRange(){
		if(boxy == null){
			boxy = new AABB(transform.position.x,transform.position.y,CollisionDistanceWidth,CollisionDistanceHeight);
		}
		
		return boxy.IsPointContained(player_controller.PlayerPositionAdjusted.x,player_controller.PlayerPositionAdjusted.y);
	}








}
