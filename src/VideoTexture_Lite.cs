using UnityEngine;

public class VideoTexture_Lite : MonoBehaviour
{
	public enum digitsLocation{Prefix, Postfix};
	
	//Set your videoplayback in frames
	public int firstFrame;
	public int lastFrame;
	
	//Public 
	
	public float FPS = 30;
	public string FileName = "VidTex";
	/// <summary>
	/// With "0000", frame 42 formats as "0042", so Postfix loads "VidTex0042" and Prefix loads
	/// "0042VidTex".
	/// </summary>
	public string digitsFormat = "0000";
	public digitsLocation DigitsLocation = digitsLocation.Postfix;
	
	public float aspectRatio = 1.78f;
	
	//Enables audio playback
	//Audio track requires an audiosource component.
	public bool enableAudio;
	bool audioAttached;
	public bool enableReplay = true;
	
	public bool showInstructions = true;
	
	//Private
	bool firstPlay = true;
	string indexStr = string.Empty;
	/// <summary>
	/// -1 matches no frame, so the first playing Update always loads a texture.
	/// </summary>
	int lastIndex = -1;
	
	//Framebuffering
	Texture newTex, lastTex;
	
	/// <summary>
	/// Float so fractional frames accumulate: at 30 FPS and 0.02 s per Update, index grows by 0.6.
	/// </summary>
	float index;
	int intIndex;
	
	PositionManagerLive pm;
	
	bool playing;
	
	Texture baseTex;
	
	AttachedAudio myAudio = new AttachedAudio();
	
	void Awake()
	{
		// True only when an AudioSource component is present.
		audioAttached = gameObject.GetComponent("AudioSource");
		
		//Reserve current material tex
		baseTex = renderer.material.mainTexture;
	}
	
	void Start ()
	{
		pm = GameObject.Find ("PositionManager").GetComponent<PositionManagerLive>();
		
		//Setup playback index
		index = firstFrame;
		
		//Setup audio playback
		if(audioAttached)
		{
			myAudio.attachedAudioSource = audio;
			myAudio.fps = FPS;
			myAudio.frameIndex = firstFrame;
		}
		
	}
	
	void Update ()
	{
		
		if(!playing)
			return;
		
		//Play sound on load
		if(firstPlay && index < firstFrame + 1 && enableAudio)
		{
			// Runs only while index is below firstFrame + 1, and Play does nothing if the clip is
			// already playing.
			myAudio.frameIndex = index;
			myAudio.Sync();
			myAudio.Play();
		}
		
		//Replay with click
		if(Input.GetMouseButtonDown(0) && enableReplay)
		{
			index = firstFrame;
			
			if(audioAttached && enableAudio)
			{
				myAudio.frameIndex = index;
				myAudio.Sync();
				myAudio.Play();
			}
		}
		
		//Advance framecount
		index += FPS * Time.deltaTime;
		
		//increment videoframe
		intIndex = (int)index;
		
		//end video
		if(index >= lastFrame){
			pm.activeTracker.Show3DContent ();
			Stop();
			return;
		}
		
		//Change texture if diff from last frame
		if(intIndex != lastIndex){
			
			//Add leadin zeroes
			indexStr = string.Format("{0:" + digitsFormat + "}", intIndex);
			
			//Check digit position type
			if(DigitsLocation == digitsLocation.Postfix)
				newTex =  Resources.Load(FileName + indexStr) as Texture;
			else
				newTex =  Resources.Load(indexStr + FileName) as Texture;
			
			//Apply new texture
			renderer.material.mainTexture = newTex;
			
			lastIndex = intIndex;
		}
	}
	
	public void Play(){
		playing = true;
	}
	
	public void Stop(){
		playing = false;
		index = firstFrame;
		renderer.material.mainTexture = baseTex;
		// Frees frame textures from Resources.Load that nothing references any more.
		Resources.UnloadUnusedAssets ();
	}
}

//Compiles attached audio to source clips and plays back in sync.
public class AttachedAudio
{
	public AudioSource attachedAudioSource;
	public float frameIndex, fps;
	public bool togglePlay = true;
	
	public void Play()
	{
		if(attachedAudioSource)
		{
			if(!attachedAudioSource.isPlaying)
				attachedAudioSource.Play();
		}
	}
	
	public void Sync()
	{
		// Seeks audio to the video time; frame 60 at 30 FPS is 2 seconds.
		if(attachedAudioSource)
			attachedAudioSource.time = frameIndex / fps;
	}
}
