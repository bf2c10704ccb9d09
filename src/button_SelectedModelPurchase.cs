/*
 * Keeps the model shop button in step with the selected model and gold. It shows "Buy" for unowned
 * models and "Equip" for owned ones, with colour and sprite marking whether the action is
 * available. Gold refreshes, model previews and entering the model select screen each trigger a
 * refresh at the end of the frame. PerformButtonAction picks its action from the label text alone.
 */
using UnityEngine;
using System.Collections;

public class button_SelectedModelPurchase : MonoBehaviour {




	public tk2dTextMesh buttonText;
	public tk2dSlicedSprite buttonSprite;
	private string EquipText="Equip";
	private string PurchaseText="Buy";
	public Color ActionAvailableColour= Color.white;
	public Color ActionUnavailableColour= Color.black;
	/// <summary>
	/// tk2d sprite ids for the button background in the available and unavailable looks.
	/// </summary>
	public int AffordableButtonID=67;
	public int NotAffordableButtonID=69;

	
	void OnEnable()
	{

		events.OnRefreshingCurrentGold+=EventsOnOnRefreshingCurrentGold;
		events.OnRequestingPlayerModelPreview +=  EventsOnOnRequestingPlayerModelPreview;
        events.OnGameStateChanging += EventsOnOnGameStateChanging;
	}

    void EventsOnOnGameStateChanging(GameStates stateUpdate)
    {
        if (stateUpdate==GameStates.player_model_select_screen)
        {
            StartCoroutine(FrameDelay());
        }
    }



	void EventsOnOnRequestingPlayerModelPreview (string modelName)
	{
		StartCoroutine(FrameDelay());
	}



	void EventsOnOnRefreshingCurrentGold ()
	{
		StartCoroutine(FrameDelay());
	}




	void OnDisable ()
	{
		events.OnRefreshingCurrentGold-=EventsOnOnRefreshingCurrentGold;
        events.OnRequestingPlayerModelPreview -= EventsOnOnRequestingPlayerModelPreview;
        events.OnGameStateChanging -= EventsOnOnGameStateChanging;

	}

	IEnumerator FrameDelay()
	{
		// Waiting for the end of the frame lets other listeners of the same event finish their
		// changes before the profile is read.
		yield return new WaitForEndOfFrame();
		RefreshButtonText();
	}


	public void RefreshButtonText()
	{

		bool hasmodel= profile_manager.PlayerProfile.Models.HasPlayerModel(player_model_manager.CurrentlySelectedModel);
		
		string tex=hasmodel?EquipText:PurchaseText;
		
		Color colcol=ActionAvailableColour;
		
		
		int spriteid= AffordableButtonID;
		
		
		
		
		// Two cases mark the button unavailable: an unowned model the player can't afford, and an
		// owned model that is already equipped. For example, an owned and equipped model shows
		// "Equip" in the unavailable colour and sprite.
		if (!hasmodel && !profile_manager.CanAffordModel() )
		{
			colcol=ActionUnavailableColour;
			spriteid=NotAffordableButtonID;
		}


		if (hasmodel && profile_manager.PlayerProfile.Models.LastModelSelected==player_model_manager.CurrentlySelectedModel)
		{

			colcol=ActionUnavailableColour;
			spriteid=NotAffordableButtonID;
		}
		
		
		
		buttonText.text=tex;
		buttonText.color=colcol;
		buttonSprite.SetSprite(spriteid);
		
		
		
		
	}
	
	
	public void PerformButtonAction()
	{
		
		// The label alone chooses the action, so an owned model that is already equipped still
		// runs the equip steps.
		if (buttonText.text==EquipText)
		{
			
			events.SelectPlayerModel(player_model_manager.CurrentlySelectedModel);
			
			profile_manager.PlayerProfile.Models.LastModelSelected = player_model_manager.CurrentlySelectedModel;
			profile_manager.PlayerProfile.Models.SaveLastModelSelected();

			// After equipping, the game returns to shop_display.
			events.RequestGameStateChange(GameStates.shop_display);
			
			RefreshButtonText();
			
		}


		// This is checked after the Equip branch, and an equip leaves the label as Equip, so an
		// equip never falls through to a purchase.
		if (buttonText.text==PurchaseText)
		{
			
			if (profile_manager.CanAffordModel())
			{
				// The model is granted while the gold is still there, then the gold is removed.
				profile_manager.PlayerProfile.Models.PurchasePlayerModel(player_model_manager.CurrentlySelectedModel);
				profile_manager.RemoveGold(7500);
				
				// The new model is selected at once, but LastModelSelected is not saved, so after
				// the refresh the label reads Equip in the available colour.
				events.SelectPlayerModel(player_model_manager.CurrentlySelectedModel);
				
				
				RefreshButtonText();
				
				
				
			}
			
			
		}
		
		
	}



}
