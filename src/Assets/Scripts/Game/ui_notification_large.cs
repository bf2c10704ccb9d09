/*
 * Shows a large notification at the middle-centre UI anchor. SetMessage reparents the object,
 * resets it to startingVector and clears all three visuals to transparent, then starts a slide by
 * LerpVector over LerpTime and a staged fade-in. Decloak fades the background over FadeInTime.
 * After a quarter of that time it fades the text and flash highlight over the remaining three
 * quarters, blanks the flash when they end, and sets everything transparent PersistTime after the
 * quarter mark. The three FadeSprite overloads run the same colour lerp for each sprite type.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Game
{
	public class ui_notification_large : ui_notification
	{
		public tk2dSlicedSprite background;
		public tk2dSprite flashhighlight;
		public float FadeInTime;
		public float PersistTime;
		/// <summary>
		/// Transparent white: it hides a sprite but keeps its tint white, so a later lerp to
		/// Color.white changes only the alpha.
		/// </summary>
		public Color WhiteTransp = new Color (1f, 1f, 1f, 0f);
		/// <summary>
		/// Peak flash colour, white at 0.3 alpha. The highlight fades up to it, then CloakFlash
		/// blanks it.
		/// </summary>
		public Color WhiteFlashMax = new Color (1f, 1f, 1f, 0.3f);

		public override void Setup ()
		{
		}

		public override void SetMessage (string msg)
		{
			// The visuals are cleared first because a reused notification may still hold its last
			// colours, and FadeSprite lerps from whatever colour the sprite currently has.
			SetSpriteAlpha (background, WhiteTransp);
			SetSpriteAlpha (flashhighlight, WhiteTransp);
			SetSpriteAlpha (NotificationMessage, WhiteTransp);
			transform.parent = UI_middleCenterTransform.instance.transform;
			transform.localPosition = startingVector;
			StartCoroutine (Decloak ());
			LeanTween.moveLocal (gameObject, startingVector + LerpVector, LerpTime);
			NotificationMessage.text = msg;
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
			// Example: FadeInTime 1 and PersistTime 2 give a background fade from 0 to 1 s and a
			// text and flash fade from 0.25 to 1 s. The flash is blanked at 1 s and everything is
			// hidden at 2.25 s, because the persist delay starts at the quarter mark.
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

		private IEnumerator FadeSprite (tk2dSprite sprite, Color endcolour, float time)
		{
			float progress = 0f;
			// step is the fraction of the fade covered per second. A time of 0 makes it infinite,
			// so Color.Lerp, which clamps progress to 1, lands on endcolour in the first frame.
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
