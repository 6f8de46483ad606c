// Stand-in for Vuforia (QCAR), the AR engine and its camera, which are not rebuilt. The host plays
// the camera: it reports a marker's status through TrackableBehaviour.OnTrackerUpdate.
using System.Collections.Generic;
using UnityEngine;

public static class QCARRuntimeUtilities
{
	public static bool IsLandscapeOrientation
	{
		get { return Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight; }
	}
}

public class Image
{
	public enum PIXEL_FORMAT { RGB888 }
}

public interface ITrackableEventHandler
{
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

/// <summary>
/// A marker that the camera tracks.
/// </summary>
public class TrackableBehaviour : MonoBehaviour
{
	public enum Status { NOT_FOUND, DETECTED, TRACKED }
	
	Status status;
	
	List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
	
	public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
	{
		handlers.Add(handler);
	}
	
	/// <summary>
	/// The camera reports the marker's status; the handlers hear of each change.
	/// </summary>
	public void OnTrackerUpdate(Status newStatus)
	{
		Status previous = status;
		status = newStatus;
		if(previous != newStatus)
		{
			foreach(ITrackableEventHandler handler in handlers)
			{
				handler.OnTrackableStateChanged(previous, newStatus);
			}
		}
	}
}
