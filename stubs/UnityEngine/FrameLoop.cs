// Stand-in for the Unity engine: the frame loop that Unity runs, called here by the host (the
// example program or a test).
// Step(deltaTime) is one frame: it sets Time.deltaTime, runs Start once before a component's first
// Update, runs Update on the components of active objects, resumes the coroutines that wait a frame
// (yield return null) or on a finished WWW, runs the Invokes that are due, and last resumes the
// coroutines that wait for the end of the frame. A script's exception ends the frame and reaches the
// host.
// scenes holds each scene's set-up, registered by the host under the scene's name; LoadLevel runs it.
// End() ends the application: OnApplicationQuit is sent and every object is destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public static class FrameLoop
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		
		internal static float clock;
		
		internal static List<Invocation> invokes = new List<Invocation>();
		
		static List<Coroutine> coroutines = new List<Coroutine>();
		
		static int frame;
		
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
		}
		
		public static void Step(float deltaTime)
		{
			frame++;
			clock += deltaTime;
			Time.deltaTime = deltaTime;
			
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach(GameObject o in GameObject.all.ToArray())
			{
				foreach(Component component in o.components)
				{
					if(component is MonoBehaviour)
					{
						behaviours.Add((MonoBehaviour)component);
					}
				}
			}
			foreach(MonoBehaviour behaviour in behaviours)
			{
				if(behaviour && behaviour.gameObject.active && !behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start", null);
				}
			}
			foreach(MonoBehaviour behaviour in behaviours)
			{
				if(behaviour && behaviour.gameObject.active)
				{
					behaviour.Call("Update", null);
				}
			}
			Input.EndFrame();
			
			foreach(Coroutine c in coroutines.ToArray())
			{
				WWW www = c.routine.Current as WWW;
				if(c.frame < frame && !(c.routine.Current is WaitForEndOfFrame) && (www == null || www.isDone))
				{
					Resume(c);
				}
			}
			foreach(Invocation invocation in invokes.FindAll(i => i.due <= clock))
			{
				if(invokes.Remove(invocation) && invocation.owner)
				{
					invocation.owner.Call(invocation.method, null);
				}
			}
			foreach(Coroutine c in coroutines.ToArray())
			{
				if(c.routine.Current is WaitForEndOfFrame)
				{
					Resume(c);
				}
			}
		}
		
		/// <summary>
		/// Runs frames of deltaTime until done() holds or the given seconds of game time have passed;
		/// while a WWW request or a ping is open, each frame also takes its time on the clock, so that
		/// the reply is not outrun. Returns done().
		/// </summary>
		public static bool RunUntil(Func<bool> done, float seconds, float deltaTime = 1f / 30f)
		{
			for(float time = 0; time < seconds && !done(); time += deltaTime)
			{
				if(WWW.open > 0 || Ping.open > 0)
				{
					Thread.Sleep((int)(deltaTime * 1000));
				}
				Step(deltaTime);
			}
			return done();
		}
		
		public static void End()
		{
			foreach(GameObject o in GameObject.all.ToArray())
			{
				o.SendMessage("OnApplicationQuit");
			}
			EndScene();
			scenes.Clear();
			Application.loadedLevelName = null;
			Application.quitRequested = false;
			Input.gyro = new Gyroscope();
			Input.compass = new Compass();
		}
		
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Resume(c);
			return c;
		}
		
		static void Resume(Coroutine c)
		{
			if(c.owner && c.routine.MoveNext())
			{
				c.frame = frame;
			}
			else
			{
				coroutines.Remove(c);
			}
		}
		
		/// <summary>
		/// Ends the current scene's objects with their coroutines and invokes.
		/// </summary>
		static void EndScene()
		{
			foreach(GameObject o in GameObject.all.ToArray())
			{
				Object.Destroy(o);
			}
			coroutines.Clear();
			invokes.Clear();
		}
		
		/// <summary>
		/// Ends the current scene, then sets up the named one.
		/// </summary>
		internal static void LoadLevel(string name)
		{
			EndScene();
			Application.loadedLevelName = name;
			Action setUp;
			if(scenes.TryGetValue(name, out setUp))
			{
				setUp();
			}
		}
	}
}
