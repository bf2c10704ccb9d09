/*
 * Passes top-notification request events to the inherited RequestNotification, subscribing on
 * enable and unsubscribing on disable.
 */
namespace Assets.Scripts.Game
{
	public class ui_notification_queue_top : ui_notification_queue
	{
		void OnEnable ()
		{
			events.OnRequestingTopNotification += EventsOnOnRequestingTopNotification;
		}

		private void EventsOnOnRequestingTopNotification (string message)
		{
			RequestNotification (message);
		}

		void OnDisable ()
		{
			events.OnRequestingTopNotification -= EventsOnOnRequestingTopNotification;
		}
	}
}
