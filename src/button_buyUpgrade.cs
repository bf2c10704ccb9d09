/*
 * Colors a buy button's label from the player's gold and purchase record for one upgrade. It
 * recolors on Start, and also one frame-end after each gold refresh or game state change, while
 * enabled.
 */
using UnityEngine;
using System.Collections;

public class button_buyUpgrade : MonoBehaviour
{
	public Upgrades RelevantUpgrade;
	public tk2dTextMesh BuyButton;
	
	private void OnEnable()
	{
		events.OnRefreshingCurrentGold += EventsOnOnRefreshingCurrentGold;
		events.OnGameStateChanging += EventsOnOnGameStateChanging;
	}
	
	private void EventsOnOnGameStateChanging(GameStates stateUpdate)
	{
		StartCoroutine(FrameDelay());
	}
	
	private void EventsOnOnRefreshingCurrentGold()
	{
		StartCoroutine(FrameDelay());
	}

    /// <summary>
    /// Waits for the end of the current frame so that the profile is read after the event callback
    /// returns, not during it.
    /// </summary>
    IEnumerator FrameDelay()
    {
        yield return new WaitForEndOfFrame();
        SetTextState();
    }
	
	private void OnDisable()
	{
		events.OnRefreshingCurrentGold -= EventsOnOnRefreshingCurrentGold;
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
	}

	// Use this for initialization
	void Start () {
		SetTextState();
	}
	
	public void TryToPurchaseUpgrade()
	{
		if (CanBuyUpgrade())
			profile_manager.PlayerProfile.Stats.PurchaseUpgrade(RelevantUpgrade);
	}
	
	private void SetTextState()
	{
		// Later checks override earlier ones, so purchased beats affordable. With cost 100, gold
		// 150 and the upgrade bought, the label ends up black; unbought it is white, and with gold
		// 50 it is gray.
		Color finalColor = Color.gray;
		
		if (CanBuyUpgrade())
		{
			finalColor = Color.white;
		}
		if (HasBoughtUpgrade())
		{
			finalColor = Color.black;
		}
		BuyButton.color = finalColor;
	}
	
	private bool CanBuyUpgrade()
	{
		// This logs on every call, including every recolor.
		Debug.Log(profile_manager.AvailableUpgrades[(int)RelevantUpgrade].GoldCost+" vs "+profile_manager.PlayerProfile.Metrics.CurrentGold);
		// The upgrade enum's integer value indexes the catalog; an exact match counts as
		// affordable, so cost 100 with gold 100 returns true.
		return profile_manager.AvailableUpgrades[(int)RelevantUpgrade].GoldCost <= profile_manager.PlayerProfile.Metrics.CurrentGold;
	}
	
	private bool HasBoughtUpgrade()
	{
		return profile_manager.PlayerProfile.Stats.HasPurchasedUpgrade(RelevantUpgrade);
	}	
}
