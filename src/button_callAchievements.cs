/*
 * Opens the game service achievements screen when invoked.
 */
using UnityEngine;

public class button_callAchievements : MonoBehaviour
{
	private void CallAchievements()
	{
		SA_Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
	}	
}
