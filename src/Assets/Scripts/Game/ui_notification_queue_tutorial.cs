using UnityEngine;

namespace Assets.Scripts.Game
{
	/// <summary>
	/// Tutorial messages skip the cooldown, so each shows at once; the queue takes a message back
	/// once it has been closed.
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
			// A message goes inactive once the player closes it, and then returns to the pool.
			foreach (ui_notification shown in ActiveNotifications.FindAll (n => !n.gameObject.activeSelf))
			{
				ActiveNotifications.Remove (shown);
				IdleNotifications.Enqueue (shown);
			}

			ui_notification notification = GrabNotification ();
			notification.gameObject.SetActive (true);
			notification.SetMessage (text);
			ActiveNotifications.Add (notification);
			// Every tutorial message also plays the success accent.
			events.RequestOneShotSFX (OneShotSFX.AccentSuccess, Vector3.zero);
		}

		void OnDisable ()
		{
			events.OnRequestingTutorialNotification -= EventsOnOnRequestingTutorialNotification;
		}
	}
}
