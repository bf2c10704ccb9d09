/*
 * Rate-limits notification messages and reuses their objects from a pool. RequestNotification
 * shows a message at once if the cooldown timer has run out, and otherwise queues it. Update
 * counts the timer down and releases one queued message each time it reaches zero. Each shown
 * notification goes into ActiveNotifications until a coroutine returns it to IdleNotifications
 * after QueueCleanupTime. Any game-state change empties the queue, deactivates every active
 * notification and stops those coroutines. InitializeNotificationList, run from Start, must create
 * the collections before any request arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game
{
	public class ui_notification_queue : MonoBehaviour
	{
		public Queue<string> StringQ;
		public float QueueTime;
		private float _queueTimer;
		public GameObject QueuePrefab;
		public float QueueCleanupTime;
		public int StartingNotifications;
		public Queue<ui_notification> IdleNotifications;
		public List<ui_notification> ActiveNotifications;
		public bool Debug;

		void OnEnable ()
		{
			events.OnGameStateChanging += EventsOnOnGameStateChanging;
		}

		/// <summary>
		/// StopAllCoroutines is needed after the manual return. Without it, each pending TakeItBack
		/// would later enqueue its notification into IdleNotifications a second time.
		/// </summary>
		private void EventsOnOnGameStateChanging (GameStates stateUpdate)
		{
			if (StringQ.Count > 0)
			{
				StringQ.Clear ();
			}

			if (ActiveNotifications.Count > 0)
			{
				foreach (ui_notification notification in ActiveNotifications)
				{
					notification.gameObject.SetActive (false);
					IdleNotifications.Enqueue (notification);
				}
			}

			ActiveNotifications.Clear ();
			StopAllCoroutines ();
		}

		void OnDisable ()
		{
			events.OnGameStateChanging -= EventsOnOnGameStateChanging;
		}

		void Start ()
		{
			InitializeNotificationList ();
		}

		void Update ()
		{
			// Example: with QueueTime 1, three requests in one frame show the first at once and
			// the others about 1 s and 2 s later. Update dequeues only once the timer is no longer
			// positive.
			if (_queueTimer > 0f)
			{
				_queueTimer -= Time.deltaTime;
			}
			else if (StringQ.Count > 0)
			{
				_queueTimer = QueueTime;
				SpawnNotification (StringQ.Dequeue ());
			}
		}

		public virtual void RequestNotification (string notification)
		{
			if (_queueTimer > 0f)
			{
				StringQ.Enqueue (notification);
			}
			else
			{
				SpawnNotification (notification);
				_queueTimer = QueueTime;
			}
		}

		public virtual void SpawnNotification (string text)
		{
			ui_notification notification = GrabNotification ();
			notification.gameObject.SetActive (true);
			notification.SetMessage (text);
			ActiveNotifications.Add (notification);
			StartCoroutine (TakeItBack (notification, QueueCleanupTime));
		}

		private IEnumerator TakeItBack (ui_notification notification, float delay)
		{
			yield return new WaitForSeconds (delay);
			ActiveNotifications.Remove (notification);
			notification.gameObject.SetActive (false);
			IdleNotifications.Enqueue (notification);
		}

		public void InitializeNotificationList ()
		{
			StringQ = new Queue<string> ();
			IdleNotifications = new Queue<ui_notification> ();
			ActiveNotifications = new List<ui_notification> ();
			CreateNewNotification (StartingNotifications);
		}

		/// <summary>
		/// The pool grows on demand: when no idle notification remains, a new prefab instance is
		/// made and later joins the idle queue through TakeItBack. Nothing here destroys instances.
		/// </summary>
		public ui_notification GrabNotification ()
		{
			if (IdleNotifications.Count > 0)
			{
				return IdleNotifications.Dequeue ();
			}

			GameObject spawned = Instantiate<GameObject> (QueuePrefab);
			return spawned.GetComponent<ui_notification> ();
		}

		public void CreateNewNotification (int amount)
		{
			for (int i = 0; i < amount; i++)
			{
				GameObject spawned = Instantiate<GameObject> (QueuePrefab);
				IdleNotifications.Enqueue (spawned.GetComponent<ui_notification> ());
				spawned.SetActive (false);
			}
		}
	}
}
