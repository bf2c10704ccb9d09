using UnityEngine;
using System.Collections;

/// <summary>
/// One keeper per particle type. Each reacts only to requests for its own ParticlePoolType, so
/// several keepers can share the event.
/// </summary>
public class level_particle_keeper : MonoBehaviour {

	/*
		Similar to the level_pickup_keeper, the particle_keeper spawns and manages the in-game oneShot particle Pool(s)
		This will allow an attachment to spawn particle effects and thereby have them respawn at a later time, reducing
		garbage collection.
	 */

	//F: you can make more / different pools
	public OneShotParticles ParticlePoolType;			//F: which pool type to use
	public ParticleSystem ParticlePrefab;				//F: The prefab to use for spawning particle
	public float 	ParticleDuration;					//F: How fast/long in seconds it has to go off before recycling in the pool
	public int ParticlePoolStartSize;					//F: Pool size is given by system here
	private level_particle_pool ParticlePool;			//F: The particle particle pool instance
	
	public OneShotSFX SoundEffect;
	
	//F: Eventhandling
	void OnEnable(){
		events.OnGameStateChanging +=EventsOnOnGameStateChanging;
		events.OnRequestingOneShotParticle +=EventsOnOnRequestingOneShotParticle;
	}
	
	void EventsOnOnRequestingOneShotParticle(OneShotParticles particle, Vector3 place){
		//F: The event from events.cs to play a one shot particle pool. 
		//F: We recycle the parcticle pool for this reason.
		if(particle == ParticlePoolType){
			
			// The instance is positioned before activation so it does not flash at its old spot.
			// Play(true) also starts child systems.
			ParticleSystem ps = ParticlePool.GrabObject();
			ps.transform.position= place;
			ps.gameObject.SetActive(true);
			ps.Play(true);
			
			//F: On this, we play the sound effect particle. are you fuckin' kiddin' me.
			if(SoundEffect != OneShotSFX.none){
				events.RequestOneShotSFX(SoundEffect, ps.transform.position);
			}
			
			// Returns the instance after ParticleDuration whatever its real length, so the
			// duration has to cover the whole effect.
			StartCoroutine(ReturnParticle(ps, ParticleDuration)); //and return this to the pool after ParticleDuration amount of secconds
		}
	}
	
	IEnumerator ReturnParticle(ParticleSystem pa, float duration){
		//F: Simple enough. wait for playback, then send it to the pool. 
		//F: Not convinced this is the smartest procedure, though - for Client Behaviors.
		yield return new WaitForSeconds(duration);
		ParticlePool.StoreObject(pa);	
	}
	
	void EventsOnOnGameStateChanging(GameStates stateUpdate)
	{
		//F: As with normal pools, instantiate this on Initialize, so it's not in the scene when it doesn't need to
		if(stateUpdate == GameStates.initialize){
			// Each initialize event builds a new pool with fresh instances. A request before the
			// first initialize finds ParticlePool null.
			ParticlePool = new level_particle_pool(ParticlePrefab, ParticlePoolStartSize, ParticleDuration);
		}
	}
	
	void OnDisable(){
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;	
		events.OnRequestingOneShotParticle -=EventsOnOnRequestingOneShotParticle;
	}
}
