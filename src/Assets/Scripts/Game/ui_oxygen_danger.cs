/*
 * Flashes an oxygen warning sprite and plays an alarm while the player's oxygen is low during
 * unpaused play. The player_oxygen reference is taken when the state turns to playerappearing and
 * dropped on the win or death screen. Every state change stops the alarm. Update cycles the sprite
 * colour from StartColour to EndColour. An air-bubble event sets a grace counter that keeps the
 * alarm silent for WarningGraceTime seconds.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Game
{
	public class ui_oxygen_danger : MonoBehaviour
	{
		public Color StartColour;
		public Color EndColour;
		public float FadeTime;
		private float _fadeTimer;
		private player_oxygen oxy;
		public tk2dSlicedSprite Warning;
		public AudioSource oxygenalarm;
		public float oxygenalarmstartingvolume;
		private float _warningCounter;
		public float WarningThreshold = 0.2f;
		public float WarningGraceTime = 3f;

		void OnEnable ()
		{
			oxygenalarmstartingvolume = oxygenalarm.volume;
			Warning.color = StartColour;
			events.OnGameStateChanging += EventsOnOnGameStateChanging;
			events.OnPlayerHittingAirbubble += EventsOnOnPlayerHittingAirbubble;
		}

		private void EventsOnOnPlayerHittingAirbubble ()
		{
			_warningCounter = WarningGraceTime;
		}

		void OnDisable ()
		{
			oxygenalarm.volume = oxygenalarmstartingvolume;
			events.OnGameStateChanging -= EventsOnOnGameStateChanging;
			events.OnPlayerHittingAirbubble -= EventsOnOnPlayerHittingAirbubble;
		}

		private void EventsOnOnGameStateChanging (GameStates stateUpdate)
		{
			if (stateUpdate == GameStates.playerappearing)
			{
				oxy = player_controller.PlayerTransform.GetComponent<player_oxygen> ();
				Warning.color = StartColour;
			}

			if (stateUpdate == GameStates.winScreen)
			{
				oxy = null;
				Warning.color = StartColour;
			}

			if (stateUpdate == GameStates.deathscreen)
			{
				oxy = null;
				Warning.color = StartColour;
			}

			if (oxygenalarm.isPlaying)
			{
				oxygenalarm.Stop ();
			}
		}

		void Update ()
		{
			if (StateManager.CurrentGameState != GameStates.play_game)
			{
				return;
			}

			if (StateManager.CurrentlyPaused)
			{
				return;
			}

			if (oxy != null)
			{
				if (oxy.OxygenSliderValue () < WarningThreshold)
				{
					if (_fadeTimer < 1f)
					{
						Warning.color = Color.Lerp (StartColour, EndColour, _fadeTimer);
						// The divisor is oxygen clamped to 0.2 to 1. With the default
						// WarningThreshold of 0.2, every value that reaches this line clamps to
						// 0.2, so _fadeTimer rises at a fixed 5/FadeTime per second. Only a raised
						// threshold makes the rate depend on oxygen.
						_fadeTimer += Time.deltaTime / FadeTime / Mathf.Clamp (oxy.OxygenSliderValue (), 0.2f, 1f);
					}
					else
					{
						_fadeTimer = 0f;
					}

					if (!oxygenalarm.isPlaying)
					{
						// Each start scales the volume by the saved sfx_slider preference.
						// OnDisable restores the volume captured in OnEnable.
						oxygenalarm.volume = oxygenalarmstartingvolume * PlayerPrefs.GetFloat ("sfx_slider");
						oxygenalarm.Play ();
					}
				}
				else
				{
					Warning.color = StartColour;
					if (oxygenalarm.isPlaying)
					{
						oxygenalarm.Stop ();
					}
				}

				// While the grace counter is positive, this stops the alarm in the same frame it
				// was restarted above, so it stays silent until the counter runs out.
				if (oxygenalarm.isPlaying && _warningCounter > 0f)
				{
					oxygenalarm.Stop ();
				}

				_warningCounter -= Time.deltaTime;
			}
			else
			{
				// With no player tracked, the counter is zeroed so no grace time is left over when
				// tracking resumes.
				_warningCounter = 0f;
			}
		}
	}
}
