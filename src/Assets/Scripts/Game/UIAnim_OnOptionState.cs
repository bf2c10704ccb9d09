using System;
using UnityEngine;

namespace Assets.Scripts.Game
{
	/// <summary>
	/// On state.
	/// Use this small script to check what the state is
	/// </summary>
	public class UIAnim_OnOptionState : MonoBehaviour
	{
		/// <summary>
		/// A state in OnOptionStates brings the panel in; once in, it stays only for states listed
		/// in StayOnOptionStates.
		/// </summary>
		public OptionStates[] OnOptionStates;
		public OptionStates[] StayOnOptionStates;

		/// <summary>
		/// Starts false, so the panel counts as out until the first matching state arrives.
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
			events.OnOptionStateChanging += EventsOnOnOptionStateChanging;
		}

		private void EventsOnOnOptionStateChanging(OptionStates stateUpdate)
		{
			if (DebugButton) { Debug.Log (gameObject.name + "Processing state request " + stateUpdate + " at " + Time.time); }



			System.Boolean onState = MatchOnStates (stateUpdate, OnOptionStates);
			System.Boolean stayOnState = MatchOnStates (stateUpdate, StayOnOptionStates);

			// Unlike UIAnim_OnState, a panel that is in leaves on a state found in OnOptionStates
			// unless StayOnOptionStates also lists it.
			if (_inPlace)
			{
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
				// A panel that is out ignores StayOnOptionStates.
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
			events.OnOptionStateChanging -= EventsOnOnOptionStateChanging;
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
		/// Exact mirror of MoveInPosition, with enabler and disabler reversed.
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
		private bool MatchOnStates (OptionStates currentState, OptionStates[] list)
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
