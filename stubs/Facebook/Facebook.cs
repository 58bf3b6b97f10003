// Stand-in for the Facebook SDK, Facebook.Unity: Init calls back and reports initialized; sign-in never
// succeeds (the callback gets an error, the user is never logged in); app events are accepted and dropped.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE,
	}

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IGraphResult : IResult
	{
	}

	internal class FailedResult : ILoginResult, IGraphResult
	{
		public string Error
		{
			get { return "Facebook is not available"; }
		}

		public bool Cancelled
		{
			get { return false; }
		}
	}

	public static class FB
	{
		private static bool initialized;

		public static bool IsInitialized
		{
			get { return initialized; }
		}

		public static bool IsLoggedIn
		{
			get { return false; }
		}

		public static string AppId
		{
			get { return ""; }
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			initialized = true;
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void ActivateApp()
		{
		}

		public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
		{
		}

		public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters)
		{
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			if (callback != null)
			{
				callback(new FailedResult());
			}
		}

		/// <summary>
		/// Here a graph call answers at once, before API returns, with an error result; the
		/// Facebook SDK sends the request and calls back when the server answers.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			if (callback != null)
			{
				callback(new FailedResult());
			}
		}
	}
}
