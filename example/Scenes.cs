using UnityEngine;

/// <summary>
/// The host's part that Unity's scene files play: each scene's objects, with the real classes wired
/// as the scene holds them. Unity loads the scenes; here FrameLoop.scenes runs their set-up.
/// </summary>
public class Scenes
{
	/// <summary>
	/// The live scene that "DinosFinal" set up last.
	/// </summary>
	public static Scenes live;
	
	public PositionManagerLive manager;
	public TrackableBehaviour marker;
	public DinoTrackableEventHandler tracker;
	public GameObject dino;
	public VideoTexture_Lite video;
	public GameObject gyroCam;
	public ShareHandler share;
	public Tutorial tutorial;
	
	public static void Register()
	{
		FrameLoop.scenes["DinosFinal"] = () => live = new Scenes();
	}
	
	/// <summary>
	/// The loader scene: a GameObject with Loader.
	/// </summary>
	public static Loader LoaderScene()
	{
		return new GameObject("Loader").AddComponent<Loader>();
	}
	
	/// <summary>
	/// "DinosFinal".
	/// </summary>
	Scenes()
	{
		gyroCam = new GameObject("GyroCam");
		gyroCam.AddComponent<MoveWithCompass>();
		
		manager = new GameObject("PositionManager").AddComponent<PositionManagerLive>();
		manager.snapshotAnchor = new GameObject("SnapshotAnchor").AddComponent<UIAnchor>();
		manager.snapshot = Child("Snapshot", manager.snapshotAnchor.transform).AddComponent<UISprite>();
		
		// The video plane comes before the marker: VideoPlane finds GyroCam in its Start, before the
		// tracker's Start turns gyro mode off, and with it GyroCam.
		GameObject videoPlane = new GameObject("VideoPlane");
		videoPlane.transform.localPosition = new Vector3(0, 0, 1);
		videoPlane.AddComponent<Renderer>().material.mainTexture = new Texture2D(2, 2, TextureFormat.RGB24, false) { name = "VideoBase" };
		videoPlane.AddComponent<AudioSource>();
		video = videoPlane.AddComponent<VideoTexture_Lite>();
		video.lastFrame = 3;
		video.FPS = 2;
		video.enableAudio = true;
		videoPlane.AddComponent<VideoPlane>();
		
		marker = new GameObject("Marker1").AddComponent<TrackableBehaviour>();
		videoPlane.transform.parent = marker.transform;
		dino = Child("Dino", marker.transform);
		dino.AddComponent<Animation>();
		dino.SetActiveRecursively(false);
		tracker = marker.gameObject.AddComponent<DinoTrackableEventHandler>();
		tracker.content = dino.transform;
		tracker.anim = dino.GetComponent<Animation>();
		tracker.video = video;
		
		new GameObject("MovieHandler").AddComponent<MovieHandler>();
		
		GameObject uiRoot = new GameObject("UI Root");
		uiRoot.AddComponent<UIRoot>();
		Child("PreviewTexture", uiRoot.transform, 4000).AddComponent<UITexture>();
		share = uiRoot.AddComponent<ShareHandler>();
		share.mapView = uiRoot.AddComponent<MapView>();
		share.snapshotButton = manager.snapshot.gameObject;
		share.infoButton = Child("InfoButton", uiRoot.transform);
		share.confirmContainer = Child("ConfirmContainer", uiRoot.transform, -300);
		share.shareContainer = Child("ShareContainer", uiRoot.transform, -600);
		share.composerContainer = Child("ComposerContainer", uiRoot.transform, 2000);
		share.shareText = Child("ShareText", share.composerContainer.transform).AddComponent<UILabel>();
		share.warningMessage = Child("WarningMessage", uiRoot.transform, 250);
		share.closerMessage = Child("CloserMessage", uiRoot.transform, 500);
		
		GameObject tutorialRoot = new GameObject("Tutorial");
		tutorialRoot.AddComponent<UIRoot>();
		tutorial = tutorialRoot.AddComponent<Tutorial>();
		tutorial.bg = Child("Background", tutorialRoot.transform);
		tutorial.rock = Child("Rock", tutorialRoot.transform);
		tutorial.dino = Faded("TutorialDino", tutorialRoot.transform);
		tutorial.tutorialSnapshot = Child("TutorialSnapshot", tutorialRoot.transform, -250);
		tutorial.tutorialConfirmContainer = Child("TutorialConfirm", tutorialRoot.transform, -300);
		tutorial.tutorialShareContainer = Child("TutorialShare", tutorialRoot.transform, -200);
		tutorial.close = Child("Close", tutorialRoot.transform);
		tutorial.circles = new GameObject[6];
		for(int i = 0; i < 6; i++)
		{
			tutorial.circles[i] = Faded("Circle" + i, tutorialRoot.transform);
		}
		share.tutorial = tutorialRoot;
		NGUITools.SetActive(tutorialRoot, false);
	}
	
	static GameObject Child(string name, Transform parent, float y = 0)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent;
		child.transform.localPosition = new Vector3(0, y, 0);
		return child;
	}
	
	/// <summary>
	/// A sprite that Tutorial fades in and out.
	/// </summary>
	static GameObject Faded(string name, Transform parent)
	{
		GameObject sprite = Child(name, parent);
		sprite.AddComponent<UISprite>().alpha = 0;
		sprite.AddComponent<AlphaHandler>();
		return sprite;
	}
}
