/*
 * Routes large-notification request events into the base queue's RequestNotification while
 * enabled, so large messages share its cooldown and object pool.
 */
namespace Assets.Scripts.Game
{
	public class ui_notification_queue_large : ui_notification_queue
	{
		void OnEnable ()
		{
			events.OnRequestingLargeNotification += EventsOnOnRequestingLargeNotification;
		}

		private void EventsOnOnRequestingLargeNotification (string message)
		{
			RequestNotification (message);
		}

		void OnDisable ()
		{
			events.OnRequestingLargeNotification -= EventsOnOnRequestingLargeNotification;
		}
	}
}
