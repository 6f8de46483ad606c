using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The placement scene: PositionManager with its mask, GyroCam, and marker 2 found, with its
/// dinosaur.
/// </summary>
public class PlacementTests : SceneTest
{
	PositionManager pm;
	TrackableBehaviour marker;
	ConfigureTrackableEventHandler tracker;
	Transform dino;
	Transform mask;
	GameObject gyroCam;
	
	public PlacementTests()
	{
		SavePlacements();
		gyroCam = new GameObject("GyroCam");
		pm = new GameObject("PositionManager").AddComponent<PositionManager>();
		pm.everPlay = new GameObject("EveryPlay");
		pm.mMask = mask = new GameObject("Mask").transform;
		marker = new GameObject("Marker2").AddComponent<TrackableBehaviour>();
		dino = new GameObject("Dino").transform;
		tracker = marker.gameObject.AddComponent<ConfigureTrackableEventHandler>();
		tracker.cosNumber = 2;
		tracker.content = dino;
		tracker.anim = dino.gameObject.AddComponent<Animation>();
		FrameLoop.Step(Frame);
		marker.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
	}
	
	/// <summary>
	/// Holds the button for one frame of the given seconds, then releases it for another.
	/// </summary>
	void Hold(string button, float seconds)
	{
		GameObject pressed = new GameObject(button);
		pressed.AddComponent<MoveContentClickHandler>().pManager = pm;
		pressed.SendMessage("OnPress", true);
		FrameLoop.Step(seconds);
		pressed.SendMessage("OnPress", false);
		FrameLoop.Step(seconds);
	}
	
	/// <summary>
	/// True while this process holds the file open.
	/// </summary>
	static bool IsOpen(string file)
	{
		return new DirectoryInfo("/proc/self/fd").GetFiles().Any(fd => fd.LinkTarget == file);
	}
	
	static float Stored(string file, int entry, string field)
	{
		return JsonNode.Parse(File.ReadAllText(file))["dinos"][entry][field].GetValue<float>();
	}
	
	[Fact]
	public void FoundPlacesTheDinosaurFromItsOneBasedEntryAndMakesItTheContent()
	{
		Assert.Equal(new Vector3(1, 2, 3), dino.localPosition);
		Assert.Equal(new Vector3(3, 3, 3), dino.localScale);
		Assert.Equal(2, pm.activeCOS);
		Assert.Same(dino, pm.mContent);
		Assert.Same(tracker, pm.activeTracker);
		Assert.True(dino.gameObject.active && tracker.anim.isPlaying);
		Assert.False(gyroCam.active);
		
		marker.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
		Assert.False(dino.gameObject.active);
		
		marker.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		pm.ToggleGyro();
		Assert.True(gyroCam.active);
		marker.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
		Assert.True(dino.gameObject.active);
		pm.ToggleGyro();
		Assert.False(gyroCam.active);
	}
	
	[Fact]
	public void HoldingAButtonMovesScalesOrRotatesTheActiveTransformUntilReleased()
	{
		Hold("Right", 1);
		Assert.Equal(1.5f, dino.localPosition.x, 4);
		Hold("ScaleUp", 1);
		Assert.Equal(3.3f, dino.localScale.x, 4);
		Quaternion before = dino.localRotation;
		Hold("RotateUp", 1);
		Assert.Equal(5f, Quaternion.Angle(before, dino.localRotation), 1);
		Assert.Contains("Rotate Up", Printed);
		
		pm.ActivateMask();
		Assert.True(mask.gameObject.active);
		Hold("Up", 1);
		Assert.Equal(0.5f, mask.localPosition.z, 4);
		pm.ActivateDino();
		Assert.False(mask.gameObject.active);
		Hold("Left", 1);
		Assert.Equal(1f, dino.localPosition.x, 4);
		pm.SetActiveTransform(false);
		Hold("In", 1);
		Assert.Equal(-0.5f, mask.localPosition.y, 4);
		Assert.Equal(new Vector3(1, 2, 3), dino.localPosition);
	}
	
	[Fact]
	public void SavingBacksUpThePreviousPlacementsAndRewritesTheActiveEntry()
	{
		string saved = Path.Combine(data, "scenejson.txt");
		Assert.False(IsOpen(saved));
		Hold("Right", 1);
		pm.SaveContent();
		Assert.Equal(1f, Stored(Directory.GetFiles(data, "scenejson_backup_*.txt").Single(), 1, "x"));
		Assert.Equal(1.5f, Stored(saved, 1, "x"));
		Assert.Equal(3f, Stored(saved, 1, "scale"));
		Assert.Equal(0.5f, Stored(saved, 0, "x"));
		Assert.Null(Application.loadedLevelName);
		
		Hold("Right", 1);
		pm.LoadLive();
		Assert.Equal("DinosFinal", Application.loadedLevelName);
		Assert.Equal(2f, Scenes.live.manager.jObject[1]["x"].n);
	}
	
	[Fact]
	public void NextDinoCyclesWrapsAndHandsItsAnimationToTheTracker()
	{
		MuseumSwitcher switcher = new GameObject("MuseumSwitcher").AddComponent<MuseumSwitcher>();
		switcher.dinos = new[] { new GameObject("First"), new GameObject("Second") };
		switcher.anims = switcher.dinos.Select(d => d.AddComponent<Animation>()).ToArray();
		switcher.tracker = tracker;
		
		switcher.gameObject.SendMessage("NextDino");
		Assert.False(switcher.dinos[0].active);
		Assert.True(switcher.dinos[1].active);
		Assert.Same(switcher.anims[1], tracker.anim);
		
		switcher.gameObject.SendMessage("NextDino");
		Assert.True(switcher.dinos[0].active);
		Assert.False(switcher.dinos[1].active);
		Assert.Same(switcher.anims[0], tracker.anim);
	}
	
	[Fact]
	public void ANullableTestsAsFalseOnlyWhenNull()
	{
		Nullable none = null;
		Assert.False(none);
		Assert.True(new Nullable());
	}
}
