/*
 * Shows one tier at a time from an ordered list of upgrades. It shows the name, description and
 * price, and switches between three backgrounds for affordable, unaffordable and sold out. Start,
 * gold refreshes and entering a shop or hangar state all recompute which tier is current.
 * Event-driven refreshes wait for the end of the frame. Buying the displayed tier unlocks
 * achievements and plays a coin sound.
 */
using UnityEngine;
using System.Collections;

public class button_buyUpgrades : MonoBehaviour
{
	public Upgrades[] ButtonUpgrades;
	public tk2dTextMesh Price;
	public tk2dTextMesh BuyButton;
	public tk2dTextMesh Description;
	
	public GameObject NormalBackground;
	public GameObject CantAffordBackground;
	public GameObject NoMoreBackGround;
	
	/// <summary>
	/// This is an index into ButtonUpgrades, not an upgrade value; it is set only by
	/// NextLevelToBuy.
	/// </summary>
	private int _currentUpgradeDisplay;
	private void OnEnable()
	{
		events.OnGameStateChanging += EventsOnOnGameStateChanging;
		events.OnRefreshingCurrentGold += EventsOnOnRefreshingCurrentGold;
	}
	
	private void EventsOnOnGameStateChanging(GameStates stateUpdate)
	{
		// Other game states do not refresh this button.
		if (stateUpdate == GameStates.shop_display || stateUpdate == GameStates.shop_real
			|| stateUpdate == GameStates.hangar_only)
		{
			StartCoroutine(FrameDelay());
		}
	}
	
	private void EventsOnOnRefreshingCurrentGold()
	{
		StartCoroutine(FrameDelay());
	}

    IEnumerator FrameDelay()
    {
        yield return new WaitForEndOfFrame();
        _currentUpgradeDisplay = NextLevelToBuy();
        SetTextState();
    }
	
	private void OnDisable()
	{
		events.OnRefreshingCurrentGold -= EventsOnOnRefreshingCurrentGold;
		events.OnGameStateChanging -= EventsOnOnGameStateChanging;
	}

	// Use this for initialization
	void Start () {
		_currentUpgradeDisplay = NextLevelToBuy();
		SetTextState();
	}
	
	public void TryToPurchaseUpgrade()
	{
		// Both checks use the displayed tier. The index is not advanced here; it waits for the
		// next gold refresh or state change.
		if (!HasBoughtUpgrade(ButtonUpgrades[_currentUpgradeDisplay]) && CanBuyUpgrade())
		{
			MasterUtilities.UnlockAchievement("upgrade_get");
			profile_manager.PlayerProfile.Stats.PurchaseUpgrade(ButtonUpgrades[_currentUpgradeDisplay]);
			events.RequestOneShotSFX(OneShotSFX.CoinPickup, transform.position);
			// The last index is the final tier.
			if (_currentUpgradeDisplay == ButtonUpgrades.Length - 1) // finished all of the upgrades
			{
				MasterUtilities.UnlockAchievement("performer");
			}
		}
	}
	
	private void SetTextState()
	{
		// The button starts as can't-afford. Affordable switches it to normal, and already-bought
		// overrides both with sold out.
		CantAffordBackground.SetActive(true);
		NormalBackground.SetActive(false);
		NoMoreBackGround.SetActive(false);
		if (CanBuyUpgrade())
		{
			CantAffordBackground.SetActive(false);
			NormalBackground.SetActive(true);
		}
		if (HasBoughtUpgrade(ButtonUpgrades[_currentUpgradeDisplay]))
		{
			CantAffordBackground.SetActive(false);
			NormalBackground.SetActive(false);
			NoMoreBackGround.SetActive(true);
		}
		
		BuyButton.text = profile_manager.AvailableUpgrades[(int)ButtonUpgrades[_currentUpgradeDisplay]].Name;
		Description.text = profile_manager.AvailableUpgrades[(int)ButtonUpgrades[_currentUpgradeDisplay]].Description;
		Price.text = profile_manager.AvailableUpgrades[(int)ButtonUpgrades[_currentUpgradeDisplay]].GoldCost + "G";
	}
	
	private bool CanBuyUpgrade()
	{
		return profile_manager.AvailableUpgrades[(int)ButtonUpgrades[_currentUpgradeDisplay]].GoldCost <= profile_manager.PlayerProfile.Metrics.CurrentGold;
	}
	
	private bool HasBoughtUpgrade(Upgrades RelevantUpgrade)
	{
		return profile_manager.PlayerProfile.Stats.HasPurchasedUpgrade(RelevantUpgrade);
	}
	
	/// <summary>
	/// The loop keeps overwriting, so the result follows the highest bought index, not the first
	/// gap. With three tiers and index 1 bought, clamp(2, 1, 2) gives 2. With all bought, index 2
	/// gives clamp(3, 2, 2) = 2, which stays on the last tier and shows sold out. With none bought,
	/// the result is 0.
	/// </summary>
	private int NextLevelToBuy()
	{
		int toReturn = 0;
		for (int i=0;i<ButtonUpgrades.Length; i++)
		{
			if (HasBoughtUpgrade(ButtonUpgrades[i]))
			{
				toReturn = Mathf.Clamp(i+1, i, ButtonUpgrades.Length - 1);
			}
		}
		return toReturn;
	}
}
