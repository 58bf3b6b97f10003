// Stand-in for UnityEngine.Analytics (Unity is not rebuilt here): events are accepted and dropped.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		/// <summary>
		/// Only Ok here; Unity defines more results.
		/// </summary>
		Ok,
	}

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			return AnalyticsResult.Ok;
		}
	}
}
