/*
 * Restores a button's on look by activating OnState and hiding OffState.
 */
using UnityEngine;

namespace Assets.Scripts.Game
{
	public class ui_releaseTKButton : MonoBehaviour
	{
		public GameObject OnState;
		public GameObject OffState;

		public void ReleaseButton ()
		{
			OnState.SetActive (true);
			OffState.SetActive (false);
		}
	}
}
