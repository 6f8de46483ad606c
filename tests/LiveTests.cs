using UnityEngine;
using Xunit;
using N = System.Numerics;

/// <summary>
/// "DinosFinal" as the example wires it, with marker 1 and its video plane.
/// </summary>
public class LiveTests : SceneTest
{
	[Fact]
	public void FoundPlaysTheVideoWithTheDinosaurHiddenThenShowsTheModel()
	{
		SavePlacements();
		Scenes scene = Live();
		Texture baseTexture = scene.video.renderer.material.mainTexture;
		scene.marker.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		Assert.Same(scene.tracker, scene.manager.activeTracker);
		Assert.Equal(1, scene.manager.activeCOS);
		Assert.Same(scene.dino.transform, scene.manager.mContent);
		Assert.Equal(new Vector3(0.5f, 0, 0.25f), scene.dino.transform.localPosition);
		Assert.False(scene.dino.active);
		
		// At 2 frames a second each half second is a frame; the audio starts with frame 0.
		FrameLoop.Step(0.5f);
		Assert.Equal("VidTex0001", scene.video.renderer.material.mainTexture.name);
		Assert.True(scene.video.audio.isPlaying);
		FrameLoop.Step(0.5f);
		Assert.Equal("VidTex0002", scene.video.renderer.material.mainTexture.name);
		
		// A click replays from frame 0, with the audio put back in step.
		scene.video.audio.time = 9;
		Input.PressMouseButton(0);
		FrameLoop.Step(0.5f);
		Assert.Equal("VidTex0001", scene.video.renderer.material.mainTexture.name);
		Assert.Equal(0f, scene.video.audio.time);
		
		Assert.True(FrameLoop.RunUntil(() => scene.dino.active, 3, 0.5f));
		Assert.True(scene.tracker.anim.isPlaying);
		Assert.Same(baseTexture, scene.video.renderer.material.mainTexture);
		FrameLoop.Step(0.5f);
		Assert.Same(baseTexture, scene.video.renderer.material.mainTexture);
	}
	
	[Fact]
	public void LosingTheMarkerHidesTheDinosaurAndStopsTheVideoUnlessGyroIsOn()
	{
		Scenes scene = Live();
		Texture baseTexture = scene.video.renderer.material.mainTexture;
		scene.marker.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		FrameLoop.Step(0.5f);
		scene.marker.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
		FrameLoop.Step(0.5f);
		Assert.Same(baseTexture, scene.video.renderer.material.mainTexture);
		
		scene.marker.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		FrameLoop.RunUntil(() => scene.dino.active, 3, 0.5f);
		scene.manager.LoadLive();
		Assert.True(scene.tracker.isGyroTurnedon && scene.gyroCam.active);
		scene.marker.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
		Assert.True(scene.dino.active);
		scene.manager.LoadLive();
		scene.marker.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		FrameLoop.RunUntil(() => scene.dino.active, 3, 0.5f);
		scene.marker.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
		Assert.False(scene.dino.active);
	}
	
	[Fact]
	public void TheLiveManagerFollowsTheDevice()
	{
		Scenes scene = Live();
		Screen.orientation = ScreenOrientation.Portrait;
		FrameLoop.Step(Frame);
		Assert.Equal(UIAnchor.Side.Bottom, scene.manager.snapshotAnchor.side);
		Assert.Equal(UIWidget.Pivot.Bottom, scene.manager.snapshot.pivot);
		Assert.Equal(new Vector3(0, 20, 0), scene.manager.snapshot.transform.localPosition);
		Screen.orientation = ScreenOrientation.LandscapeRight;
		FrameLoop.Step(Frame);
		Assert.Equal(UIAnchor.Side.Right, scene.manager.snapshotAnchor.side);
		Assert.Equal(UIWidget.Pivot.Right, scene.manager.snapshot.pivot);
		Assert.Equal(new Vector3(-20, 0, 0), scene.manager.snapshot.transform.localPosition);
		
		// Lying flat, screen up, turns gyro mode off.
		scene.marker.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		scene.manager.LoadLive();
		FrameLoop.Step(Frame);
		Assert.True(scene.tracker.isGyroTurnedon);
		Input.gyro.gravity = new Vector3(0, 0, -1);
		FrameLoop.Step(Frame);
		Assert.False(scene.tracker.isGyroTurnedon || scene.gyroCam.active);
		
		Assert.False(Application.quitRequested);
		Input.Press(KeyCode.Escape);
		FrameLoop.Step(Frame);
		Assert.True(Application.quitRequested);
	}
	
	[Fact]
	public void TheVideoPlaneFacesGyroCam()
	{
		Scenes scene = Live();
		scene.gyroCam.transform.position = new Vector3(3, 4, 1);
		FrameLoop.Step(Frame);
		N.Vector3 face = N.Vector3.Transform(N.Vector3.UnitY, scene.video.transform.rotation);
		Assert.Equal(0.6f, face.X, 3);
		Assert.Equal(0.8f, face.Y, 3);
		Assert.Equal(0f, face.Z, 3);
	}
	
	[Fact]
	public void AfterACompassReadingGyroCamTurnsWithTheHeading()
	{
		Transform cam = new GameObject("GyroCam").AddComponent<MoveWithCompass>().transform;
		Input.gyro.gravity = new Vector3(0, 0, -1);
		Input.compass.rawVector = new Vector3(0, 1, 0);
		Input.compass.timestamp = 1;
		Run(3);
		Assert.True(Input.gyro.enabled && Input.compass.enabled);
		Quaternion north = cam.rotation;
		
		// A quarter turn, read with a tilt: the part along gravity does not count.
		Input.compass.rawVector = new Vector3(1, 0, 0.5f);
		Input.compass.timestamp = 2;
		FrameLoop.Step(Frame);
		Assert.Equal(90f, Quaternion.Angle(north, cam.rotation), 1);
	}
}
