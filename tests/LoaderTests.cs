using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LoaderTests : SceneTest
{
	/// <summary>
	/// The loader checks the site's version, UpdateScenePositions the tour's. Both end by loading the
	/// placements, the loader through the live scene's manager.
	/// </summary>
	void CheckVersion(string site)
	{
		if(site == "site")
		{
			StartLoaderAndAnswerOk();
		}
		else
		{
			new GameObject("Tour").AddComponent<UpdateScenePositions>();
		}
		Assert.True(FrameLoop.RunUntil(() => Printed.Contains("File "), 5));
	}
	
	void StartLoaderAndAnswerOk()
	{
		Scenes.LoaderScene();
		FrameLoop.Step(Frame);
		EtceteraAndroidManager.alertButtonClicked("OK");
	}
	
	[Fact]
	public void OkChecksTheVersionUnderTheProgressDialogThenLoadsTheLiveScene()
	{
		Serve(new Dictionary<string, string> { { "/markers/site/checkpos.php", "1" } });
		Scenes.LoaderScene();
		FrameLoop.Step(Frame);
		Assert.Contains("can only be found on the Isle of Wight [OK]", Printed);
		
		EtceteraAndroidManager.alertButtonClicked("OK");
		Assert.Contains("progress dialog: Loading please wait...", Printed);
		Assert.Null(Application.loadedLevelName);
		
		Assert.True(FrameLoop.RunUntil(() => Application.loadedLevelName == "DinosFinal", 5));
		Assert.Contains("/markers/site/checkpos.php", requested);
		Assert.NotNull(GameObject.Find("PositionManager").GetComponent<PositionManagerLive>());
	}
	
	/// <summary>
	/// Stored 0 means none was stored, served null that the check fails.
	/// </summary>
	[Theory]
	[InlineData("site", 0, "1", false, 1)]
	[InlineData("site", 0, "0", false, 0)]
	[InlineData("site", 0, "3", true, 3)]
	[InlineData("site", 2, "2", false, 2)]
	[InlineData("site", 2, "0", false, 2)]
	[InlineData("site", 2, "3", true, 3)]
	[InlineData("site", 2, null, false, 2)]
	[InlineData("tour", 0, "1", false, 1)]
	[InlineData("tour", 0, "0", false, 0)]
	[InlineData("tour", 0, "3", true, 3)]
	[InlineData("tour", 2, "2", false, 2)]
	[InlineData("tour", 2, "0", false, 2)]
	[InlineData("tour", 2, "3", true, 3)]
	[InlineData("tour", 2, null, false, 2)]
	public void ANewerVersionDownloadsThePlacementsAndIsStored(string site, float stored, string served, bool downloads, float kept)
	{
		if(stored > 0)
		{
			PlayerPrefs.SetFloat("positionversion", stored);
		}
		Dictionary<string, string> files = new Dictionary<string, string> { { "/markers/" + site + "/scenejson.txt", Placements } };
		if(served != null)
		{
			files["/markers/" + site + "/checkpos.php"] = served;
		}
		Serve(files);
		CheckVersion(site);
		Assert.Equal(site == "site", Application.loadedLevelName == "DinosFinal");
		Assert.Equal(downloads, File.Exists(Path.Combine(data, "scenejson.txt")));
		Assert.Equal(downloads, Printed.Contains("File exists in"));
		Assert.Equal(kept, PlayerPrefs.GetFloat("positionversion"));
		Assert.Equal(kept > 0, PlayerPrefs.HasKey("positionversion"));
	}
	
	[Theory]
	[InlineData("site", 0)]
	[InlineData("site", 2)]
	[InlineData("tour", 0)]
	[InlineData("tour", 2)]
	public void AFailedDownloadKeepsTheStoredVersion(string site, float stored)
	{
		if(stored > 0)
		{
			PlayerPrefs.SetFloat("positionversion", stored);
		}
		Serve(new Dictionary<string, string> { { "/markers/" + site + "/checkpos.php", "3" } });
		CheckVersion(site);
		Assert.Contains("/markers/" + site + "/scenejson.txt", requested);
		Assert.Equal(stored, PlayerPrefs.GetFloat("positionversion"));
		Assert.Equal(stored > 0, PlayerPrefs.HasKey("positionversion"));
	}
	
	[Fact]
	public void AStalledCheckStillLoadsTheLiveSceneAfterTwentySeconds()
	{
		Hang();
		StartLoaderAndAnswerOk();
		FrameLoop.Step(19.9f);
		Assert.Null(Application.loadedLevelName);
		FrameLoop.Step(0.2f);
		Assert.Equal("DinosFinal", Application.loadedLevelName);
	}
}
