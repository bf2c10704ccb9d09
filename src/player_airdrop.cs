/*
 * Plays the particle effect and a one-shot sound at this position whenever the shield-saving event
 * fires, then stops the particle after ParticleLifeTime seconds through a coroutine.
 */
using System.Collections;

using UnityEngine;

public class player_airdrop : MonoBehaviour
{
	public ParticleSystem TheParticle;
	public float ParticleLifeTime = 1.5f;
	
	void OnEnable() {
		events.OnShieldSavingPlayer += EventsOnOnShieldSavingPlayer;
	}

	void EventsOnOnShieldSavingPlayer() {
		TheParticle.Play();
		events.RequestOneShotSFX(OneShotSFX.OxygenPickup, transform.position);
		StartCoroutine(DisableParticles());
	}

	private IEnumerator DisableParticles() {
		yield return new WaitForSeconds(ParticleLifeTime);
		TheParticle.Stop();
	}
	
	/// <summary>
	/// Unsubscribing here pairs with the subscription in OnEnable, so a disabled object no longer
	/// reacts.
	/// </summary>
	void OnDisable() {
		events.OnShieldSavingPlayer -= EventsOnOnShieldSavingPlayer;
	}
}
