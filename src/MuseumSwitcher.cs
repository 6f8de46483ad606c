/*
 * Shows one entry of dinos at a time. NextDino hides the current entry, advances activeIndex and
 * wraps to 0 after the last, then hands tracker the anims entry at the same index.
 */
using UnityEngine;

public class MuseumSwitcher : MonoBehaviour {

	
	public GameObject[] dinos;
	
	public Animation[] anims;
		
	private int activeIndex;
	
	public ConfigureTrackableEventHandler tracker;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void NextDino(){
		NGUITools.SetActive(dinos[activeIndex], false);
		if(activeIndex + 1 == dinos.Length){
			activeIndex = 0;
		}
		else
		{
			activeIndex++;
		}
		
		tracker.anim = anims[activeIndex];
		
		NGUITools.SetActive(dinos[activeIndex], true);
		
	}
}
