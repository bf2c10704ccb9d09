/*
 * Drives the thruster particles and engine sound from the parent player_controller's state each
 * frame. While an acceleration-change timer runs, fast or slow effects are chosen by comparing the
 * modifier with its default. Otherwise, positive horizontal speed selects the normal effects. The
 * low-gravity effect follows the gravity timer, and the jump burst plays on the controller's
 * PlayerJumped event. Volume eases toward a target that the chosen mode sets.
 */
using UnityEngine;

public class player_thrusters : MonoBehaviour {
    
    public player_controller playa;

    public ParticleSystem Normal1;
    public ParticleSystem Normal2;

    public ParticleSystem Fast1;
    public ParticleSystem Fast2;

    public ParticleSystem Slow1;
    public ParticleSystem Slow2;

    public ParticleSystem JumpThurst;
    public ParticleSystem LowGravityThrust;
    
    public AudioSource Source;
    private float _sourceTargetVolume;
    public AudioClip ThrustersClip;

    void Start() {
        // This overwrites any inspector value, so the parent must carry the controller. OnDisable
        // relies on this reference for unsubscribing.
        playa = transform.parent.GetComponent<player_controller>();
        playa.PlayerJumped += PlayaOnPlayerJumped;
        Source.volume = 0;
        _sourceTargetVolume = 0.0f;
    }

    private void PlayaOnPlayerJumped() {
        JumpThurst.Play();
    }

    void OnDisable() {
        playa.PlayerJumped -= PlayaOnPlayerJumped;
    }
	
    void Update() {
        // The timer takes priority over speed. When neither condition holds, nothing is switched
        // and the previous particles and target volume remain.
        if (playa._accelerationChangeTimer > 0) {
            if (playa.AccelerationModifier > playa.AccelerationModifierDefault) {
                EnableFast();
            }
            else {
                EnableSlow();
            }
        }
        else if (playa._currentHorizontalSpeed > 0) {
            EnableNormal();
        }
        
        // Lerp with deltaTime closes that fraction of the gap each frame. For example, starting at
        // volume 0 with a target of 0.15 at 60 fps, the first frame reaches about 0.0025.
        Source.volume = Mathf.Lerp(Source.volume, _sourceTargetVolume, Time.deltaTime);
        
        if (playa._gravitymultipliertimer > 0) {
            if (!LowGravityThrust.isPlaying) {
                LowGravityThrust.Play();
            }
        }
        else {
            if (LowGravityThrust.isPlaying) {
                LowGravityThrust.Stop();
            }
        }
        
        // This runs after mode selection, so on a death frame the particles just enabled are
        // stopped and the target volume drops to 0.
        if (player_controller.IsDead) {
            Source.Stop();
            DisableAll();
        }
    }
    
    void SetAudioSource(float vol) {
        // The target is scaled by the stored sfx_slider value. For example, 0.25 × 0.8 gives 0.2.
        // A missing key reads 0, which makes the source silent.
        _sourceTargetVolume = vol * PlayerPrefs.GetFloat("sfx_slider");
        if (Source.isPlaying == false) {
            Source.Play();
        }
    }

    void EnableNormal() {
        SetAudioSource(0.15f);
        EnableParticle(Normal1);
        EnableParticle(Normal2);
        DisableParticle(Fast1);
        DisableParticle(Fast2);
        DisableParticle(Slow1);
        DisableParticle(Slow2);
    }

    void EnableFast() {
        SetAudioSource(0.25f);
        EnableParticle(Fast1);
        EnableParticle(Fast2);
        DisableParticle(Normal2);
        DisableParticle(Normal1);
        DisableParticle(Slow1);
        DisableParticle(Slow2);
    }

    void EnableSlow() {
        SetAudioSource(0.15f);
        EnableParticle(Slow1);
        EnableParticle(Slow2);
        DisableParticle(Fast1);
        DisableParticle(Fast2);
        DisableParticle(Normal1);
        DisableParticle(Normal2);
    }

    void DisableAll() {
        _sourceTargetVolume = 0.0f;
        DisableParticle(Fast1);
        DisableParticle(Fast2);
        DisableParticle(Normal1);
        DisableParticle(Normal2);
        DisableParticle(Slow1);
        DisableParticle(Slow2);
    }

    void EnableParticle(ParticleSystem party) {
        // Play is only called when the system is stopped, so calling this every frame doesn't
        // restart the emission.
        if (!party.isPlaying) {
            party.Play();
        }
    }

    void DisableParticle(ParticleSystem party) {
        if (party.isPlaying) {
            party.Stop();
        }
    }
}
