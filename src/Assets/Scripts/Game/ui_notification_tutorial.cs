/*
 * Shows a tutorial notification that pauses play. Like the large notification, it slides in from
 * startingVector and fades in. When the slide tween completes, Pauz pauses the game through both
 * StateManager and the events hub. Disable slides the notification two screen heights down, and
 * DisableObject then unpauses and deactivates it. The game therefore stays paused from the
 * message's arrival until its exit slide ends. Deactivation is also the sign the tutorial queue
 * uses to take the object back into its pool.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Game
{
	public class ui_notification_tutorial : ui_notification
	{
		public tk2dSlicedSprite background;
		public tk2dSprite flashhighlight;
		public float FadeInTime;
		public float PersistTime;
		public Color WhiteTransp = new Color (1f, 1f, 1f, 0f);
		public Color WhiteFlashMax = new Color (1f, 1f, 1f, 0.3f);

		public override void Setup ()
		{
		}

		public override void SetMessage (string msg)
		{
			SetSpriteAlpha (background, WhiteTransp);
			SetSpriteAlpha (flashhighlight, WhiteTransp);
			SetSpriteAlpha (NotificationMessage, WhiteTransp);
			transform.parent = UI_middleCenterTransform.instance.transform;
			transform.localPosition = startingVector;
			StartCoroutine (Decloak ());
			// Pauz runs only when the slide tween completes, so the game keeps running for
			// LerpTime while the message moves in.
			LeanTween.moveLocal (gameObject, startingVector + LerpVector, LerpTime).setOnComplete (Pauz);
			NotificationMessage.text = msg;
		}

		public void Pauz ()
		{
			StateManager.PauseGame ();
			events.PauseGame ();
		}

		private void SetSpriteAlpha (tk2dSlicedSprite sprite, Color col)
		{
			sprite.color = col;
		}

		private void SetSpriteAlpha (tk2dTextMesh mesh, Color col)
		{
			mesh.color = col;
		}

		private void SetSpriteAlpha (tk2dSprite mesh, Color col)
		{
			mesh.color = col;
		}

		private IEnumerator Decloak ()
		{
			StartCoroutine (FadeSprite (background, Color.white, FadeInTime));
			// Same staging as the large notification: the background fades over FadeInTime, and
			// the text and flash start at the quarter mark. The hide delay of PersistTime also
			// starts at the quarter mark.
			yield return new WaitForSeconds (FadeInTime * 0.25f);
			float remaining = FadeInTime * 0.75f;
			StartCoroutine (FadeSprite (NotificationMessage, Color.white, remaining));
			StartCoroutine (FadeSprite (flashhighlight, WhiteFlashMax, remaining));
			StartCoroutine (CloakFlash (remaining));
			StartCoroutine (CloakEverythingDelay (PersistTime));
		}

		private IEnumerator CloakFlash (float wait)
		{
			yield return new WaitForSeconds (wait);
			SetSpriteAlpha (flashhighlight, WhiteTransp);
		}

		private IEnumerator CloakEverythingDelay (float time)
		{
			yield return new WaitForSeconds (time);
			Cloak ();
		}

		private void Cloak ()
		{
			SetSpriteAlpha (background, WhiteTransp);
			SetSpriteAlpha (flashhighlight, WhiteTransp);
			SetSpriteAlpha (NotificationMessage, WhiteTransp);
		}

		public void Disable ()
		{
			// Example: on a screen 1080 pixels high, the target is startingVector plus (0, -2160,
			// 0) in local units.
			Vector3 awayPosition = startingVector + Vector3.down * Screen.height * 2f;
			LeanTween.moveLocal (gameObject, awayPosition, LerpTime).setOnComplete (DisableObject);
		}

		/// <summary>
		/// Unpausing happens here, in the tween's completion callback, not in Disable. Play stays
		/// paused until the exit slide has finished.
		/// </summary>
		public void DisableObject ()
		{
			StateManager.UnPauseGame ();
			events.UnPauseGame ();
			gameObject.SetActive (false);
		}

		private IEnumerator FadeSprite (tk2dSprite sprite, Color endcolour, float time)
		{
			float progress = 0f;
			// step is the fraction of the fade covered per second. A time of 0 gives an infinite
			// step, so Color.Lerp's clamp lands on endcolour in the first frame.
			float step = 1f / time;
			Color startcolour = sprite.color;
			while (progress < 1f)
			{
				progress += Time.deltaTime * step;
				sprite.color = Color.Lerp (startcolour, endcolour, progress);
				yield return null;
			}
		}

		private IEnumerator FadeSprite (tk2dSlicedSprite sprite, Color endcolour, float time)
		{
			float progress = 0f;
			float step = 1f / time;
			Color startcolour = sprite.color;
			while (progress < 1f)
			{
				progress += Time.deltaTime * step;
				sprite.color = Color.Lerp (startcolour, endcolour, progress);
				yield return null;
			}
		}

		private IEnumerator FadeSprite (tk2dTextMesh sprite, Color endcolour, float time)
		{
			float progress = 0f;
			float step = 1f / time;
			Color startcolour = sprite.color;
			while (progress < 1f)
			{
				progress += Time.deltaTime * step;
				sprite.color = Color.Lerp (startcolour, endcolour, progress);
				yield return null;
			}
		}
	}
}
