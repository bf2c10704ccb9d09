/*
 * Each frame during play_game, if this object is on the player's floor, reports its position to
 * the danger icon manager. It picks the trigger method by whether the object lies right or left of
 * the player.
 */
using UnityEngine;

public class ui_danger_icon_trigger : MonoBehaviour
{
    #region Unity Methods
    private void Update()
    {
        if(StateManager.CurrentGameState != GameStates.play_game)
        {
            return;
        }
        if(player_controller.CurrentPlayerFloor == MasterUtilities.PositionToFloor(transform.position))
        {
            if(transform.position.x > player_controller.PlayerPosition.x)
            {
                ui_danger_icon_manager.instance.TriggerRightMarker(transform.position);
            }
            // An object at exactly the player's x triggers neither marker.
            if(transform.position.x < player_controller.PlayerPosition.x)
            {
                ui_danger_icon_manager.instance.TriggerLeftMarker(transform.position);
            }
        }
    }
    #endregion Unity Methods
}
