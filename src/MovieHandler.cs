using UnityEngine;

public class MovieHandler : MonoBehaviour {
	
	PositionManagerLive pm;
	
	// Use this for initialization
	void Start () {
		// Throws if no PositionManager object exists or it lacks the component.
		pm = GameObject.Find ("PositionManager").GetComponent<PositionManagerLive>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
