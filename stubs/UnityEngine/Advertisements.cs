// Stand-in for the ad service (UnityEngine.Advertisements): always ready; Show reports Finished unless a test set another result (not the service's code).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// The result of the next Show only; then back to Finished. Set by tests.
		public static ShowResult NextResult = ShowResult.Finished;
		public static bool isSupported => true;
		public static bool IsReady(string placementId) => true;
		public static void Show(string placementId, ShowOptions options)
		{
			var result = NextResult;
			NextResult = ShowResult.Finished;
			options?.resultCallback?.Invoke(result);
		}
	}
}
