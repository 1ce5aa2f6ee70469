// Stand-in for the Unity engine's ad and analytics services: no ad is shown and nothing is sent;
// each call is logged.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId) => true;

		/// <summary>Reports a finished ad to the callback at once.</summary>
		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("ads: show " + placementId);
			showOptions?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			List<string> pairs = new List<string>();
			if (eventData != null)
				foreach (KeyValuePair<string, object> kv in eventData)
					pairs.Add(kv.Key + "=" + kv.Value);
			Debug.Log("analytics: " + customEventName + " {" + string.Join(", ", pairs) + "}");
		}
	}
}
