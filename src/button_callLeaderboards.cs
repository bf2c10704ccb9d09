/*
 * Opens the game service leaderboards screen when invoked.
 */
using UnityEngine;

public class button_callLeaderboards : MonoBehaviour
{
	private void CallLeaderboards()
	{
		SA_Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI();
	}
	
}
