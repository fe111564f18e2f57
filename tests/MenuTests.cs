/*
 * Checks the menu buttons: Play and Garage through the loading scene, Rate, Try Our Games and
 * More, the exit dialog, the community links, level locks and the loading scene's wait for ads.
 * Links and quitting are checked through the printed output, because OpenURL and Quit only print.
 * The market and bundle id are set on Host before Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest {

	[Fact]
	public void PlayOpensTheGameThroughTheLoadingScene() {
		Start();
		// Play stores the game scene under SCENE_TO_LOAD_PREF and opens the loading scene. That
		// scene is still showing at 1.9 s and has handed over by 2.1 s.
		Run("click BtnPlay OnBtnPlay");
		Assert.Equal(Constants.LOAD_SCENE, Application.loadedLevelName);
		Assert.Equal(Constants.GAME_SCENE, PlayerPrefs.GetString(Constants.SCENE_TO_LOAD_PREF));
		Run("wait 1.9");
		Assert.Equal(Constants.LOAD_SCENE, Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal(Constants.GAME_SCENE, Application.loadedLevelName);
	}

	[Fact]
	public void GarageOpensThroughTheLoadingScene() {
		Start();
		Run("click BtnGarage OnBtnGarage", "wait 2.1");
		Assert.Equal(Constants.GARAGE_SCENE, Application.loadedLevelName);
	}

	[Fact]
	public void RateOpensTheStoreWithTheBundleIdOrLogsThatThereIsNone() {
		// With a bundle id the store link is printed; with an empty one only a log line appears.
		// Across both starts, exactly one URL is opened.
		Host.bundleIdentifier = "com.example.city";
		Start();
		Run("click BtnRate OnBtnRate");
		Assert.True(Printed("Open URL: https://play.google.com/store/apps/details?id=com.example.city"));
		Host.bundleIdentifier = "";
		Start();
		Run("click BtnRate OnBtnRate");
		Assert.True(Printed("Log: Google Play Game Link not defined"));
		Assert.Single(output.FindAll(line => line.StartsWith("Open URL")));
	}

	[Fact]
	public void TryOurGamesShowsOnlyOnGooglePlayAndMoreGamesGoesToTheAds() {
		// The button exists on Google Play, and after Start with the Amazon market it is absent.
		Start();
		Assert.NotNull(Find("BtnTryOurGames"));
		Run("click BtnMore OnBtnMore");
		Assert.True(Printed("Log: Ads: more games"));
		Host.market = Market.Amazon;
		Start();
		Assert.Null(Find("BtnTryOurGames"));
	}

	[Fact]
	public void EscapeOrExitOpensTheConfirmDialogAndYesQuits() {
		Start();
		Run("key Escape");
		Assert.NotNull(Find("ExitDlg"));
		Run("click ExitDlg SetActive false");
		Assert.Null(Find("ExitDlg"));
		// Exit opens the dialog without quitting. Yes makes Host.Run return false and prints
		// Application.Quit.
		Run("click BtnExit OnBtnExit");
		Assert.False(Engine.quit);
		Assert.False(Host.Run("click BtnYes OnBtnExitYes"));
		Assert.True(Printed("Application.Quit"));
	}

	[Fact]
	public void JoinButtonsOpenTheCommunityPages() {
		Start();
		Run("click BtnJoin OnBtnJoin", "click BtnJoin2 OnBtnJoin2");
		Assert.True(Printed("Open URL: " + Constants.VK_LINK));
		Assert.True(Printed("Open URL: " + Constants.FB_LINK));
	}

	[Fact]
	public void ALockedLevelShowsItsLockAndCannotBeClickedUntilItsKeyIsOne() {
		// A value other than 1 keeps level 2 locked: the lock shows, the button is not
		// interactable, and the refused click leaves the menu where it is. With a value of 1 the
		// level opens the game.
		PlayerPrefs.SetInt("Mission1Complete", 2);
		Start();
		Assert.NotNull(Find("Lock"));
		Assert.False(Get<Button>("Level2").interactable);
		Run("click Level2 OnBtnLevel");
		Assert.True(Printed("Refused: Level2 is not interactable"));
		Assert.Equal(Constants.MENU_SCENE, Application.loadedLevelName);

		PlayerPrefs.SetInt("Mission1Complete", 1);
		Start();
		Assert.Null(Find("Lock"));
		Run("click Level2 OnBtnLevel", "wait 2.1");
		Assert.Equal(Constants.GAME_SCENE, Application.loadedLevelName);
	}

	[Fact]
	public void LoadingWaitsForAdsUntilReleasedOrUntilThirtySeconds() {
		Start();
		// WaitAds true holds the loading scene past its usual 2 s, and releasing it loads the
		// garage at once.
		Run("click BtnGarage OnBtnGarage", "click LevelLoader WaitAds true", "wait 10");
		Assert.Equal(Constants.LOAD_SCENE, Application.loadedLevelName);
		Run("click LevelLoader WaitAds false");
		Assert.Equal(Constants.GARAGE_SCENE, Application.loadedLevelName);

		Start();
		// Without a release the wait gives up after about 30 s: still loading at 29.5 s, done by
		// 30.1 s.
		Run("click BtnGarage OnBtnGarage", "click LevelLoader WaitAds true", "wait 29.5");
		Assert.Equal(Constants.LOAD_SCENE, Application.loadedLevelName);
		Run("wait 0.6");
		Assert.Equal(Constants.GARAGE_SCENE, Application.loadedLevelName);
	}
}
