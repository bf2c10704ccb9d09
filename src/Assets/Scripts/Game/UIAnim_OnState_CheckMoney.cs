/*
 * Hides its UI animation group on every game-state change except the death, win and random-game
 * death screens. Awake fills any unassigned animator reference from the same object. The enable
 * and disable pair holds the state-change subscription only while the component is active. The two
 * public move methods drive each animator that is present, in one fixed order, and then record the
 * result in _inPlace.
 */
using UnityEngine;

namespace Assets.Scripts.Game
{
	/// <summary>
	/// On state.
	/// Use this small script to check what the state is
	/// </summary>
	public class UIAnim_OnState_CheckMoney : MonoBehaviour
	{
		public GameStates[] OnGameStates;
		public GameStates[] StayOnGameStates;

		/// <summary>
		/// The move methods set this flag, not the handler, and the handler only reads it for its
		/// debug log.
		/// </summary>
		public bool _inPlace;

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
			if (DebugButton) { Debug.Log (gameObject.name + "Processing state request " + stateUpdate + " at " + Time.time + " with in place " + _inPlace); }

			// Example: a change to deathscreen leaves the group where it is. A change to any other
			// state calls MoveToAwayPosition, even when _inPlace is already false, because the
			// flag is not checked here.
			if (stateUpdate != GameStates.deathscreen &&
			    stateUpdate != GameStates.winScreen &&
			    stateUpdate != GameStates.randomgame_deathscreen)
			{
				MoveToAwayPosition ();
			}
		}

		void OnDisable ()
		{
			events.OnGameStateChanging -= EventsOnOnGameStateChanging;
		}

		/// <summary>
		/// Each animator runs only if it is assigned. The disabler is driven the opposite way to
		/// the enabler (DisableStuff here, EnableStuff on the way out), so the two components
		/// always end in opposite states.
		/// </summary>
		public void MoveInPosition ()
		{
			if (mover != null)
			{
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

			_inPlace = true;
		}

		/// <summary>
		/// Mirrors MoveInPosition: same order, the opposite call on each animator, and _inPlace
		/// cleared last.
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

			_inPlace = false;
		}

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
