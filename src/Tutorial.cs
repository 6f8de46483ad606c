/*
 * Plays a timed, one-shot animated walkthrough of the snapshot steps on an NGUI root, then tears
 * it down again. ShowTutorial records the resting transforms on its first call, schedules every
 * tween from one running delay counter, and arms HideTutorial to fire after the sequence ends.
 * HideTutorial can also be called early. Its exit tweens move the pieces off screen, and when the
 * background tween completes, ResetTransforms puts every transform back and deactivates the
 * object, so the next show's MoveFrom tweens start from the resting layout.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public GameObject rock;
	public GameObject dino;
	public GameObject tutorialSnapshot;
	public GameObject[] circles;
	public GameObject tutorialConfirmContainer;
	public GameObject tutorialShareContainer;
	public GameObject bg;
	public GameObject close;
	
	Vector3 rockInit;
	Vector3 dinoInit;
	Vector3 tutorialSnapshotInit;
	Vector3 confirmInit;
	Vector3 shareInit;
	Vector3 bgInit;
	
	/// <summary>
	/// Holds the resting scales of circles 0 to 5. The code always indexes six circles, so the
	/// circles array needs at least six entries.
	/// </summary>
	Vector3[] circleScales = new Vector3[6];
	
	/// <summary>
	/// Guards the one-time capture of resting transforms in ShowTutorial.
	/// </summary>
	bool isInited = false;
	
	UIRoot tutorialRoot;
	
	void Start()
	{
		tutorialRoot = gameObject.GetComponent<UIRoot>();
	}
	
	void Awake()
	{

	}
	
	void Update()
	{
		// Maps a 2048-pixel height to a manual height of 1024 and 1536 to 768. Any other height is
		// used as is, after which this check stops firing.
		if(tutorialRoot.manualHeight != Screen.height)
		{
			if(Screen.height == 2048)
			{
				tutorialRoot.manualHeight = 1024;
			}
			else if(Screen.height == 1536)
			{
				tutorialRoot.manualHeight = 768;
			}
			else
			{
				tutorialRoot.manualHeight = Screen.height;
			}
		}
	}
	
	public void ShowTutorial()
	{
		// The dino is placed for the current orientation before the first-call capture, so
		// dinoInit holds the position for the orientation of the first show.
		if(QCARRuntimeUtilities.IsLandscapeOrientation)
		{
			dino.transform.localPosition = new Vector3(320, 320, 0);
		}
		else
		{
			dino.transform.localPosition = new Vector3(231, 552, 0);
		}
		
		
		// Captured only once because MoveFrom tweens end at the current position. Recording on a
		// later call, or mid-tween, would make that position the resting layout.
		if(!isInited)
		{
			Debug.Log("TUTORIAL AWAKE");
			
			rockInit = rock.transform.localPosition;
			dinoInit = dino.transform.localPosition;
			tutorialSnapshotInit = tutorialSnapshot.transform.localPosition;
			confirmInit = tutorialConfirmContainer.transform.localPosition;
			shareInit = tutorialShareContainer.transform.localPosition;
			bgInit = bg.transform.localPosition;
			
			for(int i = 0; i < 6; i++)
			{
				circleScales[i] = circles[i].transform.localScale;
			}
			
			isInited = true;
		}
		
		// One running counter schedules every step. The background starts at 0 s, the rock at 0.8,
		// circles at 2.8 and 3.0, the dino fade at 4.2, the snapshot at 5.7, circles at 6.7 and
		// 6.9, the snapshot again at 9.1, confirm at 9.6, circles at 10.6 and 10.8, confirm out at
		// 13.0, share in at 13.5, and HideTutorial at 16.5 s.
		float delayTime = 0;
		
		Debug.Log("SHOW");
		
		//Background
		iTween.MoveFrom(bg, iTween.Hash("y", 2500, "delay", delayTime, "time", 1f, "easetype", iTween.EaseType.easeOutExpo, "islocal", true));
		
		delayTime += 0.8f;
		
		iTween.MoveFrom(rock, iTween.Hash("x", -2800, "delay", delayTime, "easetype", iTween.EaseType.easeOutBack, "time", 2f, "islocal", true));
		
		delayTime += 2f;
		
		for(int i = 0; i < 2; i++)
		{
			// Each circle grows from 0.01 scale over 1.5 s, fades in over 0.5 s and starts fading
			// out 0.8 s after it begins. UpdateAlpha is called on the circle itself, and
			// consecutive circles start 0.2 s apart.
			iTween.ScaleFrom(circles[i],  iTween.Hash("x", 0.01f, "y", 0.01f, "delay", delayTime, "easetype", iTween.EaseType.easeInOutExpo, "time", 1.5f, "islocal", true));
			iTween.ValueTo(circles[i], iTween.Hash("from", 0, "to", 1,"delay", delayTime, "easetype", iTween.EaseType.linear, "time", 0.5f, "onupdate", "UpdateAlpha", "onupdatetarget", circles[i]));
			iTween.ValueTo(circles[i], iTween.Hash("from", 1, "to", 0,"delay", delayTime + 0.8f, "easetype", iTween.EaseType.linear, "time", 0.5f, "onupdate", "UpdateAlpha", "onupdatetarget", circles[i]));


			delayTime += 0.2f;
		}
		
		delayTime += 1;		
		
		// The dino fades in over 0.8 s through the same UpdateAlpha callback.
		iTween.ValueTo(dino, iTween.Hash("from", 0, "to", 1,"delay", delayTime, "easetype", iTween.EaseType.linear, "time", 0.8f, "onupdate", "UpdateAlpha", "onupdatetarget", dino));
		
		delayTime += 1.5f;
		
		
		iTween.MoveFrom(tutorialSnapshot, iTween.Hash("y", -1000f, "delay", delayTime, "easetype", iTween.EaseType.easeOutExpo, "time", 1f, "islocal", true));
		
		delayTime += 1f;
		
		for(int i = 2; i < 4; i++)
		{
			iTween.ScaleFrom(circles[i],  iTween.Hash("x", 0.01f, "y", 0.01f, "delay", delayTime, "easetype", iTween.EaseType.easeInOutExpo, "time", 1.5f, "islocal", true));
			iTween.ValueTo(circles[i], iTween.Hash("from", 0, "to", 1,"delay", delayTime, "easetype", iTween.EaseType.linear, "time", 0.5f, "onupdate", "UpdateAlpha", "onupdatetarget", circles[i]));
			iTween.ValueTo(circles[i], iTween.Hash("from", 1, "to", 0,"delay", delayTime + 0.8f, "easetype", iTween.EaseType.linear, "time", 0.5f, "onupdate", "UpdateAlpha", "onupdatetarget", circles[i]));
			delayTime += 0.2f;
		}
		
		delayTime += 2f;
		
		iTween.MoveFrom(tutorialSnapshot, iTween.Hash("y", -1000f, "delay", delayTime, "easetype", iTween.EaseType.easeInExpo, "time", 0.8f, "islocal", true));
		
		delayTime += 0.5f;
		
		iTween.MoveFrom(tutorialConfirmContainer, iTween.Hash("y", -1000f, "delay", delayTime, "easetype", iTween.EaseType.easeOutExpo, "time", 1f, "islocal", true));
		
		delayTime += 1f;
		
		for(int i = 4; i < 6; i++)
		{
			iTween.ScaleFrom(circles[i],  iTween.Hash("x", 0.01f, "y", 0.01f, "delay", delayTime, "easetype", iTween.EaseType.easeInOutExpo, "time", 1.5f, "islocal", true));
			iTween.ValueTo(circles[i], iTween.Hash("from", 0, "to", 1,"delay", delayTime, "easetype", iTween.EaseType.linear, "time", 0.5f, "onupdate", "UpdateAlpha", "onupdatetarget", circles[i]));
			iTween.ValueTo(circles[i], iTween.Hash("from", 1, "to", 0,"delay", delayTime + 0.8f, "easetype", iTween.EaseType.linear, "time", 0.5f, "onupdate", "UpdateAlpha", "onupdatetarget", circles[i]));
			delayTime += 0.2f;
		}
		
		delayTime += 2f;
		
		// This is a MoveTo rather than a MoveFrom: the confirm container leaves to -1000 before
		// the share container arrives 0.5 s later.
		iTween.MoveTo(tutorialConfirmContainer, iTween.Hash("y", -1000f, "delay", delayTime, "easetype", iTween.EaseType.easeInExpo, "time", 0.7f, "islocal", true));
		
		delayTime += 0.5f;
		
		iTween.MoveFrom(tutorialShareContainer, iTween.Hash("y", -1000f, "delay", delayTime, "easetype", iTween.EaseType.easeOutExpo, "time", 1f, "islocal", true));
		
		delayTime += 3;
		// Auto-close timer; HideTutorial cancels it when called earlier, so the exit runs once per
		// show.
		Invoke("HideTutorial", delayTime);
	}
	
	public void HideTutorial()
	{
		Debug.Log("HIDE");
		// Cancelling the pending invoke keeps an early close from running a second exit.
		// iTween.Stop with children included halts any show tweens still running before the exit
		// tweens start.
		CancelInvoke("HideTutorial");
		
		iTween.Stop(gameObject, true);
		
		float delayTime = 0;
		
		iTween.MoveTo(tutorialSnapshot, iTween.Hash("y", -1000, "delay", delayTime, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo, "islocal", true));
		
		iTween.MoveTo(tutorialShareContainer, iTween.Hash("y", -1000, "delay", delayTime, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo, "islocal", true));
		iTween.MoveTo(tutorialConfirmContainer, iTween.Hash("y", -1000, "delay", delayTime, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo, "islocal", true));
		
		delayTime += 0.1f;
		
		for(int i = 0; i < 6; i++)
		{
			iTween.ScaleTo(circles[i],  iTween.Hash("x", 0.01f, "y", 0.01f, "delay", delayTime, "easetype", iTween.EaseType.easeInOutExpo, "time", 0.5f, "islocal", true));
		}
		
		// The fade-out starts from AlphaHandler.objectAlpha, so it continues from the dino's
		// current alpha instead of jumping to 1.
		iTween.ValueTo(dino, iTween.Hash("from", dino.GetComponent<AlphaHandler>().objectAlpha, "to", 0,"delay", delayTime, "easetype", iTween.EaseType.linear, "time", 0.5f, "onupdate", "UpdateAlpha", "onupdatetarget", dino, "islocal", true));

		iTween.MoveTo(rock, iTween.Hash("x", -2800, "delay", delayTime,"time", 0.5f, "easetype", iTween.EaseType.easeInExpo, "islocal", true));
		
		delayTime += 0.3f;
		
		// The background leaves last, starting at 0.4 s and running 0.5 s, and its completion
		// calls ResetTransforms on this object.
		iTween.MoveTo(bg, iTween.Hash("y", -2500, "delay", delayTime, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo, "islocal", true, "oncomplete", "ResetTransforms", "oncompletetarget", gameObject));

	}
	
	void ResetTransforms()
	{
		Debug.Log("resettransforms");
		
		// Restores every recorded resting transform so that the next ShowTutorial's MoveFrom
		// tweens land in the right places, then deactivates the tutorial until
		// ShareHandler.ShowTutorial activates it again.
		bg.transform.localPosition = bgInit;
		rock.transform.localPosition = rockInit;
		dino.transform.localPosition = dinoInit;
		tutorialSnapshot.transform.localPosition = tutorialSnapshotInit;
		tutorialShareContainer.transform.localPosition = shareInit;
		tutorialConfirmContainer.transform.localPosition = confirmInit;
		
		for(int i = 0; i < 6; i++)
		{
			circles[i].transform.localScale = circleScales[i];
		}
		
		NGUITools.SetActive(gameObject, false);
	}


}
