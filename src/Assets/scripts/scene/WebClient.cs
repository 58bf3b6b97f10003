/*
 * Wraps one WWW request that startURLRequest begins and isDone polls before getResponse reads its
 * text. Before any request, isDone is true and the response is null; code is a separate value that
 * the request does not touch.
 */
using UnityEngine;
using scene;

namespace scene
{
	public class WebClient
	{
		private WWW www;
		private string code;
		
		public WebClient()
		{
		}
		
		public void startURLRequest(string url)
		{
			this.www = new WWW(url);
		}
		
		public bool isDone()
		{
			if(www == null)
			{
				return true;
			}
			return this.www.isDone;
		}
		
		public string getResponse()
		{
			if(www == null)
			{
				return null;
			}
			return this.www.text;
		}
		
		public string getCode()
		{
			return this.code;
		}
		
		public void setCode(string code)
		{
			this.code = code;
		}
	}
}
