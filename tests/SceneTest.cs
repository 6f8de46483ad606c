using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs in its own persistentDataPath with the console captured, and ends the application
/// and restores the device when done. WWW reaches nothing unless the test serves.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected const float Frame = 1f / 30f;
	
	/// <summary>
	/// Two markers' placements, each field apart from the bundled ones.
	/// </summary>
	protected const string Placements = "{\"dinos\":[{\"x\":0.5,\"y\":0,\"z\":0.25,\"xrot\":0,\"yrot\":0.7071068,\"zrot\":0,\"wrot\":0.7071068,\"scale\":2},"
		+ "{\"x\":1,\"y\":2,\"z\":3,\"xrot\":0,\"yrot\":0,\"zrot\":0,\"wrot\":1,\"scale\":3}]}";
	
	protected readonly string data = Directory.CreateTempSubdirectory("scene-test").FullName;
	
	protected readonly ConcurrentQueue<string> requested = new ConcurrentQueue<string>();
	
	readonly StringWriter console = new StringWriter();
	
	readonly TextWriter output = Console.Out;
	
	HttpListener listener;
	
	TcpListener silent;
	
	Task<TcpClient> taken;
	
	protected SceneTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
		Environment.SetEnvironmentVariable("WWW_BASE_URL", "http://127.0.0.1:9");
		Console.SetOut(console);
		Scenes.Register();
	}
	
	protected string Printed { get { return console.ToString(); } }
	
	protected static void Run(float seconds)
	{
		FrameLoop.RunUntil(() => false, seconds);
	}
	
	/// <summary>
	/// Loads "DinosFinal" as the example wires it and runs its first frame.
	/// </summary>
	protected static Scenes Live()
	{
		Application.LoadLevel("DinosFinal");
		FrameLoop.Step(Frame);
		return Scenes.live;
	}
	
	protected void SavePlacements()
	{
		File.WriteAllText(Path.Combine(data, "scenejson.txt"), Placements);
	}
	
	/// <summary>
	/// Serves each path's text on 127.0.0.1 and points WWW there; other paths answer 404.
	/// </summary>
	protected void Serve(Dictionary<string, string> files)
	{
		listener = new HttpListener();
		listener.Prefixes.Add(Address() + "/");
		listener.Start();
		Task.Run(async () =>
		{
			while(true)
			{
				HttpListenerContext context = await listener.GetContextAsync();
				string path = context.Request.Url.AbsolutePath, body;
				requested.Enqueue(path);
				context.Response.StatusCode = files.TryGetValue(path, out body) ? 200 : 404;
				context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body ?? "missing"));
				context.Response.Close();
			}
		});
	}
	
	/// <summary>
	/// Points WWW at a server that takes the connection and never answers; it closes when the test
	/// ends.
	/// </summary>
	protected void Hang()
	{
		silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		taken = silent.AcceptTcpClientAsync();
		Environment.SetEnvironmentVariable("WWW_BASE_URL", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
	}
	
	static string Address()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("WWW_BASE_URL", address);
		return address;
	}
	
	public void Dispose()
	{
		FrameLoop.End();
		listener?.Close();
		if(taken != null && taken.IsCompletedSuccessfully)
		{
			taken.Result.Close();
		}
		silent?.Stop();
		Console.SetOut(output);
		Screen.width = 1920;
		Screen.height = 1080;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Application.internetReachability = NetworkReachability.NotReachable;
		Environment.SetEnvironmentVariable("PING_ADDRESS", null);
	}
}
