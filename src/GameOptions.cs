/*
 * Holds a single compile-time limit for hazard particles.
 */
using UnityEngine;

public class GameOptions : MonoBehaviour {

	public const int MaxHazardParticlesStatic = 100;
}
