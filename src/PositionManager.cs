/*
 * Loads the dinosaur layout as JSON and lets on-screen controls nudge, scale and rotate either the
 * dinosaur content or the mask, then writes the edited placement back. Awake reads the saved
 * layout from persistent storage, or the bundled scenejson resource when none exists, and keeps
 * its dinos list in jObject. MoveContent starts and stops a held action, which Update applies
 * every frame to activeTransform. That target is chosen by SetActiveTransform, ActivateMask,
 * ActivateDino and the mContent setter. SaveContent copies mContent's local transform into the
 * entry for activeCOS and rewrites the file; LoadLive does the same and then opens the live scene.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class stores the placement of the dinosaurs on the chart
/// Using custom JSON parser
/// </summary>
public class PositionManager : MonoBehaviour {
   
    public UILabel debugLabel;
    public UILabel debugLabelRotation;
    Transform _mContent;
    /// <summary>
    /// Assigning content also makes it the transform that Update moves, so a newly set dinosaur is
    /// edited without a further call.
    /// </summary>
    public Transform mContent{
        get{return _mContent;}
        set{
            _mContent = value;
            activeTransform = value;
        }
    }
    public Transform mMask;
    /// <summary>
    /// One-based number of the entry in the dinos list that SaveContent overwrites; a value of 1
    /// maps to index 0.
    /// </summary>
    public int activeCOS;
    public ConfigureTrackableEventHandler activeTracker;
    bool isObjectMoving;
    string direction;
    Dictionary<string, object> dinoDict;
    public JSONObject jObject;
    JSONObject jRootObject;
    Transform mParent;
    Transform activeTransform;
    public GameObject everPlay;
    bool toTest;

    void Awake()
    {
        EtceteraAndroid.hideProgressDialog();
        FileInfo fileInfo = null;
        TextReader reader = null;
        // The persistent copy takes priority over the bundled resource, so once SaveContent has
        // written it, later launches start from the edited layout.
        fileInfo = new FileInfo(Application.persistentDataPath + "/scenejson.txt");
        if (fileInfo != null && fileInfo.Exists)
        {
            reader = fileInfo.OpenText();
            Debug.Log("File exists in: " + Application.persistentDataPath + "/scenejson.txt");
        }else{
            TextAsset textFile = (TextAsset)Resources.Load("scenejson", typeof(TextAsset));
            reader = new StringReader(textFile.ToString());
            Debug.Log(textFile.ToString());
            Debug.Log("File doesn't exist");
        }
        jRootObject = new JSONObject (reader.ReadToEnd());
        reader.Close();
        // Only the dinos array is edited, but jRootObject is kept so that SaveContent writes the
        // whole document back, not just this array.
        jObject = jRootObject["dinos"];
        
    }

    // Use this for initialization
    void Start () {
        
    }
    /// <summary>
    /// World units per second for the translate actions; at .5, a button held for two seconds moves
    /// the target one unit.
    /// </summary>
    public float positionStep = .5f;
    // Update is called once per frame
    void Update () {
        // Runs every frame while a button is held. Translations and rotations are scaled by
        // Time.deltaTime, but the scale cases multiply once per frame, so three frames of ScaleUp
        // give 1.1^3 = 1.331 times the size and the growth rate follows the frame rate.
        if(isObjectMoving){
            switch(this.direction){
            case"Left":
                activeTransform.Translate(Vector3.right * - Time.deltaTime * this.positionStep,Space.World);
                break;
            case"Right":
                activeTransform.Translate(Vector3.right * Time.deltaTime * this.positionStep,Space.World);
                break;
            case"Up":
                activeTransform.Translate(Vector3.forward * Time.deltaTime * this.positionStep,Space.World);
                break;
            case"Down":
                activeTransform.Translate(Vector3.forward * - Time.deltaTime * this.positionStep,Space.World);
                break;
            case"In":
                activeTransform.Translate(Vector3.up * - Time.deltaTime * this.positionStep,Space.World);
                break;
            case"Out":
                activeTransform.Translate(Vector3.up * Time.deltaTime * this.positionStep,Space.World);
                break;
            case"ScaleUp":
                Debug.Log ("Scale Up");
                activeTransform.localScale = Vector3.Scale(activeTransform.localScale,new Vector3(1.1f,1.1f,1.1f));
                break;
            case"ScaleDown":
                Debug.Log ("Scale Down");
                activeTransform.localScale = Vector3.Scale(activeTransform.localScale,new Vector3(.9f,.9f,.9f));
                break;
            // Rotations turn 5 degrees per second about the given axis in the object's own local
            // space, which is the default for Rotate.
            case"RotateRight":
                Debug.Log ("Rotate Right");
                activeTransform.Rotate(Vector3.forward * - Time.deltaTime * 5);
                break;
            case"RotateLeft":
                Debug.Log ("Rotate left");
                activeTransform.Rotate(Vector3.forward *  Time.deltaTime * 5);
                break;
            case"RotateUp":
                Debug.Log ("Rotate Up");
                activeTransform.Rotate(Vector3.right *  - Time.deltaTime * 5);
                break;
            case"RotateDown":
                Debug.Log ("Rotate Down");
                activeTransform.Rotate(Vector3.right *  Time.deltaTime * 5);
                break;
            }
        }
    }
    
    public void SaveContent(){
        // A backup of the layout as it was before this save is written first. Its name holds only
        // the hour and minute, so saves within the same minute overwrite one backup.
        StreamWriter backwriter = new StreamWriter(Application.persistentDataPath + "/scenejson_backup_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + ".txt");
        backwriter.Write (jRootObject.print());
        backwriter.Flush();
        backwriter.Close();  
        
        // Position and rotation are stored as local values. Rotation is saved as its four
        // quaternion components, and only the x component of scale is stored.
        jObject[this.activeCOS-1]["x"].n = this.mContent.localPosition.x;
        jObject[this.activeCOS-1]["y"].n = this.mContent.localPosition.y;
        jObject[this.activeCOS-1]["z"].n = this.mContent.localPosition.z;
        jObject[this.activeCOS-1]["xrot"].n = this.mContent.localRotation.x;
        jObject[this.activeCOS-1]["yrot"].n = this.mContent.localRotation.y;
        jObject[this.activeCOS-1]["zrot"].n = this.mContent.localRotation.z;
        jObject[this.activeCOS-1]["wrot"].n = this.mContent.localRotation.w;
        jObject[this.activeCOS-1]["scale"].n = this.mContent.localScale.x;

        StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/scenejson.txt");
        sw.Write (jRootObject.print());
        sw.Flush();
        sw.Close(); 
        Debug.Log("WRITE SUCCESS");
        // Set only by LoadLive, so only that path leaves for the DinosFinal scene after saving;
        // the flag is then cleared.
        if(toTest){
            this.everPlay.active = false;
            Application.LoadLevel("DinosFinal");
            toTest = false;
        }
    }

    void ChangeParentBack(){  
        _mContent.parent = mParent;
    }

    /// <summary>
    /// Pressing stores the action name that Update matches; releasing stops all movement, whatever
    /// dir is passed.
    /// </summary>
    public void MoveContent(string dir,bool isDown){
        if(isDown){
            direction = dir;
            isObjectMoving = true;
        }else{
            isObjectMoving = false;
        }
    }

    public void SetActiveTransform(bool isDino){
        if(isDino){
            activeTransform = mContent;
        }else{
            activeTransform = mMask;
        }
    }

    public void ActivateMask(){
        this.mMask.gameObject.SetActiveRecursively(true);
        activeTransform = mMask;
    }

    /// <summary>
    /// Hides the mask when one is assigned and returns the controls to the dinosaur content.
    /// </summary>
    public void ActivateDino(){
        if(this.mMask != null){
            this.mMask.gameObject.SetActiveRecursively(false);
        }
        activeTransform = mContent;
    }

    /// <summary>
    /// Delegates to the tracker, so activeTracker must be assigned before this is called.
    /// </summary>
    public void ToggleGyro(){
        activeTracker.ToggleGyro();
    }

    public void LoadLive(){
        toTest = true;
        this.SaveContent();
    }
}
