using UnityEngine;
using System.Collections;

/// <summary>
/// Stack-based pool, so the most recently returned effect is reused first.
/// </summary>
public class level_particle_pool {
	//Similar to gopool in principle, but with particle effects instead.
	//F: Afaik there is no issue in exposing these particle properties to the outside
	private System.Collections.Generic.Stack<ParticleSystem> UnusedObjects;
    private ParticleSystem prefab;
    private int worldIndex;
    private int poolIndex;
	//F: enabling passing the particle duration
	public float ParticleDuration;

	public level_particle_pool(ParticleSystem pref, int startingPool, float duration)
    {
        prefab = pref;
		
		UnusedObjects = new System.Collections.Generic.Stack<ParticleSystem>();
		
		ParticleDuration = duration;
		for (int i = 0; i < startingPool; i++)
        {
            // Pre-warms the pool. Each new instance is stored, and therefore deactivated, right
            // away.
            StoreObject(CreateObject());
        }
    }
	
	//store: effectively setting object to be useable by others - send the object back to it's pool.
	public void StoreObject(ParticleSystem obj){
		obj.gameObject.SetActive(false);
		
		UnusedObjects.Push(obj);
	}

    //grab: but this late.
    public ParticleSystem GrabObject()
    {
        // The pool grows on demand. A newly created instance is returned without StoreObject, so
        // it keeps the prefab's active state.
        if (UnusedObjects.Count > 0)
        {
            return UnusedObjects.Pop();
        }
        return CreateObject();
    }
	
	//create: a little celebration, because it's a new particle created.
	public ParticleSystem CreateObject()
    {
        // Instantiate<ParticleSystem> already returns the component, so GetComponent yields that
        // same one.
        return Object.Instantiate<ParticleSystem>(prefab).GetComponent<ParticleSystem>();
    }
}
