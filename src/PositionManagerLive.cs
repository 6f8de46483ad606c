/*
 * Loads the same saved or bundled dinosaur layout as the editor scene for live viewing, and
 * handles device state around it. Awake turns on the gyroscope, caps the frame rate at 30 and
 * parses the layout into jObject. Update quits on Escape and moves the snapshot widget to the
 * right edge in landscape or the bottom edge in portrait. It also asks the tracker to disable its
 * gyro when the device tilts past a threshold. The remaining methods pick which transform is
 * active and forward the gyro toggle to the tracker.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class stores the placement of the dinosaurs on the domino chart in PositionManager
/// This class contains loadup mechanism of placement and Augmented Reality initialization on the Domino Chart
/// </summary>
public class PositionManagerLive : MonoBehaviour {

    Transform _mContent;
    /// <summary>
    /// Setting content also makes it the active transform, as in the editor scene.
    /// </summary>
    public Transform mContent{
        get{return _mContent;}
        set{
            _mContent = value;
            activeTransform = value;
        }
    }
    public Transform mMask;
    public int activeCOS;
    public DinoTrackableEventHandler activeTracker;
    bool isObjectMoving;
    public bool isDebug = true;
    string direction;
    Dictionary<string, object> dinoDict;
    public JSONObject jObject;
    JSONObject jRootObject;
    Transform mParent;
    Transform activeTransform;
    
    private Image.PIXEL_FORMAT m_PixelFormat = Image.PIXEL_FORMAT.RGB888;
    private bool m_RegisteredFormat;
    private bool m_LogInfo = true;

    public UIAnchor snapshotAnchor;
    public UISprite snapshot;

    void Awake()
    {
        Input.gyro.enabled = true;
        Application.targetFrameRate = 30;
        FileInfo fileInfo = null;
        TextReader reader = null;
        // Reads the edited layout saved by the editor scene when present, otherwise the bundled
        // scenejson resource.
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
        jObject = jRootObject["dinos"];
    }
    
    // Use this for initialization
    void Start () {
        EtceteraAndroid.hideProgressDialog();
    }
    bool isIpad;
    // Update is called once per frame
    void Update () {
        // On Android the back key arrives as Escape, so pressing it closes the app.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
        //swaps snapshot anchor and pivot depending on orientation
        if(!isIpad){
            if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight){
                //Landscape
                if(snapshotAnchor.side != UIAnchor.Side.Right){
                    this.snapshotAnchor.side = UIAnchor.Side.Right;
                    this.snapshot.pivot = UIWidget.Pivot.Right;
                    this.snapshot.transform.localPosition = new Vector3(-20,0,0);
                }
            }else if(Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown){
                //Portrait
                if(snapshotAnchor.side != UIAnchor.Side.Bottom){
                    this.snapshotAnchor.side = UIAnchor.Side.Bottom;
                    this.snapshot.pivot = UIWidget.Pivot.Bottom;
                    this.snapshot.transform.localPosition = new Vector3(0,20,0);
                }
            }
        }
        // When the tracker's gyro is on and more than 0.7 of gravity points along the device's
        // negative z axis, the tracker is told to switch its gyro off.
        if(Input.gyro.enabled && this.activeTracker != null && this.activeTracker.isGyroTurnedon){
            if(Input.gyro.gravity.z<-.7 && this.activeTracker != null){
                this.activeTracker.DisableGyro();
            }
        }
        
    }
    
    //Not being called
    void ChangeParentBack(){  
        _mContent.parent = mParent;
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

    public void ActivateDino(){
        if(this.mMask != null){
            this.mMask.gameObject.SetActiveRecursively(false);
        }
        activeTransform = mContent;
    }

    public void LoadLive(){
// Unlike the editor scene, going live here only toggles the tracker's gyro; nothing is saved and
// no scene is loaded.
this.activeTracker.ToggleGyro();
    }
}
