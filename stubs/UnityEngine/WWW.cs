// Stand-in for UnityEngine.WWW (Unity is not rebuilt here): a real HTTP GET through System.Net.Http.
// The request runs in the background; the first read of isDone waits for it (up to 10 s of real time).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private Task<string> request;
		private string failure;

		public WWW(string url)
		{
			request = Get(url);
		}

		private async Task<string> Get(string url)
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(url))
				{
					string body = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode)
					{
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
					return body;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
				return "";
			}
		}

		public bool isDone
		{
			get
			{
				request.Wait(TimeSpan.FromSeconds(10));
				return request.IsCompleted;
			}
		}

		public string text
		{
			get { return request.IsCompleted ? request.Result : ""; }
		}

		public string error
		{
			get { return request.IsCompleted ? failure : null; }
		}
	}
}
