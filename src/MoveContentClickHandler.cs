using UnityEngine;

public class MoveContentClickHandler : MonoBehaviour {
	
	
	public PositionManager pManager;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Forwards both press and release, keyed by this object's name.
	/// </summary>
	public void OnPress(bool isDown){
		pManager.MoveContent (this.gameObject.name, isDown);
	}
}
