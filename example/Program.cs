using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the scripts: starts the loader scene, answers its alert as the device
/// would, runs the frame loop into "DinosFinal", reports a marker found, lets the video play out and
/// takes a snapshot. Settings: see README.md.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Scenes.Register();
		Scenes.LoaderScene();
		FrameLoop.Step(1f / 30f);
		
		Console.WriteLine("[Example] the user presses OK");
		EtceteraAndroidManager.alertButtonClicked("OK");
		if(!FrameLoop.RunUntil(() => Application.loadedLevelName == "DinosFinal", 25f))
		{
			Console.WriteLine("[Example] DinosFinal was not loaded");
			return 1;
		}
		Scenes scene = Scenes.live;
		FrameLoop.Step(1f / 30f);
		
		Console.WriteLine("[Example] the camera finds marker 1");
		scene.marker.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		FrameLoop.RunUntil(() => scene.dino.active, 10f);
		Console.WriteLine("[Example] the dinosaur shows: " + scene.dino.active + ", at " + scene.dino.transform.localPosition);
		
		scene.share.CreateSnapshot();
		FrameLoop.Step(1f / 30f);
		string png = Directory.GetFiles(Application.persistentDataPath, "renmelio_*.png").OrderBy(File.GetLastWriteTimeUtc).LastOrDefault();
		Console.WriteLine("[Example] the snapshot went to " + png);
		
		FrameLoop.End();
		return png == null ? 1 : 0;
	}
}
