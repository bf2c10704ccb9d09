using System;
using UnityEngine;

namespace Assets.Scripts.Game
{
	/// <summary>
	/// On state.
	/// Use this small script to check what the state is
	/// </summary>
	public class UIAnim_OnState : MonoBehaviour
	{
		/// <summary>
		/// A state in OnGameStates brings the panel in; once in, it stays for states in either
		/// list.
		/// </summary>
		public GameStates[] OnGameStates;
		public GameStates[] StayOnGameStates;

		/// <summary>
		/// Starts false, so nothing moves until the first matching state.
		/// </summary>
		private bool _inPlace;

		public UIAnim_move mover;
		public UIAnim_scale scaler;
		public UIAnim_fade fader;
		public UIAnim_fadetiled fadert;
		public UIAnim_enabler enabler;
		public UIAnim_disabler disabler;

		public bool DebugButton;


		// Use this for initialization
		void Awake ()
		{
			//If we couldn't find it on awake we probably don't have a local script and we can try to overcome that by finding any script
			if (mover == null) { mover = this.GetComponent<UIAnim_move> (); }
			if (fader == null) { fader = this.GetComponent<UIAnim_fade> (); }
			if (fadert == null) { fadert = this.GetComponent<UIAnim_fadetiled> (); }
			if (scaler == null) { scaler = this.GetComponent<UIAnim_scale> (); }
			if (enabler == null) { enabler = this.GetComponent<UIAnim_enabler> (); }
			if (disabler == null) { disabler = this.GetComponent<UIAnim_disabler> (); }
		}

		void OnEnable ()
		{
			//Let's check if the state has changed
			events.OnGameStateChanging += EventsOnOnGameStateChanging;
		}

		private void EventsOnOnGameStateChanging(GameStates stateUpdate)
		{
			if (DebugButton) { Debug.Log (gameObject.name + "Processing state request " + stateUpdate + " at " + Time.time); }



			System.Boolean onState = MatchOnStates (stateUpdate, OnGameStates);
			System.Boolean stayOnState = MatchOnStates (stateUpdate, StayOnGameStates);

			if (_inPlace)
			{
				//We could have just finished the transition from and back into on the on state
				if (onState)
				{
					return;
				}

				// A state found in neither list sends the panel out.
				if (!stayOnState)
				{
					
					if (DebugButton) { Debug.Log (gameObject.name + "Moving to away position on " + stateUpdate + stateUpdate + " at " + Time.time); }
					//We are in, but because the game state is no longer valid, we need to move out
					MoveToAwayPosition ();
					_inPlace = false;
				}
			}
			else
			{
				// A panel that is out ignores StayOnGameStates.
				if (onState)
				{
					if (DebugButton) { Debug.Log (gameObject.name + "Moving in position on " + stateUpdate + stateUpdate + " at " + Time.time); }
					MoveInPosition ();
					_inPlace = true;
				}
			}
		}

		void OnDisable ()
		{
			events.OnGameStateChanging -= EventsOnOnGameStateChanging;
		}

		/// <summary>
		/// Runs every animator that is present; enabler and disabler are swapped, so the disabler's
		/// objects turn off while the panel is in.
		/// </summary>
		public void MoveInPosition ()
		{
			if (mover != null) {
				mover.MoveIn ();
			}

			if (scaler != null) {
				scaler.ScaleIn ();
			}

			if (fader != null) {
				fader.FadeIn ();
			}

			if (fadert != null) {
				fadert.FadeIn ();
			}

			if (enabler != null) {
				enabler.EnableStuff ();
			}

			if (disabler != null) {
				disabler.DisableStuff ();
			}
		}

		/// <summary>
		/// Mirror of MoveInPosition.
		/// </summary>
		public void MoveToAwayPosition ()
		{
			if (mover != null) {
				mover.MoveOut ();
			}

			if (scaler != null) {
				scaler.ScaleOut ();
			}

			if (fader != null) {
				fader.FadeOut ();
			}

			if (fadert != null) {
				fadert.FadeOut ();
			}

			if (enabler != null) {
				enabler.DisableStuff ();
			}

			if (disabler != null) {
				disabler.EnableStuff ();
			}
		}

		/// <summary>
		/// A linear scan; an empty list never matches.
		/// </summary>
		private bool MatchOnStates (GameStates currentState, GameStates[] list)
		{
			for (int i = 0; i < list.Length; i++) {
				if (list [i] == currentState) {
					return true;
				}
			}

			return false;
		}
	}
}
