using UnityEngine;

public class VideoPlane : MonoBehaviour
{
	Transform cam;
	
	// Use this for initialization
	void Start ()
	{
		cam = GameObject.Find("GyroCam").transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.LookAt(cam, Vector3.back);
		// The extra rotation turns the plane's face toward the camera, not its forward axis.
		transform.Rotate(new Vector3(-90,180,0));
	}
}
