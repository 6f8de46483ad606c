/*
 * Drives the capture-and-share flow on Android. A button press grabs the screen into a PNG under
 * persistentDataPath and slides a preview and confirm panel in. Keeping the photo saves it to the
 * gallery, then a native alert asks whether to share it by Facebook, Twitter or email. Plugin
 * events subscribed in Start feed back into the handlers, so most steps end by waiting for a
 * login, alert or post callback instead of returning a result. The tempName field links the steps:
 * it is set at capture and read by the gallery save, the uploads and the email attachment, while
 * activeSharing records which service's composer is open.
 */
using UnityEngine;
using System.Collections;

public class ShareHandler : MonoBehaviour
{
/// <summary>
/// Only ShowInfo uses this, to open the map.
/// </summary>
public MapView mapView;
	
	string _userId;
	
	bool _canUserUseFacebookComposer;
	bool _hasPublishPermission;
	bool _hasPublishActions;
	
	UITexture previewTexture;
	
	public static string screenshotFilename = "renmelio_wwd.png";
	
	/// <summary>
	/// File name of the latest capture, built from the clock's ticks in TakeScreenShot and null
	/// until the first capture. Every later step uses it to find the PNG in persistentDataPath.
	/// </summary>
	string tempName;
	
	public GameObject snapshotButton;
	public GameObject confirmContainer;
	public GameObject shareContainer;
	
	public UILabel shareText;
	
	public GameObject composerContainer;
	
	string facebookShareText = "Walking with Dinosaurs on the Isle of Wight";
	string twitterShareText = "Walking with Dinosaurs on the Isle of Wight. #DinosaurIsland";
	string emailShareText = "Walking with Dinosaurs on the Isle of Wight";
	
	/// <summary>
	/// Holds "fb", "tw" or "" for the service whose composer is in use. The login callbacks check
	/// it so that they open a composer only for the service the user chose.
	/// </summary>
	string activeSharing = "";
	
	/// <summary>
	/// Set at capture time so that ToggleOrientationLock keeps the device in the same orientation
	/// family while the preview is on screen.
	/// </summary>
	bool isPreviewDoneInLandscape = false;
	
	public GameObject tutorial;
	
	UIRoot shareRoot;
	
	public GameObject warningMessage;
	
	public GameObject closerMessage;
	
	public GameObject infoButton;
	
	/// <summary>
	/// Set in Start: the warning message's starting y is the shown position and the closer
	/// message's starting y is the hidden one. Both messages share these two values.
	/// </summary>
	float messageOnPosition;
	float messageOffPosition;
	
	/// <summary>
	/// Holds the UIRoot manual height chosen in Update; saveScreenshotToSDCard uses it to size the
	/// preview in UI units.
	/// </summary>
	int screenheight;
	
	void Start ()
	{
		Debug.Log("SHAREHANDLER START");
		
		// AutoRotation lets the autorotateTo flags set in ToggleOrientationLock decide which
		// orientations are allowed.
		Screen.orientation  = ScreenOrientation.AutoRotation;
		
		messageOnPosition = warningMessage.transform.localPosition.y;
		messageOffPosition = closerMessage.transform.localPosition.y;
		
		shareRoot = gameObject.GetComponent<UIRoot>();
		
		previewTexture = GameObject.Find("PreviewTexture").GetComponent<UITexture>();
		
		FacebookManager.graphRequestCompletedEvent += result =>
		{
			Prime31.Utils.logObject( result );
		};
		
		// Native callbacks for alerts, Facebook and Twitter arrive through these static events,
		// and the share flow advances only through them; OnApplicationQuit detaches the same
		// handlers.
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent += alertCancelledEvent;
		
		FacebookManager.sessionOpenedEvent += FacebookSessionOpenedEvent;
		FacebookManager.loginFailedEvent += FacebookLoginFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += ReauthorizationSucceededEvent;
		
		TwitterAndroidManager.loginDidSucceedEvent += TwitterLoginSucceeded;
		TwitterAndroidManager.loginDidFailEvent += TwitterLoginFailed;
		TwitterAndroidManager.requestSucceededEvent += TwitterPostSucceeded;
		TwitterAndroidManager.requestFailedEvent += TwitterPostFailed;
	}
	
	void OnApplicationQuit()
	{
		Debug.Log("APPLICATION QUIT");
		
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent -= alertCancelledEvent;
		
		FacebookManager.sessionOpenedEvent -= FacebookSessionOpenedEvent;
		FacebookManager.loginFailedEvent -= FacebookLoginFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= ReauthorizationSucceededEvent;
		
		TwitterAndroidManager.loginDidSucceedEvent -= TwitterLoginSucceeded;
		TwitterAndroidManager.loginDidFailEvent -= TwitterLoginFailed;
		TwitterAndroidManager.requestSucceededEvent -= TwitterPostSucceeded;
		TwitterAndroidManager.requestFailedEvent -= TwitterPostFailed;
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void Update()
	{
		// Picks the UIRoot manual height from the pixel height: 1920 maps to 1280, 1080 to 720,
		// and any other height H to H + 400 (800 gives 1200). The chosen height differs from
		// Screen.height, so the assignment runs again each frame and screenheight ends each frame
		// equal to the manual height.
		screenheight = Screen.height;
		
		if(Screen.height == 1920)
		{
			if(shareRoot.manualHeight != screenheight)
			{
				screenheight = 1280;
				shareRoot.manualHeight = screenheight;	
			}
		}
		else if(Screen.height == 1080)
		{
			if(shareRoot.manualHeight != screenheight)
			{
				screenheight = 720;
				shareRoot.manualHeight = screenheight;	
			}
		}
		else
		{
			if(shareRoot.manualHeight != screenheight)
			{
				Debug.Log("shareroot.height adjustment");
				screenheight = Screen.height + 400;
				shareRoot.manualHeight = screenheight;	
			}
		}
	}
	
	public void CreateSnapshot()
	{
		// StartCoroutine runs saveScreenshotToSDCard up to its WaitForEndOfFrame before returning,
		// so the buttons are already hidden and tempName is set before the orientation is recorded
		// and locked here.
		StartCoroutine(saveScreenshotToSDCard());
		isPreviewDoneInLandscape = Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight;
		ToggleOrientationLock(true);
	}
	
	IEnumerator saveScreenshotToSDCard()
	{
		// Hides the buttons and messages first so that the frame read below does not contain them.
		TakeScreenShot();
		
		// ReadPixels has to run after the frame has finished rendering, and this wait provides
		// that.
		yield return new WaitForEndOfFrame();
		
		
		previewTexture.transform.localScale =  new Vector3(Screen.width, Screen.height, 1f);
		
		var tex = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );
		tex.ReadPixels( new Rect( 0, 0, Screen.width, Screen.height ), 0, 0, false );
		tex.Apply();
		
		Debug.Log(Screen.height);
		// Scales the preview to the UI's manual height while keeping the screen's aspect ratio. A
		// 1080 × 1920 screen has ratio 0.5625 and manual height 1280, giving a 720 × 1280 preview.
		float ratio = (float)Screen.width/Screen.height;
		previewTexture.transform.localScale =  new Vector3(screenheight*ratio, screenheight, 1f);
		// The previous capture's texture is freed as this one takes its place.
		Destroy(previewTexture.mainTexture);
		previewTexture.mainTexture = tex;
		
		// The gallery save, the Facebook upload, the small-screen Twitter upload and the email
		// attachment all read this PNG back by tempName.
		var bytes = tex.EncodeToPNG();
		
		Debug.Log(tempName);
		
		string path = System.IO.Path.Combine(Application.persistentDataPath, tempName);
		System.IO.File.WriteAllBytes(path, bytes);
		
		// The preview stays on screen and the orientation stays locked until ConfirmKeepSnapshot
		// or CancelSnapshot.
		TextureLoaded();
	}


	void TakeScreenShot()
	{
			NGUITools.SetActive(snapshotButton, false);
			NGUITools.SetActive(infoButton, false);
			NGUITools.SetActive(warningMessage, false);
			NGUITools.SetActive(closerMessage, false);
			tempName = "renmelio_" + System.DateTime.Now.Ticks + ".png";
	}
	
	void TextureLoaded()
	{
		// Slides the preview and confirm panel to local y 0 and restores what TakeScreenShot hid,
		// except the snapshot button, which CancelSnapshot brings back.
		iTween.MoveTo(previewTexture.gameObject, iTween.Hash("y", 0, "islocal", true));
		iTween.MoveTo(confirmContainer, iTween.Hash("y", 0, "islocal", true));
		EtceteraAndroid.hideProgressDialog();
		
		NGUITools.SetActive(infoButton, true);
		NGUITools.SetActive(warningMessage, true);
		NGUITools.SetActive(closerMessage, true);
		
	}
	
	public void ConfirmKeepSnapshot()
	{
		// Copies the PNG into the device gallery, then SaveConfirm's Yes/No alert hands the flow
		// to alertButtonClickedEvent.
		EtceteraAndroid.saveImageToGallery( Application.persistentDataPath + "/" + tempName, "dinosaurisland.png");
		SaveConfirm();
	}
	
	public void CancelSnapshot()
	{
		// Returns to the live view: the confirm panel drops to -300, the preview flies up to 4000,
		// hidden controls come back and every orientation is allowed again. The declined-share and
		// no-connection paths end here.
		iTween.MoveTo(confirmContainer, iTween.Hash("y", -300, "islocal", true, "easetype", iTween.EaseType.easeInExpo, "time", 0.5f));
		iTween.MoveTo(previewTexture.gameObject, iTween.Hash("y", 4000, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeInExpo));
		NGUITools.SetActive(snapshotButton, true);
		
		NGUITools.SetActive(warningMessage, true);
		NGUITools.SetActive(closerMessage, true);
		NGUITools.SetActive(infoButton, true);
		
		ToggleOrientationLock(false);
	}
	
	void TextureLoadFailed(string error)
	{
		EtceteraAndroid.showAlert("Error Loading Texture. Please try again.", error, "OK");
	}
	
	IEnumerator GenerateJPG()
	{
		// Builds a half-size JPG from the preview. Apply(true) gives the full-size copy mipmaps,
		// and mip level 1 is half of each side, so a 2048 × 1536 screen yields 1024 × 768,
		// matching the second texture. SetPixels needs the preview's pixel count to equal
		// Screen.width × Screen.height.
		Texture2D newScreenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		newScreenshot.SetPixels((previewTexture.mainTexture as Texture2D).GetPixels());
		newScreenshot.Apply(true);
		

		Texture2D screenshot = new Texture2D(Screen.width/2, Screen.height/2, TextureFormat.RGB24, true);
		screenshot.SetPixels(newScreenshot.GetPixels(1));
        screenshot.Apply();
		
		Debug.Log("GENERATING JPG");
		
		// Encodes at quality 75 and writes dinoisland.jpg, the path that
		// SendPhotoToTwitterFromComposer reads on large screens.
		JPGEncoder encoder = new JPGEncoder( screenshot, 75 );
		encoder.doEncoding();
		
		byte[] bytes = encoder.GetBytes();
		
		System.IO.File.WriteAllBytes(Application.persistentDataPath +"/dinoisland.jpg", bytes);
		
		Destroy(newScreenshot);
		Destroy(screenshot);
		
		// All the work happens before this yield, so the file already exists when StartCoroutine
		// returns in ShareOnTwitter.
		yield return null;
	}
	
	void finishTexture()
	{
		StartCoroutine(textureDone());
	}
	
	IEnumerator textureDone()
	{
		yield return null;
	}
	
	void SaveConfirm()
	{
		EtceteraAndroid.showAlert("The photo was saved to your device's photo gallery!", "Would you like to share your photo? (you will need Internet access)", "Yes", "No");
	}
	
	/// <summary>
	/// Receives the label of the pressed native alert button, so the branches match on button text.
	/// Labels such as "OK" from the error alerts match no branch and do nothing.
	/// </summary>
	void alertButtonClickedEvent( string positiveButton )
	{
        
		if(positiveButton == "Yes")
		{
			//Check Internet availability
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{
				StartCoroutine(CheckInternet());
			}
			else	
			{
				EtceteraAndroid.showAlert("Internet connection needed", "Sorry, you need to connect to the Internet for sharing", "OK");
				CancelSnapshot();
			}
		}		
		else if(positiveButton == "I understand")
		{
			// Opens the share menu directly, without the ping check.
			iTween.MoveTo(confirmContainer, iTween.Hash("y", -300, "islocal", true, "easetype", iTween.EaseType.easeInExpo, "time", 0.5f));
			iTween.MoveTo(shareContainer, iTween.Hash("y", 0, "islocal", true));	
		}
		else if(positiveButton == "No" || positiveButton == "Cancel")
		{
			CancelSnapshot();
		}
	}
	
	/// <summary>
	/// Waits a frame at a time for the ping. A ping with no reply never finishes, so the wait ends
	/// after 2 seconds.
	/// </summary>
	IEnumerator CheckInternet()
	{
		Ping ping = new Ping("8.8.8.8");
		
		float waited = 0;
		while(!ping.isDone && waited < 2f){
			
			Debug.Log("NOT DONE YET");
			waited += Time.deltaTime;
			yield return null;
		}
		
		// Ping.time stays -1 until a reply arrives, so a ping that times out takes the failure
		// branch.
		if(ping.time > -1)
		{
			iTween.MoveTo(confirmContainer, iTween.Hash("y", -300, "islocal", true, "easetype", iTween.EaseType.easeInExpo, "time", 0.5f));
			iTween.MoveTo(shareContainer, iTween.Hash("y", 0, "islocal", true));	
			
			// TwitterAndroid is set up here, when the share menu is shown after a passed
			// connection check.
			TwitterAndroid.init( "YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET" );
		}
		else
		{
			EtceteraAndroid.showAlert("Warning", "Your Internet connection appears to be down. You won't be able to use Facebook or Twitter sharing. Please try again when you have an active cellular data or Wifi connection!", "OK");
			CancelSnapshot();
		}
	}
	
	void alertCancelledEvent()
	{
		
	}
	
	/// <summary>
	/// With no valid session it logs in with read permission only and waits for sessionOpenedEvent.
	/// With a valid session it calls the same handler directly, so both routes converge on
	/// FacebookSessionOpenedEvent.
	/// </summary>
	public void ShareOnFacebook()
	{
		EtceteraAndroid.showProgressDialog("Logging in to Facebook", "");
		
		FacebookAndroid.init(true);
		
		activeSharing = "fb";
		
		shareText.text = facebookShareText;
		
		//Check if user is logged in to Facebook. If not, log the user in
		
		if(!FacebookAndroid.isSessionValid())
		{
			string[] perm = {"email"};
			FacebookAndroid.loginWithReadPermissions(perm);
		}
		else
		{
			FacebookSessionOpenedEvent();
		}
	}
	
	void FacebookLoginFailedEvent( string error )
	{
		Debug.Log("ERROR");
        // Clears the progress dialog that ShareOnFacebook opened and shows the plugin's error
        // text.
        EtceteraAndroid.hideProgressDialog();
		EtceteraAndroid.showAlert("Error", error, "OK");
		
	}
	
	void FacebookSessionOpenedEvent()
	{
		Debug.Log("SESSION OPENED");
		// Both publish_stream and publish_actions are required here. If either is missing, both
		// are requested together, and ReauthorizationSucceededEvent resumes the flow.
		_hasPublishPermission = FacebookAndroid.getSessionPermissions().Contains( "publish_stream" );
		_hasPublishActions = FacebookAndroid.getSessionPermissions().Contains( "publish_actions" );
		
		if( !_hasPublishActions || !_hasPublishPermission )
		{
			string[] perm = {"publish_actions", "publish_stream"};	
			FacebookAndroid.reauthorizeWithPublishPermissions( perm, FacebookSessionDefaultAudience.Friends );
		}
		else
			PublishImageToFacebook();
	}
	
	void ReauthorizationSucceededEvent()
	{
		Debug.Log("REAUTH");
		_hasPublishPermission = FacebookAndroid.getSessionPermissions().Contains( "publish_stream" );
		_hasPublishActions = FacebookAndroid.getSessionPermissions().Contains( "publish_actions" );
		// After reauthorization, publish_actions is the only permission checked before the
		// composer opens.
		if(_hasPublishActions)
			PublishImageToFacebook();
	}
	
	void FacebookCompletionHandler( string error, object result )
	{
		// Called by postImage. A non-null error shows the failure alert, otherwise the success
		// alert, and in both cases the share menu returns to y 0 so the user can try another
		// service.
		if( error != null )
        {
			EtceteraAndroid.hideProgressDialog();
			
			EtceteraAndroid.showAlert("Error", "There was an error posting your photo, please try again", "OK");
			iTween.MoveTo(shareContainer, iTween.Hash("y", 0, "islocal", true));
			Debug.LogError( error );
        }
        else
        {
            EtceteraAndroid.hideProgressDialog();
			
			EtceteraAndroid.showAlert("Success", "Your photo was successfully posted", "OK");
        }
		
		iTween.MoveTo(shareContainer, iTween.Hash("y", 0, "islocal", true));
		Prime31.Utils.logObject( result );
	}
	
	void PublishImageToFacebook()
	{
		
		// Posts nothing itself: it swaps the share menu for the composer, and
		// PublishPhotoFromComposer sends the image. The activeSharing check keeps a session or
		// reauthorization event from opening the composer unless a Facebook share was started.
		if(activeSharing == "fb")
		{
			Debug.Log("PUBLISHIMAGETOFACEBOOK");
			EtceteraAndroid.hideProgressDialog();
			Debug.Log("PUBLISHIMAGETOFACEBOOK CAN'T USE FACEBOOK COMPOSER");
			
			HideShareMenu();
			
			iTween.MoveTo(composerContainer, iTween.Hash("y", 0, "islocal", true));
		}
	}
	
	void SendPhotoToFacebookFromComposer()
	{
		EtceteraAndroid.showProgressDialog("","Posting photo...");
		
		// Uploads the capture's PNG with the composer label's current text as the caption.
		string screenshotPath = Application.persistentDataPath + "/" + tempName;
		//Check if we have valid bytes
		if(System.IO.File.Exists(screenshotPath)) 
		{
			byte[] bytes = System.IO.File.ReadAllBytes(screenshotPath);
			Debug.Log(bytes.Length);
				
			Facebook.instance.postImage(bytes, shareText.text, FacebookCompletionHandler);
			
		}
		else
		{
			Debug.LogError("there is no screenshot avaialable at path: " + screenshotPath);
		}
		
	}

	
	public void ShareOnTwitter()
	{
		EtceteraAndroid.showProgressDialog("Logging in to Twitter", "");
		
		// Screens over 1536 on either side produce the half-size JPG, which is then sent.
		if(Screen.width > 1536 || Screen.height > 1536)
		{
			//Workaround for jpgencoder rotate bug
			StartCoroutine("GenerateJPG");
		}
		
		activeSharing = "tw";
		shareText.text = twitterShareText;
		
		// Login success arrives in TwitterLoginSucceeded, which opens the composer only while
		// activeSharing is still "tw".
		if(!TwitterAndroid.isLoggedIn())
			TwitterAndroid.showLoginDialog();
		else
		{
			ShowTwitterComposer();
		}
	}
	
	void ShowTwitterComposer()
	{
		// Hides the login progress dialog and swaps the share menu for the composer panel.
		EtceteraAndroid.hideProgressDialog();
        
		HideShareMenu();
			
		iTween.MoveTo(composerContainer, iTween.Hash("y", 0, "islocal", true));
	}

	
	void TwitterLoginSucceeded(string username )
	{
        EtceteraAndroid.hideProgressDialog();
		
		if(activeSharing == "tw")
		{
			ShowTwitterComposer();
		}
    }

	
    void TwitterLoginFailed( string error )
	{
        EtceteraAndroid.hideProgressDialog();
		EtceteraAndroid.showAlert("Error", "Could not log into Twitter for you, please try again", "OK");
    }
	
	void SendPhotoToTwitterFromComposer()
	{
		EtceteraAndroid.showProgressDialog("Posting photo...", "");
		
		string screenshotPath = Application.persistentDataPath + "/" + tempName;
		// Large screens send the half-size JPG that ShareOnTwitter wrote.
		if(Screen.width > 1536 || Screen.height > 1536)
			screenshotPath = Application.persistentDataPath + "/dinoisland.jpg";
		
		byte[] bytes = System.IO.File.ReadAllBytes(screenshotPath);
		
		// Posts the fixed twitterShareText rather than the composer label; the result arrives in
		// TwitterPostSucceeded or TwitterPostFailed.
		TwitterAndroid.postUpdateWithImage(twitterShareText, bytes);
	}

	
    void TwitterPostSucceeded( object response )
	{
        EtceteraAndroid.hideProgressDialog();
		
		EtceteraAndroid.showAlert("Success", "Your photo was successfully posted", "OK");
		HideComposer();
    }

	
    void TwitterPostFailed( string error )
	{
        EtceteraAndroid.hideProgressDialog();
		EtceteraAndroid.showAlert("Error", "There was an error posting your photo, please try again","OK");
		HideComposer();
		Debug.LogError( error );
    }
	
	public void CancelShare()
	{
		// Leaves the share menu and returns to the live camera view through CancelSnapshot.
		iTween.MoveTo(shareContainer, iTween.Hash("y", -600, "islocal", true, "easetype", iTween.EaseType.easeInExpo));
		
		CancelSnapshot();
	}
	
	public void HideComposer()
	{
		// Clearing activeSharing stops later login callbacks from reopening the composer, and the
		// share menu comes back so the user can share again or cancel.
		activeSharing = "";
		
		iTween.MoveTo(shareContainer, iTween.Hash("y", 0, "islocal", true));
		
		iTween.MoveTo(composerContainer, iTween.Hash("y", 2000, "easetype", iTween.EaseType.easeInExpo, "islocal", true));
	}
	
	public void HideShareMenu()
	{
		iTween.MoveTo(shareContainer, iTween.Hash("y", -600, "islocal", true, "easetype", iTween.EaseType.easeInExpo));
	}
	
	public void PublishPhotoFromComposer()
	{
		Debug.Log(shareText.text);
		
		iTween.MoveTo(composerContainer, iTween.Hash("y", 2000, "easetype", iTween.EaseType.easeInExpo, "islocal", true));
		HideShareMenu();
		
		// Any activeSharing other than "fb", including "", goes to Twitter. The field is cleared
		// after dispatch in both branches.
		if(activeSharing == "fb")
		{
			SendPhotoToFacebookFromComposer();
			activeSharing = "";
		}
		else
		{
			SendPhotoToTwitterFromComposer();
			activeSharing = "";
		}
	}
	
	void ToggleOrientationLock(bool isLocked)
	{
		// Locking allows only the two orientations of the family the preview was taken in, both
		// landscapes or both portraits, so the preview keeps its layout; unlocking allows all
		// four.
		if(isLocked)
		{
			if(isPreviewDoneInLandscape)
			{
				//LandscapeMode
				Screen.autorotateToLandscapeLeft = true;
				Screen.autorotateToLandscapeRight = true;
				Screen.autorotateToPortrait = false;
				Screen.autorotateToPortraitUpsideDown = false;
			}
			else
			{
				//PortraitMode
				Screen.autorotateToLandscapeLeft = false;
				Screen.autorotateToLandscapeRight = false;
				Screen.autorotateToPortrait = true;
				Screen.autorotateToPortraitUpsideDown = true;
			}
		}
		else
		{
			Screen.autorotateToPortraitUpsideDown = true;
			Screen.autorotateToPortrait = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToLandscapeLeft = true;
		}
	}
	
	public void ShareOnEmail()
	{
		// Attaches the PNG of the latest capture, with the recipient left empty for the user to
		// fill in.
		EtceteraAndroid.showEmailComposer("", emailShareText, emailShareText, true, Application.persistentDataPath+ "/" + tempName);
	}
	
	public void ShowTutorial()
	{
		// The tutorial object is deactivated at the end of each run, so it has to be activated
		// before its ShowTutorial starts the tweens.
		NGUITools.SetActive(tutorial, true);
		tutorial.GetComponent<Tutorial>().ShowTutorial();
	}
	
	public void ShowTrailer()
	{	
		Handheld.PlayFullScreenMovie("trailer.mp4");
	}
	
	public void ShowInfo()
	{
		Debug.Log("Showmap");
		mapView.showMap();
	}
	
	public void ShowCloserMessage()
	{
		// Tweens only from exactly the hidden y, so a call while the message is mid-tween or
		// already shown does nothing.
		if(closerMessage.transform.localPosition.y == messageOffPosition)
			iTween.MoveTo(closerMessage, iTween.Hash("y", messageOnPosition, "islocal", true));
	}
	
	public void ShowAlertMessage()
	{
		if(warningMessage.transform.localPosition.y == messageOffPosition)
			iTween.MoveTo(warningMessage, iTween.Hash("y", messageOnPosition, "islocal", true));
	}
	
	public void HideCloserMessage()
	{
		// Uses the same exact-position check in reverse, with a 0.5 s hide tween; ShowAlertMessage
		// and HideAlertMessage apply these rules to the warning message.
		if(closerMessage.transform.localPosition.y == messageOnPosition)
			iTween.MoveTo(closerMessage, iTween.Hash("y", messageOffPosition, "islocal", true, "time", 0.5f));
	}
	
	public void HideAlertMessage()
	{
		if(warningMessage.transform.localPosition.y == messageOnPosition)
			iTween.MoveTo(warningMessage, iTween.Hash("y",messageOffPosition, "islocal", true, "time", 0.5f));
	}
}
