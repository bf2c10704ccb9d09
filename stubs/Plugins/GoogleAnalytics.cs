// Stand-in for the analytics plugin (GoogleAnalytics, its Client and GoogleAnalyticsHitType), written from the game's
// callers in src/ (not the plugin's code). Nothing is sent anywhere: each hit is printed with its fields and kept.
using System;
using System.Collections.Generic;

public enum GoogleAnalyticsHitType {
	EVENT
}

public static class GoogleAnalytics {
	public static bool IsTracking { get; private set; }
	public static readonly GoogleAnalyticsClient Client = new GoogleAnalyticsClient();

	public static void StartTracking() {
		IsTracking = true;
		Console.WriteLine("analytics: tracking started");
	}
}

public class GoogleAnalyticsHit {
	public GoogleAnalyticsHitType HitType;
	public string EventCategory;
	public string EventAction;
	public string EventLabel;
	public int EventValue;

	public override string ToString() {
		return HitType + " category=" + EventCategory + " action=" + EventAction + " label=" + EventLabel + " value=" + EventValue;
	}
}

// The client builds one hit at a time: CreateHit starts it, the setters fill it, Send sends it.
public class GoogleAnalyticsClient {
	public readonly List<GoogleAnalyticsHit> SentHits = new List<GoogleAnalyticsHit>();
	private GoogleAnalyticsHit _hit;

	public GoogleAnalyticsClient CreateHit(GoogleAnalyticsHitType hitType) {
		_hit = new GoogleAnalyticsHit { HitType = hitType };
		return this;
	}

	public GoogleAnalyticsClient SetEventCategory(string category) {
		_hit.EventCategory = category;
		return this;
	}

	public GoogleAnalyticsClient SetEventAction(string action) {
		_hit.EventAction = action;
		return this;
	}

	public GoogleAnalyticsClient SetEventLabel(string label) {
		_hit.EventLabel = label;
		return this;
	}

	public GoogleAnalyticsClient SetEventValue(int value) {
		_hit.EventValue = value;
		return this;
	}

	public void Send() {
		SentHits.Add(_hit);
		Console.WriteLine("analytics hit: " + _hit);
	}
}
