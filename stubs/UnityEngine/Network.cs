// Stand-in for the Unity engine, which is not rebuilt here: its web request and ping, done for real.
// Settings: WWW_BASE_URL (for example http://127.0.0.1:8000) replaces the scheme and host of every
// URL that WWW asks for, so that runs and tests reach a server on this machine; PING_ADDRESS is what
// Ping pings (127.0.0.1 when unset), never the address in the code.
using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// An HTTP GET; a coroutine that yields it resumes when it is done. error is set when the request
	/// fails or its status is not a success.
	/// </summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		
		internal static int open;
		
		volatile bool done;
		
		public string text = "";
		
		public string error;
		
		public bool isDone { get { return done; } }
		
		public WWW(string url)
		{
			string baseUrl = Environment.GetEnvironmentVariable("WWW_BASE_URL");
			if(baseUrl != null)
			{
				url = baseUrl.TrimEnd('/') + new Uri(url).PathAndQuery;
			}
			Interlocked.Increment(ref open);
			Task.Run(() => Get(url));
		}
		
		async Task Get(string url)
		{
			try
			{
				using(HttpResponseMessage response = await client.GetAsync(url))
				{
					text = await response.Content.ReadAsStringAsync();
					if(!response.IsSuccessStatusCode)
					{
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch(Exception e)
			{
				error = e.Message;
			}
			Interlocked.Decrement(ref open);
			done = true;
		}
		
		public void Dispose()
		{
		}
	}
	
	/// <summary>
	/// Pings the address that PING_ADDRESS names in the background, as on a device. isDone turns true
	/// when the reply comes, and time is then the round trip in milliseconds; with no reply within a
	/// second, isDone stays false and time -1, as Unity's Ping never finishes without one.
	/// </summary>
	public class Ping
	{
		internal static int open;
		
		volatile bool done;
		
		public bool isDone { get { return done; } }
		
		public int time = -1;
		
		public Ping(string address)
		{
			Interlocked.Increment(ref open);
			Task.Run(() => Send());
		}
		
		void Send()
		{
			try
			{
				PingReply reply = new System.Net.NetworkInformation.Ping().Send(Environment.GetEnvironmentVariable("PING_ADDRESS") ?? "127.0.0.1", 1000);
				if(reply.Status == IPStatus.Success)
				{
					time = (int)reply.RoundtripTime;
					done = true;
				}
			}
			catch(PingException)
			{
			}
			Interlocked.Decrement(ref open);
		}
	}
}
