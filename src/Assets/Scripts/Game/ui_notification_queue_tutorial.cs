using UnityEngine;

namespace Assets.Scripts.Game
{
	/// <summary>
	/// Tutorial messages skip the cooldown and the active list, so each shows at once and this
	/// queue never takes it back.
	/// </summary>
	public class ui_notification_queue_tutorial : ui_notification_queue
	{
		void OnEnable ()
		{
			events.OnRequestingTutorialNotification += EventsOnOnRequestingTutorialNotification;
		}

		private void EventsOnOnRequestingTutorialNotification (string message)
		{
			SpawnNotification (message);
		}

		public override void SpawnNotification (string text)
		{
			ui_notification notification = GrabNotification ();
			notification.gameObject.SetActive (true);
			notification.SetMessage (text);
			// Every tutorial message also plays the success accent.
			events.RequestOneShotSFX (OneShotSFX.AccentSuccess, Vector3.zero);
		}

		void OnDisable ()
		{
			events.OnRequestingTutorialNotification -= EventsOnOnRequestingTutorialNotification;
		}
	}
}
