/// <summary>
/// Game-wide tuning values.
/// </summary>
public static class vars
{
	/// <summary>
	/// The smallest ad reward; each completed ad multiplies the last reward by BaseAdIncrease.
	/// </summary>
	public static float BaseAdReward = 100f;
	public static float BaseAdIncrease = 1.5f;
}
