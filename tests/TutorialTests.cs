/*
 * Opens the tutorial in the constructor, so every test starts at the moment ShowTutorial runs and
 * follows its animation with Run. Hides counts the printed hide lines, and AssertAtRest lists the
 * positions, scales and alpha the tutorial returns to.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial of "DinosFinal", opened by ShareHandler's button.
/// </summary>
public class TutorialTests : SceneTest
{
	Tutorial tutorial;
	
	public TutorialTests()
	{
		// The tutorial is taken from the scene before ShowTutorial starts it.
		tutorial = Live().tutorial;
		Scenes.live.share.ShowTutorial();
	}
	
	void AssertAtRest()
	{
		Assert.False(tutorial.gameObject.active);
		Assert.Equal(new Vector3(0, 0, 0), tutorial.bg.transform.localPosition);
		Assert.Equal(new Vector3(0, 0, 0), tutorial.rock.transform.localPosition);
		Assert.Equal(new Vector3(320, 320, 0), tutorial.dino.transform.localPosition);
		Assert.Equal(new Vector3(0, -250, 0), tutorial.tutorialSnapshot.transform.localPosition);
		Assert.Equal(new Vector3(0, -300, 0), tutorial.tutorialConfirmContainer.transform.localPosition);
		Assert.Equal(new Vector3(0, -200, 0), tutorial.tutorialShareContainer.transform.localPosition);
		Assert.All(tutorial.circles, circle => Assert.Equal(new Vector3(1, 1, 1), circle.transform.localScale));
		Assert.Equal(0f, tutorial.dino.GetComponent<UISprite>().alpha);
	}
	
	int Hides()
	{
		// Only lines that are exactly HIDE count, gathered since the test began.
		return Printed.Split('\n').Count(line => line == "HIDE");
	}
	
	[Fact]
	public void ShowTutorialPlaysOutThenHidesItselfAndResets()
	{
		// Right after showing, the background starts 2500 up and the rock 2800 left, both reaching
		// 0 within 5.1 seconds.
		Assert.Equal(2500, tutorial.bg.transform.localPosition.y);
		Assert.Equal(-2800, tutorial.rock.transform.localPosition.x);
		Run(5.1f);
		Assert.Equal(0, tutorial.bg.transform.localPosition.y);
		Assert.Equal(0, tutorial.rock.transform.localPosition.x, 3);
		Assert.Equal(1f, tutorial.dino.GetComponent<AlphaHandler>().objectAlpha);
		Assert.Equal(1f, tutorial.dino.GetComponent<UISprite>().alpha);
		Assert.True(tutorial.gameObject.active);
		
		// By 18.1 seconds in all, the tutorial has hidden itself once and reset.
		Run(13);
		Assert.Equal(1, Hides());
		AssertAtRest();
	}
	
	[Fact]
	public void ShowingAgainMidwayThenHidingEarlyPutsEverythingBackOnce()
	{
		Run(0.5f);
		Scenes.live.share.ShowTutorial();
		Run(1);
		tutorial.HideTutorial();
		Run(1.5f);
		AssertAtRest();
		// Neither show's own timed hide adds a second HIDE after the early one.
		Run(17);
		Assert.Equal(1, Hides());
	}
}
