/*
 * Asks a server for the version number of the scene-position data and, if it differs from the
 * number saved in PlayerPrefs, downloads a fresh copy into persistent storage. Start launches
 * CheckVersion, which may launch DownloadPositions, and every branch, network errors included,
 * ends in LoadPositions. The "positionversion" key and scenejson.txt are the state shared across
 * runs.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class UpdateScenePositions : MonoBehaviour
{
	/// <summary>
	/// The server's version, stored once its positions are downloaded.
	/// </summary>
	float serverVersion;
	
	void Start ()
	{
		StartCoroutine ("CheckVersion");
	}
	
	IEnumerator CheckVersion ()
	{
		if(PlayerPrefs.HasKey("positionversion")){
			WWW www = new WWW ("https://markers.example/markers/tour/checkpos.php");
			yield return www;
			Debug.Log(www.error);
			Debug.Log (www.text);
			if (www.error != null) {
				LoadPositions ();
			} else {
				// A server reply of 0 keeps the local data without downloading.
				if(int.Parse (www.text) == 0){
					LoadPositions ();
				} else {
					// The parsed int is compared with the stored float, so a reply of "3" with 3
					// stored loads without downloading.
					if(int.Parse (www.text) == PlayerPrefs.GetFloat ("positionversion")){
						LoadPositions ();
					} else {
						serverVersion = int.Parse (www.text);
						StartCoroutine("DownloadPositions");
					}
				}
			}
		} else {
			WWW www = new WWW ("https://markers.example/markers/tour/checkpos.php");
			yield return www;
			Debug.Log(www.text);
			if(www.error != null){
				LoadPositions ();
			} else {
				if(int.Parse (www.text) == 0){
					LoadPositions ();
				} else {
					// On a first run, reply 1 records version 1 and uses the bundled data without
					// downloading.
					if(int.Parse (www.text) == 1){
						PlayerPrefs.SetFloat("positionversion",1);
						LoadPositions ();
					} else {
						serverVersion = float.Parse (www.text);
						StartCoroutine("DownloadPositions");
					}
				}
			}
		}
	}
	
	IEnumerator DownloadPositions ()
	{
		Debug.Log ("DOWNLOADING");
		WWW poswww = new WWW ("https://markers.example/markers/tour/scenejson.txt");
		yield return poswww;
		if(poswww.error != null){
			LoadPositions ();
		} else {
			StreamWriter sw = new StreamWriter (Application.persistentDataPath+"/scenejson.txt");
			sw.Write (poswww.text);
			sw.Flush ();
			sw.Close ();
			// The version is stored only after the file is written, so a failed download keeps the
			// old version and is retried on the next start.
			PlayerPrefs.SetFloat("positionversion",serverVersion);
			LoadPositions ();
		}
	}
	
	void LoadPositions ()
	{
		FileInfo fileInfo = null;
		TextReader textReader = null;
		fileInfo = new FileInfo (Application.persistentDataPath + "/scenejson.txt");
		// A downloaded copy takes priority over the bundled "scenejson" resource.
		if (fileInfo != null && fileInfo.Exists) {
			textReader = fileInfo.OpenText ();
			Debug.Log ("File exists in: " + Application.persistentDataPath + "/scenejson.txt");
		} else {
			TextAsset textAsset = (TextAsset)Resources.Load ("scenejson", typeof(TextAsset));
			textReader = new StringReader (textAsset.ToString ());
			Debug.Log (textAsset.ToString ());
			Debug.Log ("File doesn't exist");
		}
		textReader.Close ();
	}
	
	void Update(){
		
	}
}
