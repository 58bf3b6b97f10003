// Stand-in for the game's code-validation server (PlatformSpecifics.VALIDATE_CODE_URL), which is not rebuilt:
// an HTTP server on 127.0.0.1 that refuses every code (403, empty answer).
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace CodesServer
{
	public static class CodesServerStandIn
	{
		// the codes refused so far, by every server started here
		public static int refused;

		// starts the server on a free port of this machine and returns its URL, to which the game appends the code
		public static string Start()
		{
			for (int port = 47800; ; port++)
			{
				HttpListener listener = new HttpListener();
				string url = "http://127.0.0.1:" + port + "/code/";
				listener.Prefixes.Add(url);
				try
				{
					listener.Start();
				}
				catch (HttpListenerException)
				{
					continue;
				}
				Task.Run(() => Serve(listener));
				return url;
			}
		}

		private static void Serve(HttpListener listener)
		{
			while (listener.IsListening)
			{
				HttpListenerContext context = listener.GetContext();
				Interlocked.Increment(ref refused);
				context.Response.StatusCode = 403;
				context.Response.Close();
			}
		}
	}
}
