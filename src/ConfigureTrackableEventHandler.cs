using UnityEngine;

/// <summary>
/// Sits on a marker of the placement scene. When the marker is found, its dinosaur becomes the
/// PositionManager's content, is placed from the stored placement of this marker, shown and animated.
/// </summary>
public class ConfigureTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
	/// <summary>
	/// 1-based, as PositionManager.activeCOS: marker 1 reads entry 0 of the placements.
	/// </summary>
	public int cosNumber = 1;
	
	public Transform content;
	
	public Animation anim;
	
	public bool isGyroTurnedon;
	
	GameObject gyroCam;
	
	// Use this for initialization
	void Start ()
	{
		// GyroCam is found while it is still active; gyro mode then starts off, with GyroCam inactive.
		gyroCam = GameObject.Find("GyroCam");
		SetGyro(false);
		GetComponent<TrackableBehaviour>().RegisterTrackableEventHandler(this);
	}
	
	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		if(newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED)
		{
			OnTrackingFound();
		}
		else if(!isGyroTurnedon)
		{
			OnTrackingLost();
		}
	}
	
	protected virtual void OnTrackingFound()
	{
		PositionManager pm = GameObject.Find("PositionManager").GetComponent<PositionManager>();
		pm.activeTracker = this;
		pm.activeCOS = cosNumber;
		pm.mContent = content;
		Place(pm.jObject[cosNumber - 1]);
		Show3DContent();
	}
	
	protected virtual void OnTrackingLost()
	{
		content.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Reads the fields that PositionManager.SaveContent writes.
	/// </summary>
	protected void Place(JSONObject placement)
	{
		content.localPosition = new Vector3(placement["x"].n, placement["y"].n, placement["z"].n);
		content.localRotation = new Quaternion(placement["xrot"].n, placement["yrot"].n, placement["zrot"].n, placement["wrot"].n);
		content.localScale = new Vector3(placement["scale"].n, placement["scale"].n, placement["scale"].n);
	}
	
	public void Show3DContent()
	{
		content.gameObject.SetActiveRecursively(true);
		if(anim)
		{
			anim.Play();
		}
	}
	
	public void ToggleGyro()
	{
		SetGyro(!isGyroTurnedon);
	}
	
	protected void SetGyro(bool isOn)
	{
		isGyroTurnedon = isOn;
		gyroCam.SetActiveRecursively(isOn);
	}
}
