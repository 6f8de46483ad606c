/*
 * Shows an island-only alert, and after it is dismissed, asks the server for a position version.
 * The reply and the stored "positionversion" preference decide the next step. It either loads the
 * DinosFinal scene directly or first saves scenejson.txt to persistent storage. A 20-second
 * fallback loads the scene in any case.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Loader : MonoBehaviour {
	
	public UITexture bg;

	public Texture2D ipadLandscape;
	
	public Texture2D ipadPortrait;
	
	public Texture2D iPhone4;
	
	public Texture2D iPhone5;
	
	// Use this for initialization
	void Start () {
	
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		
		EtceteraAndroid.showAlert("Important!", "The meteorites that trigger this app can only be found on the Isle of Wight", "OK");
	}
	
	private void alertButtonClickedEvent( string positiveButton )
	{
		// Unsubscribing first means a later alert cannot start the version check a second time.
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		
		EtceteraAndroid.showProgressDialog("Loading", "please wait...");
		
		StartCoroutine("CheckVersion");
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	WWW www;
	
	IEnumerator CheckVersion(){
		
		// Fallback: this loads the scene after 20 seconds even if no request finishes.
		// DownloadPositions cancels it once its own request completes.
		Invoke ("LoadScene", 20f);
		
		if(PlayerPrefs.HasKey("positionversion")){
			www = new WWW("http://markers-host.example/markers/site/checkpos.php");
			yield return www;
			if (www.error != null)
			{
				LoadScene ();
			}
			else
			{    
				// A reply of 0 skips updating. For example, with 3 stored, a reply of 3 loads
				// directly and a reply of 4 downloads.
				if(int.Parse(www.text) == 0)
				{
					LoadScene ();
				}
				else if(int.Parse(www.text) == PlayerPrefs.GetFloat("positionversion")){
					LoadScene ();
				}
				else
				{
					// The new version is saved once its positions are downloaded.
					serverVersion = int.Parse(www.text);
					StartCoroutine("DownloadPositions");
				}
			}
		}
		 else
		 {
			WWW www = new WWW("http://markers-host.example/markers/site/checkpos.php");
			yield return www;
			
			if (www.error != null)
			{
				LoadScene ();
			}
			else
			{
				if(int.Parse(www.text) == 0)
				{
					LoadScene ();
				}
				else if(int.Parse(www.text) != 1){
					serverVersion = float.Parse(www.text);
					StartCoroutine("DownloadPositions");
				}
				else
				{
					PlayerPrefs.SetFloat("positionversion", 1f);
					LoadScene ();
				}
			}
		}
	}
	
	WWW poswww;
	float serverVersion;
	IEnumerator DownloadPositions(){
		Debug.Log("DOWNLOADING");
		
		poswww = new WWW("http://markers-host.example/markers/site/scenejson.txt");
		yield return poswww;
		
		if(poswww.error != null){
			CancelInvoke();
			LoadScene();
		}
		else
		{
			CancelInvoke();
			StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/scenejson.txt");
			
			sw.Write(poswww.text);
			sw.Flush();
			sw.Close ();
			// The version is stored only after the file is written, so after a failed download the
			// versions still differ on the next launch.
			PlayerPrefs.SetFloat("positionversion", serverVersion);
			LoadScene();
			
		}
	}
	
	void LoadScene(){
		if(www != null){
			www.Dispose();
		}
		if(poswww != null){
			poswww.Dispose();
		}
		Application.LoadLevelAsync("DinosFinal");
	}
}
