/*
 * Mutes the slider when it is above zero; otherwise sets it to 0.5.
 */
using UnityEngine;

namespace Assets.Scripts.Game
{
	public class ui_options_setslidertozero : MonoBehaviour
	{
		public UI_saveslidervalue slider;

		public void KillVolume ()
		{
			if (slider.theBar.Value > 0f)
			{
				slider.SetVolume (0f);
			}
			else
			{
				slider.SetVolume (0.5f);
			}
		}
	}
}
