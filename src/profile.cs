/*
 * Keeps the player's persistent profile in PlayerPrefs. profile builds metrics, upgrade statistics
 * and owned ship models, and each one loads its own keys or writes defaults when constructed;
 * profile also holds a training-completed flag. Statistics derives a table of values by starting
 * from defaults and adding the deltas of every acquired upgrade, and other code reads that table
 * through RequestMultiplier. MetricStuff keeps running totals whose setters write their key
 * immediately. PlayerModels stores owned model names and the last selection.
 */
using UnityEngine;

public class profile
{
    public MetricStuff Metrics;
    public Statistics Stats;
    public PlayerModels Models;

    public profile() {
        Metrics = new MetricStuff();
        Stats = new Statistics();
        Models = new PlayerModels();

        // Both branches write the flag back, so the key exists after construction either way.
        if (PlayerPrefs.HasKey("CompletedTraining"))
        {
            CompletedTraining = PlayerPrefsX.GetBool("CompletedTraining");
            SaveTrainingCompleteStatus();
        }
        else
        {
            CompletedTraining = false;
            SaveTrainingCompleteStatus();
        }
    }

    public bool CompletedTraining { get; private set;}
    public void TrainingComplete()
    {
        CompletedTraining = true;
        SaveTrainingCompleteStatus();
    }
    /// <summary>
    /// Only the in-memory flag changes here. The stored value remains until a later
    /// SaveTrainingCompleteStatus call.
    /// </summary>
    public void TrainingReset()
    {
        CompletedTraining = false;
    }

    private void SaveTrainingCompleteStatus()
    {
        PlayerPrefsX.SetBool("CompletedTraining", CompletedTraining);
    }
}

public class Statistics
{
	/// <summary>
	/// Indexed by (int)Upgrades. AdjustedStatistics is indexed by (int)UpgradeProperties.
	/// </summary>
	public bool[] AcquiredUpgrades;
	private float[] AdjustedStatistics;

	public Statistics() {
        // With a stored upgrade list, the values are rebuilt from it. Without one, both arrays get
        // defaults and only the upgrades are saved.
        if (PlayerPrefs.HasKey("AcquiredUpgrades")) {
			AcquiredUpgrades = RetrieveUpgrades();
			CalculateCurrentStatistics();
        } else {
			SetDefaultUpgrades();
			SetDefaultStatistics();
        }
	}
	
	public void SetDefaultUpgrades() {
		AcquiredUpgrades = new bool[38];	//MAX Amount
		SaveUpgrades();
	}
	public void SetDefaultStatistics() {
		// Each listed property gets its base value. The multipliers start at 1.0, the feature
		// toggles at 0.0, and the dash cooldown reduction at 0.15.
		AdjustedStatistics = new float[14];	//MAX Amount
		AdjustedStatistics[(int)UpgradeProperties.suffocation_time_max_multiplier] = 1.0f;
		AdjustedStatistics[(int)UpgradeProperties.windgust_strength_multiplier] = 1.0f;
		AdjustedStatistics[(int)UpgradeProperties.max_speed_multiplier] = 1.0f;
		AdjustedStatistics[(int)UpgradeProperties.shield_start_active] = 0.0f;
		AdjustedStatistics[(int)UpgradeProperties.radar_size_multiplier] = 0.0f;
		AdjustedStatistics[(int)UpgradeProperties.dash_cooldown_reduction] = 0.15f;
		AdjustedStatistics[(int)UpgradeProperties.radar_detect_hazards] = 0.0f;
		AdjustedStatistics[(int)UpgradeProperties.plingplang_duration_multiplier] = 1.0f;
		AdjustedStatistics[(int)UpgradeProperties.plingplang_strength_multiplier] = 1.0f;
		AdjustedStatistics[(int)UpgradeProperties.plingplang_cooldown_multiplier] = 1.0f;
		AdjustedStatistics[(int)UpgradeProperties.traction_loss_strafing] = 0.0f;
		AdjustedStatistics[(int)UpgradeProperties.ice_jank] = 0.0f;
		AdjustedStatistics[(int)UpgradeProperties.gold_multiplier] = 1.0f;
		AdjustedStatistics[(int)UpgradeProperties.airdrop_save_multiplier] = 1.0f;
	}
	
	/// <summary>
	/// Resetting to defaults first prevents a recompute from adding the deltas twice. This relies
	/// on AvailableUpgrades sharing the Upgrades order and on each Properties slot lining up with
	/// UpgradeProperties.
	/// </summary>
	public void CalculateCurrentStatistics() {
		SetDefaultStatistics();
		for (int i = 0; i < AcquiredUpgrades.Length; i++) {
			if (AcquiredUpgrades[i]) {
				for (int s = 0; s < profile_manager.AvailableUpgrades[i].Properties.Length; s++) {
					if (profile_manager.AvailableUpgrades[i].Properties[s] != 0) {
						// Deltas are added to the base. For example, max_speed 1.0 plus owned
						// upgrades of 0.1 and 0.2 gives 1.3.
						AdjustedStatistics[s] += profile_manager.AvailableUpgrades[i].Properties[s];
						Debug.Log("setting statistic " + (UpgradeProperties)s + " to " + AdjustedStatistics[s]);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the stored value as is. For radar and hazards, zero means the feature is off.
	/// </summary>
	public float RequestMultiplier(UpgradeProperties Property) {
		return AdjustedStatistics[(int)Property];
	}
	
	public bool HasPurchasedUpgrade(Upgrades toCheck) {
		return AcquiredUpgrades[(int)toCheck];
	}
	
	/// <summary>
	/// A purchase happens only when the upgrade isn't owned and is affordable. The flag is set, the
	/// values are recomputed and saved, and only then is the gold removed.
	/// </summary>
	public void PurchaseUpgrade(Upgrades toBuy) {
		Debug.Log("trying to buy " + toBuy.ToString());
		if (!HasPurchasedUpgrade(toBuy)) {
			if (profile_manager.CanAfford(toBuy)) {
				Debug.Log("bought " + toBuy.ToString());
				AcquiredUpgrades[(int)toBuy] = true;
				CalculateCurrentStatistics();
				SaveUpgrades();
				profile_manager.RemoveGold(toBuy);
			}
		}
	}
	
	private bool[] RetrieveUpgrades() {
		return PlayerPrefsX.GetBoolArray("AcquiredUpgrades");
	}
	
	private void SaveUpgrades() {
		PlayerPrefsX.SetBoolArray("AcquiredUpgrades", AcquiredUpgrades);
	}
}

public class MetricStuff
{
	public int CurrentGold { get; private set; }
	public int CumulativeLifetimeGold { get; private set; }
	
	public float CumulativeMetresRolled { get; private set; }
	public float CumulativeMetresFallen { get; private set; }
	
	public int LifetimeSuffocations { get; private set; }
	public float LifetimeTimePlayed { get; private set; }
	
	public int LifetimeDashes { get; private set; }
	
	public int LifetimePickupsMissed { get; private set; }
	
	public float LastAdReward { get; private set; }
	
	
	public MetricStuff() {
		// Only the CurrentGold key decides whether every metric is loaded or every default is
		// written.
		if (HasDefaults()) {
			LoadMetrics();
		}
		else {
			CreateDefaults();
		}
	}

	public bool HasDefaults() {
		return PlayerPrefs.HasKey("CurrentGold");
	}

	public void LoadMetrics() {
		CurrentGold = LoadCurrentGold();
		CumulativeLifetimeGold = LoadLifeTimegold();
		
		CumulativeMetresRolled = LoadCumulativeRoll();
		CumulativeMetresFallen = LoadCumulativeFall();
		
		LifetimeSuffocations = LoadSuffocations();
		LifetimeTimePlayed = LoadLifetimePlayed();
		
		LifetimeDashes = LoadDashes();
		
		LifetimePickupsMissed = LoadPickups();

		LastAdReward = LoadLastReward();
	}
	public void CreateDefaults() {
		SetCurrentGold(0);
		SetLifetimeGold(0);

		SetCumulativeFall(0.0f);
		SetCumulativeRoll(0.0f);

		SetSuffocations(0);
		SetTimePlayed(0.0f);

		SetDashes(0);

		SetPickups(0);

		SetLastReward(vars.BaseAdReward);
	}
	
	/// <summary>
	/// Thresholds are strict, and each is checked on every add. For example, reaching 5001 triggers
	/// both money_2000 and money_5000.
	/// </summary>
	public void AddCurrentGold(int add) {
		SetCurrentGold(CurrentGold + add);
		if (CurrentGold > 2000) {
			MasterUtilities.UnlockAchievement("money_2000");
		}
		if (CurrentGold > 5000) {
			MasterUtilities.UnlockAchievement("money_5000");
		}
		if (CurrentGold > 10000) {
			MasterUtilities.UnlockAchievement("money_10000");
		}
		if (CurrentGold > 30000) {
			MasterUtilities.UnlockAchievement("money_30000");
		}
	}
	private void SetCurrentGold(int amount) {
		CurrentGold = amount;
		PlayerPrefs.SetInt("CurrentGold", CurrentGold);
    }
	
	private void SetLastReward(float lastReward)
	{
		// The reward never falls below BaseAdReward.
		LastAdReward = Mathf.Clamp(lastReward, vars.BaseAdReward, float.PositiveInfinity);
		PlayerPrefs.SetFloat("LastAdReward", LastAdReward);
	}

	public void IncreaseAdReward()
	{
		// Each call compounds. For example, a base of 100 with an increase of 1.5 gives 150, then
		// 225.
		SetLastReward(LastAdReward * vars.BaseAdIncrease);
	}
	
	private float LoadLastReward() {
		// A missing key reads 0, which clamps to the base reward.
		return Mathf.Clamp(PlayerPrefs.GetFloat("LastAdReward"), vars.BaseAdReward, float.PositiveInfinity);
	}
	
	private int LoadCurrentGold() {
		return PlayerPrefs.GetInt("CurrentGold");
	}
	
	/// <summary>
	/// Having exactly the amount counts as affordable.
	/// </summary>
	public bool CanAfford(int amount) {
		if (CurrentGold >= amount) {
			return true;
		}
		return false;
	}

	public void AddLifetimeGold(int add) {
		SetLifetimeGold(CumulativeLifetimeGold + add);
	}
	private void SetLifetimeGold(int amount) {
		CumulativeLifetimeGold = amount;
		PlayerPrefs.SetInt("CumulativeLifetimeGold", CumulativeLifetimeGold);
	}
	private int LoadLifeTimegold() {
		return PlayerPrefs.GetInt("CumulativeLifetimeGold");
	}
	

	public void AddCumulativeRoll(float add) {
		SetCumulativeRoll(CumulativeMetresRolled + add);
	}
	private void SetCumulativeRoll(float amount) {
		CumulativeMetresRolled = amount;
		PlayerPrefs.SetFloat("CumulativeMetresRolled", CumulativeMetresRolled);
	}
	private float LoadCumulativeRoll() {
		return PlayerPrefs.GetFloat("CumulativeMetresRolled");
	}
	
	
	public void AddCumulativeFall(float add) {
		SetCumulativeFall(CumulativeMetresFallen + add);
	}
	private void SetCumulativeFall(float amount) {
		CumulativeMetresFallen = amount;
		PlayerPrefs.SetFloat("CumulativeMetresFallen", CumulativeMetresFallen);
	}
	private float LoadCumulativeFall() {
		return PlayerPrefs.GetFloat("CumulativeMetresFallen");
	}


	public void AddSuffocations(int add) {
		SetSuffocations(LifetimeSuffocations + add);
	}
	private void SetSuffocations(int amount) {
		LifetimeSuffocations = amount;
		PlayerPrefs.SetInt("LifetimeSuffocations", LifetimeSuffocations);
	}
	private int LoadSuffocations() {
		return PlayerPrefs.GetInt("LifetimeSuffocations");
	}


	public void AddTimePlayed(float add) {
		SetTimePlayed(LifetimeTimePlayed + add);
	}
	private void SetTimePlayed(float amount) {
		LifetimeTimePlayed = amount;
		PlayerPrefs.SetFloat("LifetimeTimePlayed", LifetimeTimePlayed);
	}
	private float LoadLifetimePlayed() {
		return PlayerPrefs.GetFloat("LifetimeTimePlayed");
	}


	public void AddDashes(int add) {
		SetDashes(LifetimeDashes + add);
	}
	private void SetDashes(int amount) {
		LifetimeDashes = amount;
		PlayerPrefs.SetInt("LifetimeDashes", LifetimeDashes);
	}
	private int LoadDashes() {
		return PlayerPrefs.GetInt("LifetimeDashes");
	}


	public void AddPickups(int add) {
		SetPickups(LifetimePickupsMissed + add);
	}
	private void SetPickups(int amount) {
		LifetimePickupsMissed = amount;
		PlayerPrefs.SetInt("LifetimePickupsMissed", LifetimePickupsMissed);
	}
	private int LoadPickups() {
		return PlayerPrefs.GetInt("LifetimePickupsMissed");
	}
}

public class PlayerModels
{
	public System.Collections.Generic.List<string> AcquiredModels;
	public string LastModelSelected;
	
	public PlayerModels()
	{
		AcquiredModels = new System.Collections.Generic.List<string>();
		if (PlayerPrefs.HasKey("AcquiredModels"))
		{
			// The stored names are copied into the list in their saved order.
			var loadedaquiredmodelsarray = PlayerPrefsX.GetStringArray("AcquiredModels");
			for (int i = 0; i < loadedaquiredmodelsarray.Length; i++)
			{
				AcquiredModels.Add(loadedaquiredmodelsarray[i]);
			}
		}
		else
		{
			// A new profile owns only the basic model and saves that list at once.
			AcquiredModels = new System.Collections.Generic.List<string>();
			AcquiredModels.Add("Salvage_Express_Basic");
			SaveModels();
		}
		
		if (PlayerPrefs.HasKey("LastModelSelected"))
		{
			LastModelSelected = PlayerPrefs.GetString("LastModelSelected");
		}
		else
		{
			SetLastModelSelected("Salvage_Express_Basic");
		}
	}
	
	public bool HasPlayerModel(string modelName) {
		return AcquiredModels.Contains(modelName);
	}
	/// <summary>
	/// Only adds the name and saves the list after the 7500 check. No gold is taken here.
	/// </summary>
	public void PurchasePlayerModel(string modelName) {
		if (!HasPlayerModel(modelName)) {
			if (CanAffordModel()) {
				AcquiredModels.Add(modelName);
				SaveModels();
			}
		}
	}

	/// <summary>
	/// Adds the name without an ownership check or a save, takes 7500 gold, and calls
	/// events.RefreshCurrentGold.
	/// </summary>
	public void AddPlayerModel(string model) {
		AcquiredModels.Add(model);
		profile_manager.RemoveGold(7500);
		events.RefreshCurrentGold();
	}
	
	public bool CanAffordModel() {
		// A balance of exactly 7500 is enough.
		return profile_manager.PlayerProfile.Metrics.CurrentGold >= 7500 ? true : false;
	}

	private void SaveModels()
	{
		PlayerPrefsX.SetStringArray("AcquiredModels", AcquiredModels.ToArray());
	}
	
	public void SetLastModelSelected(string modelName)
	{
		LastModelSelected = modelName;
		SaveLastModelSelected();
	}
	public void SaveLastModelSelected()
	{
		PlayerPrefs.SetString("LastModelSelected", LastModelSelected);
	}
}
