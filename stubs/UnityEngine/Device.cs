// Stand-in for the Unity engine, which is not rebuilt here: the application, the device's state
// (screen, input, network reachability), the clock, the stored preferences, the console and the
// movie player. Device state is set by the host, as the phone would.
// Settings: UNITY_PERSISTENT_DATA_PATH is the folder of Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName;
		
		public static bool quitRequested;
		
		public static int targetFrameRate;
		
		public static NetworkReachability internetReachability;
		
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "persistentData");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		
		public static void LoadLevel(string name)
		{
			FrameLoop.LoadLevel(name);
		}
		
		public static void LoadLevelAsync(string name)
		{
			FrameLoop.LoadLevel(name);
		}
		
		public static void Quit()
		{
			quitRequested = true;
		}
	}
	
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	
	public static class Time
	{
		public static float deltaTime;
	}
	
	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	
	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
		
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
		
		static ScreenOrientation deviceOrientation = ScreenOrientation.LandscapeLeft;
		
		/// <summary>
		/// Setting AutoRotation only asks for rotation: the orientation read back stays the device's.
		/// </summary>
		public static ScreenOrientation orientation
		{
			get { return deviceOrientation; }
			set
			{
				if(value != ScreenOrientation.AutoRotation)
				{
					deviceOrientation = value;
				}
			}
		}
	}
	
	public enum KeyCode { Escape }
	
	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
		public Vector3 gravity = new Vector3(0, -1, 0);
	}
	
	public class Compass
	{
		public bool enabled;
		public double timestamp;
		public Vector3 rawVector;
	}
	
	/// <summary>
	/// A press set by the host lasts one frame.
	/// </summary>
	public static class Input
	{
		public static Gyroscope gyro = new Gyroscope();
		
		public static Compass compass = new Compass();
		
		static HashSet<object> pressed = new HashSet<object>();
		
		public static void Press(KeyCode key)
		{
			pressed.Add(key);
		}
		
		public static void PressMouseButton(int button)
		{
			pressed.Add(button);
		}
		
		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}
		
		public static bool GetMouseButtonDown(int button)
		{
			return pressed.Contains(button);
		}
		
		internal static void EndFrame()
		{
			pressed.Clear();
		}
	}
	
	/// <summary>
	/// Kept in a file under persistentDataPath, so that the next start sees them.
	/// </summary>
	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		
		static Dictionary<string, float> Read()
		{
			Dictionary<string, float> prefs = new Dictionary<string, float>();
			if(File.Exists(FilePath))
			{
				foreach(string line in File.ReadAllLines(FilePath))
				{
					string[] pair = line.Split('=');
					prefs[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
				}
			}
			return prefs;
		}
		
		public static bool HasKey(string key)
		{
			return Read().ContainsKey(key);
		}
		
		public static float GetFloat(string key)
		{
			float value;
			return Read().TryGetValue(key, out value) ? value : 0f;
		}
		
		public static void SetFloat(string key, float value)
		{
			Dictionary<string, float> prefs = Read();
			prefs[key] = value;
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, float> pair in prefs)
			{
				lines.Add(pair.Key + "=" + pair.Value.ToString("R", CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(FilePath, lines);
		}
	}
	
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message ?? "Null");
		}
		
		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}
	
	/// <summary>
	/// The device's movie player; it prints which file of StreamingAssets it plays.
	/// </summary>
	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", path);
			Console.WriteLine(File.Exists(file) ? "[Handheld] playing full screen: " + file : "[Handheld] movie missing: " + file);
		}
	}
}
