/*
 * Forwards each bottom-notification request event to the inherited RequestNotification while
 * enabled, so these messages get the shared cooldown and pool.
 */
namespace Assets.Scripts.Game
{
	public class ui_notification_queue_bottom : ui_notification_queue
	{
		void OnEnable ()
		{
			events.OnRequestingBottomNotification += EventsOnOnRequestingBottomNotification;
		}

		private void EventsOnOnRequestingBottomNotification (string message)
		{
			RequestNotification (message);
		}

		void OnDisable ()
		{
			events.OnRequestingBottomNotification -= EventsOnOnRequestingBottomNotification;
		}
	}
}
