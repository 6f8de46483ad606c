/*
 * Drives the share flow of the live scene through ShareHandler's calls and simulated device
 * callbacks, then checks three things: files in the test's data folder, lines captured in Printed,
 * and the local y that panels settle at once Run lets their movement finish. KeepSnapshot and
 * OpenShareMenu chain the usual steps: take a snapshot, step one frame, keep it, then answer Yes
 * while online. Screen size, orientation and reachability are set before Live or before the
 * answer, and the base class restores them when each test ends.
 */
using System;
using System.IO;
using System.Linq;
using SkiaSharp;
using UnityEngine;
using Xunit;

/// <summary>
/// ShareHandler in "DinosFinal", through its buttons and the device's answers.
/// </summary>
public class ShareTests : SceneTest
{
	/// <summary>
	/// Set by Live in each test; share is only set through KeepSnapshot.
	/// </summary>
	Scenes scene;
	
	ShareHandler share;
	
	float Y(GameObject o)
	{
		return o.transform.localPosition.y;
	}
	
	/// <summary>
	/// Takes a snapshot and keeps it: the share question is up.
	/// </summary>
	void KeepSnapshot()
	{
		scene = Live();
		share = scene.share;
		share.CreateSnapshot();
		// A frame passes before the snapshot is kept, as in the first test, where the png is on
		// disk only after this step.
		FrameLoop.Step(Frame);
		share.ConfirmKeepSnapshot();
	}
	
	/// <summary>
	/// Answers the share question with Yes, online.
	/// </summary>
	void OpenShareMenu()
	{
		// Reachability must be set before the Yes answer, because offline the refusal is printed
		// at the click itself.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		KeepSnapshot();
		EtceteraAndroidManager.alertButtonClicked("Yes");
		Run(1.5f);
	}
	
	[Theory]
	[InlineData(ScreenOrientation.LandscapeLeft, "No")]
	[InlineData(ScreenOrientation.Portrait, "Cancel")]
	public void ASnapshotIsWrittenPreviewedAndKeptAndNoOrCancelGoesBack(ScreenOrientation orientation, string answer)
	{
		Screen.orientation = orientation;
		scene = Live();
		scene.share.CreateSnapshot();
		Assert.False(scene.manager.snapshot.gameObject.active);
		bool landscape = orientation == ScreenOrientation.LandscapeLeft;
		// While previewing, landscape allows landscape-right but not portrait upside down, and
		// portrait the reverse.
		Assert.Equal(landscape, Screen.autorotateToLandscapeRight);
		Assert.Equal(!landscape, Screen.autorotateToPortraitUpsideDown);
		
		FrameLoop.Step(Frame);
		Assert.Single(Directory.GetFiles(data, "renmelio_*.png"));
		UITexture preview = GameObject.Find("PreviewTexture").GetComponent<UITexture>();
		Assert.Equal(1920, preview.mainTexture.width);
		// 1280 by 720 keeps the 16:9 shape of the default 1920 by 1080 screen.
		Assert.Equal(1280, preview.transform.localScale.x, 2);
		Assert.Equal(720, preview.transform.localScale.y, 2);
		Run(1.5f);
		Assert.Equal(0, Y(preview.gameObject));
		
		scene.share.ConfirmKeepSnapshot();
		Assert.True(File.Exists(Path.Combine(data, "Gallery", "dinosaurisland.png")));
		Assert.Contains("Would you like to share your photo?", Printed);
		EtceteraAndroidManager.alertButtonClicked(answer);
		// No and Cancel both bring back the snapshot button and every autorotation.
		Assert.True(scene.manager.snapshot.gameObject.active);
		Assert.True(Screen.autorotateToPortrait && Screen.autorotateToLandscapeLeft);
		Run(1.5f);
		Assert.Equal(-300, Y(scene.share.confirmContainer));
		Assert.Equal(4000, Y(preview.gameObject));
		
		// The next snapshot frees the texture of this one.
		Texture first = preview.mainTexture;
		scene.share.CreateSnapshot();
		FrameLoop.Step(Frame);
		// Unity's Object converts to false once destroyed, so this checks the earlier texture was
		// freed.
		Assert.False(first);
	}
	
	[Theory]
	[InlineData(true, null, "[Twitter] init")]
	[InlineData(true, "nowhere.invalid", "Your Internet connection appears to be down")]
	[InlineData(false, null, "Sorry, you need to connect to the Internet for sharing")]
	public void YesOpensTheShareMenuOnlyWhenOnline(bool reachable, string pingAddress, string shown)
	{
		Application.internetReachability = reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		// A null address leaves the default ping target; a name under .invalid never resolves, so
		// no reply comes.
		Environment.SetEnvironmentVariable("PING_ADDRESS", pingAddress);
		KeepSnapshot();
		EtceteraAndroidManager.alertButtonClicked("Yes");
		// Online, the answer waits for the ping over the next frames; no reply ends it in 2 seconds.
		Assert.Equal(!reachable, Printed.Contains(shown));
		Run(3);
		Assert.Contains(shown, Printed);
		// Only reachable with the default ping does the share panel rise to 0 and the snapshot
		// button stay hidden.
		bool online = reachable && pingAddress == null;
		Assert.Equal(online ? 0 : -600, Y(share.shareContainer));
		Assert.Equal(-300, Y(share.confirmContainer));
		Assert.Equal(!online, scene.manager.snapshot.gameObject.active);
	}
	
	[Fact]
	public void FacebookLogsInAsksToPublishAndPostsFromTheComposer()
	{
		OpenShareMenu();
		share.ShareOnFacebook();
		// Both permission requests are answered before ShareOnFacebook returns.
		Assert.Contains("[Facebook] granted email", Printed);
		Assert.Contains("[Facebook] granted publish_actions, publish_stream", Printed);
		Run(1.5f);
		Assert.Equal(0, Y(share.composerContainer));
		Assert.Equal(-600, Y(share.shareContainer));
		
		share.PublishPhotoFromComposer();
		Assert.Contains("bytes: Walking with Dinosaurs on the Isle of Wight\n", Printed);
		Assert.Contains("alert \"Success\": Your photo was successfully posted", Printed);
		Run(1.5f);
		// After posting, the composer leaves upward and the share panel comes back.
		Assert.Equal(2000, Y(share.composerContainer));
		Assert.Equal(0, Y(share.shareContainer));
	}
	
	[Fact]
	public void AFailedFacebookLoginIsShown()
	{
		scene = Live();
		// The failure callback needs only the live scene, not an open share menu.
		FacebookManager.loginFailed("The user cancelled");
		Assert.Contains("alert \"Error\": The user cancelled [OK]", Printed);
	}
	
	[Theory]
	[InlineData(1920, 1080, true)]
	[InlineData(1280, 720, false)]
	public void TwitterLogsInAndPostsFromTheComposerAndLargeScreensWriteAHalfSizeJpg(int width, int height, bool halfSize)
	{
		Screen.width = width;
		Screen.height = height;
		OpenShareMenu();
		share.ShareOnTwitter();
		Assert.Contains("[Twitter] login dialog", Printed);
		string jpg = Path.Combine(data, "dinoisland.jpg");
		// Only the 1920 by 1080 screen writes the jpg, at 960 by 540; DecodeBounds reads its size
		// without decoding pixels.
		Assert.Equal(halfSize, File.Exists(jpg));
		if(halfSize)
		{
			Assert.Equal(new SKSizeI(960, 540), SKBitmap.DecodeBounds(jpg).Size);
		}
		Run(1.5f);
		Assert.Equal(0, Y(share.composerContainer));
		
		share.PublishPhotoFromComposer();
		Assert.Contains("bytes: Walking with Dinosaurs on the Isle of Wight. #DinosaurIsland", Printed);
		Assert.Contains("alert \"Success\": Your photo was successfully posted", Printed);
		Run(1.5f);
		Assert.Equal(2000, Y(share.composerContainer));
	}
	
	[Fact]
	public void EmailMapAndTrailerReachTheirDevices()
	{
		KeepSnapshot();
		share.ShareOnEmail();
		// Single also checks that only one snapshot file exists.
		Assert.Contains("email composer \"Walking with Dinosaurs on the Isle of Wight\" with " + Directory.GetFiles(data, "renmelio_*.png").Single(), Printed);
		share.ShowInfo();
		Assert.Contains("[MapView] the map is shown", Printed);
		share.ShowTrailer();
		Assert.Contains("playing full screen: " + Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "trailer.mp4"), Printed);
	}
	
	[Fact]
	public void TheMessagesMoveOnlyFromTheirRestPositions()
	{
		scene = Live();
		// Overlapping show and hide calls, one made 0.25 seconds into a move, must still end at
		// the rest heights 500 and 250.
		GameObject warning = scene.share.warningMessage, closer = scene.share.closerMessage;
		scene.share.ShowAlertMessage();
		scene.share.HideAlertMessage();
		scene.share.ShowCloserMessage();
		FrameLoop.Step(0.25f);
		scene.share.ShowAlertMessage();
		scene.share.HideCloserMessage();
		Run(1.5f);
		Assert.Equal(500, Y(warning));
		Assert.Equal(250, Y(closer));
	}
	
	[Theory]
	[InlineData(1920, 1280, 1920)]
	[InlineData(1080, 720, 1080)]
	[InlineData(800, 1200, 800)]
	[InlineData(2048, 2448, 1024)]
	[InlineData(1536, 1936, 768)]
	public void TheUIRootsTakeTheirHeightFromTheScreen(int height, int shareHeight, int tutorialHeight)
	{
		// The share root is no single ratio of the screen height: 1080 gives 720 but 2048 gives
		// 2448; the tutorial root halves 2048 and 1536 and keeps the smaller heights.
		Screen.height = height;
		scene = Live();
		scene.share.ShowTutorial();
		FrameLoop.Step(Frame);
		Assert.Equal(shareHeight, scene.share.GetComponent<UIRoot>().manualHeight);
		Assert.Equal(tutorialHeight, scene.tutorial.GetComponent<UIRoot>().manualHeight);
	}
}
