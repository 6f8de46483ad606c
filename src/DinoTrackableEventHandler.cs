using UnityEngine;

/// <summary>
/// Sits on a marker of the live scene. When the marker is found, its dinosaur is placed from the
/// stored placement but stays hidden while the video plays; the video calls Show3DContent at its end.
/// </summary>
public class DinoTrackableEventHandler : ConfigureTrackableEventHandler
{
	public VideoTexture_Lite video;
	
	protected override void OnTrackingFound()
	{
		PositionManagerLive pm = GameObject.Find("PositionManager").GetComponent<PositionManagerLive>();
		pm.activeTracker = this;
		pm.activeCOS = cosNumber;
		pm.mContent = content;
		Place(pm.jObject[cosNumber - 1]);
		content.gameObject.SetActiveRecursively(false);
		video.Play();
	}
	
	protected override void OnTrackingLost()
	{
		base.OnTrackingLost();
		video.Stop();
	}
	
	public void DisableGyro()
	{
		SetGyro(false);
	}
}
