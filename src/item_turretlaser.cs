/*
 * Charges a laser at the player while they are inside the linked awareness box and directly in the
 * turret's ray, then hits them. Each frame during play it casts a ray along transform.right; if
 * the ray hits the object named player_collider, the line stretches to that distance and fades in
 * from transparent over ChargeTime seconds while a looping charge sound grows louder. When
 * charging completes, a toxic turret sends a toxic hit with ToxicLoad and a deadly one a death
 * event, and the timer restarts. Losing range or line of sight stops the sound and resets the line
 * and timer.
 */
using UnityEngine;

public class item_turretlaser : MonoBehaviour
{
	public item_playerawareness _aware;
	public float ChargeTime = 3;
	public bool CurrentlyAware;
	public bool IsTurretToxic;

	public Color LineColourDeadly = Color.red;
	public Color LineColourToxix = Color.green;
	public float ToxicLoad = 10;
	
	private float _chargeTimer;

	private Color StartColour;
	private Color EndColour;
	public LineRenderer TheLine;
	
	private float _hitpointdistance;

	private AudioSource src;

	private void Start()
	{
		SetLineLength(0);
		var lineColour = IsTurretToxic ? LineColourToxix : LineColourDeadly;
		
		// Same hue with alpha 0, so the beam starts invisible and fades in toward EndColour.
		StartColour = new Color(lineColour.r, lineColour.g, lineColour.b, 0);
		EndColour = lineColour;
		
		SetLineAlpha(StartColour);
		
		gameObject.AddComponent<AudioSource>();
		src = GetComponent<AudioSource>();
		src.playOnAwake = false;
		src.loop = true;
		src.clip = AudioClips.TurretChargingClip;
	}

	private void Update()
	{
		if(!StateManager.IsPlayingIncludingRandom()) return;
		CheckAwareness();
		if (!CurrentlyAware)
		{
			if (src.isPlaying)
			{
				src.Stop();
			}
			return;
		}

		FindPlayer();
		if (_hitpointdistance > 0)
		{

			if (_chargeTimer < ChargeTime)
			{
				_chargeTimer += Time.deltaTime;
				SetLineLength(_hitpointdistance);
				// With ChargeTime 3 and 1.5 seconds charged, the colour is halfway between
				// transparent and full.
				SetLineAlpha(Color.Lerp(StartColour, EndColour, _chargeTimer/ChargeTime));
			}
			else
			{	
				if (IsTurretToxic)
				{
					events.PlayerGotHitByToxicTurret(ToxicLoad);
					events.RequestOneShotParticle(OneShotParticles.BubblesExplosion, player_controller.PlayerPosition);
					events.RequestOneShotSFX(OneShotSFX.OxygenBoom, player_controller.PlayerPosition);
				}
				else
				{
					events.PlayerHitDeath(SourcesOfDeath.LaserTurret);
					events.RequestOneShotSFX(OneShotSFX.SingleBoom, player_controller.PlayerPosition);
				}
				_chargeTimer = 0;
			}

			// Volume follows charge progress, so it drops to 0 right after a hit resets the timer.
			src.volume = PlayerPrefs.GetFloat("sfx_slider")*(_chargeTimer/ChargeTime);

			if (!src.isPlaying)
			{
				src.Play();
			}
		}
		else
		{
			if (src.isPlaying)
			{
				src.Stop();
			}
			SetLineLength(0);
			SetLineAlpha(StartColour);
			_chargeTimer = 0;
			
		}
	}

	private void FindPlayer()
	{
		// Stays 0 unless the ray's first hit is the player, which Update treats as no line of
		// sight.
		_hitpointdistance = 0; // "no y & z - hit" marker
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.right, out hit))
		{
			if (hit.transform.name == "player_collider")
			{
				_hitpointdistance = hit.distance;
			}
		}
	}

	private void CheckAwareness()
	{
		if (_aware.PlayerInRange)
		{
			if (!CurrentlyAware) CurrentlyAware = _aware.PlayerInRange;
		}
		else
		{
			if (CurrentlyAware)
			{
				CurrentlyAware = _aware.PlayerInRange;
				SetLineAlpha(StartColour);
				SetLineLength(0);
				_chargeTimer = 0;
			}
		}
	}

	void SetLineLength(float length)
	{
		// Point 1 sits along local x, so the beam points the same way as the ray.
		TheLine.SetPosition(1, new Vector3(length, 0, 0));
	}
	
	void SetLineAlpha(Color col)
	{
		TheLine.material.color = col;
		TheLine.SetColors(col, col);
	}
}
