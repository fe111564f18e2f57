/*
 * Opens the garage from the menu and checks car browsing, the buy, free-coin and video dialogs,
 * the parts and colour buttons, and what the garage saves for the game. OpenGarage starts at the
 * menu and waits out the loading scene. Tests that need an unlocked car or saved parts write those
 * prefs before calling it. Count and Paint look objects up by name and read back how many there
 * are and the colour of their material.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : HostTest {

	void OpenGarage() {
		Start();
		Run("click BtnGarage OnBtnGarage", "wait 2.1");
	}

	int Count(string name) {
		// Counts transforms with this exact name, to check that a part is not installed twice.
		return Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	}

	Color Paint(string name) {
		// Reads _Color from the object's material, so a part's paint can be compared with the
		// body's.
		return Find(name).GetComponent<Renderer>().material.GetColor("_Color");
	}

	[Fact]
	public void NextAndPrevWrapAroundAndALockedCarShowsItsPrice() {
		// Car 0 is selected at the start, so SelectLbl shows and there is no Select button.
		OpenGarage();
		Assert.NotNull(Find("SelectLbl"));
		Assert.Null(Find("BtnSelect"));
		// Prev from the first car wraps to Car_03. That car is locked, so it shows its price, Buy
		// and the lock, with no parts or colour panels.
		Run("click BtnPrev OnBtnPrev");
		Assert.NotNull(Find("Car_03"));
		Assert.Null(Find("Car_01"));
		Assert.Equal("price : 10000", Get<Text>("PriceLbl").text);
		Assert.NotNull(Find("BtnBuy"));
		Assert.NotNull(Find("LockIcon"));
		Assert.Null(Find("BtnSelect"));
		Assert.Null(Find("PartsPanel"));
		Assert.Null(Find("ColorPanel"));
		// Next from the last car wraps back to Car_01.
		Run("click BtnNext OnBtnNext");
		Assert.NotNull(Find("Car_01"));
		Assert.NotNull(Find("PartsPanel"));
	}

	[Fact]
	public void SelectStoresTheCarThatTheGameSpawns() {
		// Car 1 is unlocked before the garage opens so that Select is offered. The game then
		// spawns Car_02, the car at index 1.
		PlayerPrefs.SetInt(Constants.OPEN_CAR_PREF + "1", 1);
		OpenGarage();
		Run("click BtnNext OnBtnNext", "click BtnSelect OnBtnSelect");
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.SELECTED_CAR_PREF));
		Assert.NotNull(Find("SelectLbl"));
		Run("click BtnExit OnBtnExit", "click BtnPlay OnBtnPlay", "wait 2.1");
		Assert.NotNull(Find("Car_02(Clone)"));
	}

	[Fact]
	public void BuyingTakesThePriceAndUnlocksForGoodOnlyWithEnoughMoney() {
		OpenGarage();
		// Car 1 is locked and the player has no money yet, so Buy opens the no-money dialog.
		Run("click BtnNext OnBtnNext", "click BtnBuy OnBtnBuy");
		Assert.NotNull(Find("DialogNoMoney"));
		Assert.Null(Find("DialogBuying"));

		// With 6000 the buy dialog opens and nothing is taken until Yes. The purchase leaves 1000,
		// so the price is 5000, and the money text turns red.
		Get<PlayerMoney>("MAIN").AddMoney(6000, true);
		Run("click DialogNoMoney SetActive false", "click BtnBuy OnBtnBuy");
		Assert.NotNull(Find("DialogBuying"));
		Assert.Equal(6000, Get<PlayerMoney>("MAIN").GetMoney());
		Run("click BtnBuyYes PlayerBuyCar");
		Assert.Equal("1000", Get<Text>("MoneyTxt").text);
		Assert.Equal(Color.red, Get<Text>("MoneyTxt").color);
		Assert.NotNull(Find("BtnSelect"));

		// Reopening checks that the money and the unlock persist.
		OpenGarage();
		Assert.Equal("1000", Get<Text>("MoneyTxt").text);
		Run("click BtnNext OnBtnNext");
		Assert.NotNull(Find("BtnSelect"));
		Assert.Null(Find("LockIcon"));
	}

	[Fact]
	public void FreeCoinsAddAThousandInGreenAndTheVideoIsNotThere() {
		OpenGarage();
		// One free-coins reward adds 1000 and turns the text green. A second reward at 0.5 s still
		// shows green at 1.1 s and white at 1.6 s.
		Run("click BtnFreeCoins OnBtnFreeCoins", "click BtnReward FreeCoinsReward");
		Assert.Equal("1000", Get<Text>("MoneyTxt").text);
		Assert.Equal(Color.green, Get<Text>("MoneyTxt").color);
		Run("wait 0.5", "click BtnFreeCoins OnBtnFreeCoins", "click BtnReward FreeCoinsReward", "wait 0.6");
		Assert.Equal(Color.green, Get<Text>("MoneyTxt").color);
		Run("wait 0.5");
		Assert.Equal(Color.white, Get<Text>("MoneyTxt").color);
		// No rewarded video is available here, so the video button opens DialogNoVideo.
		Run("click BtnVideo OnBtnShowRewardedVideo");
		Assert.NotNull(Find("DialogNoVideo"));
	}

	[Fact]
	public void PartsAreAppliedAndTheOthersOfTheCategoryDeselected() {
		OpenGarage();
		// The first category has two part buttons under PartsPanel.
		Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.parent && t.parent.name == "PartsPanel"));
		// Part 1 of the first category replaces StockBumper with a SportBumper painted like the
		// body.
		Run("click BtnPart1 OnBtnPart 1");
		Assert.NotNull(Find("SportBumper(Clone)"));
		Assert.Null(Find("StockBumper"));
		Assert.Equal(Paint("Body"), Paint("SportBumper(Clone)"));
		// Choosing part 0 and then part 1 again leaves one SportBumper, and Chassis holds two
		// children, so parts do not stack.
		Run("click BtnPart0 OnBtnPart 0", "click BtnPart1 OnBtnPart 1");
		Assert.Equal(1, Count("SportBumper(Clone)"));
		Assert.Equal(1, Find("Chassis").transform.childCount - 1);

		// Category 5 holds wheels: part 1 gives four sport wheels and leaves no stock wheel.
		Run("click BtnCategory5 OnBtnCategory 5", "click BtnPart1 OnBtnPart 1");
		Assert.Equal(4, Count("SportWheel(Clone)"));
		Assert.Null(Find("StockWheel(Clone)"));

		// Category 3 swaps the window material, category 4 the headlight textures, and category 2
		// lowers the car to -0.15 and the wheel mounts to 0.4.
		Run("click BtnCategory3 OnBtnCategory 3", "click BtnPart1 OnBtnPart 1");
		Assert.Equal("DarkGlass", Get<Renderer>("Windows").sharedMaterial.name);
		Run("click BtnCategory4 OnBtnCategory 4", "click BtnPart1 OnBtnPart 1");
		Assert.Equal("Xenon", Get<Renderer>("HeadLights").material.mainTexture.name);
		Assert.Equal("XenonIllum", Get<Renderer>("HeadLights").material.GetTexture("_Illum").name);
		Run("click BtnCategory2 OnBtnCategory 2", "click BtnPart1 OnBtnPart 1");
		Assert.Equal(-0.15f, Find("Car_01").transform.localPosition.y, 3);
		Assert.Equal(0.4f, Find("WheelMount0").transform.localPosition.y, 3);
	}

	[Fact]
	public void ColourButtonsTakeThePaletteAndPaintTheCarAndItsParts() {
		OpenGarage();
		// Button 1 takes palette colour (0.1, 0.2, 0.8, 0.8), and there is no BtnColor4.
		Assert.Equal(new Color(0.1f, 0.2f, 0.8f, 0.8f), Get<Image>("BtnColor1").color);
		Assert.Null(Find("BtnColor4"));
		// Colour 2 paints both the body and an installed part.
		Run("click BtnPart1 OnBtnPart 1", "click BtnColor2 OnBtnColor 2");
		Assert.Equal(Assets.palette[2], Paint("Body"));
		Assert.Equal(Assets.palette[2], Paint("SportBumper(Clone)"));
	}

	[Fact]
	public void PartsAndColourAreSavedPerCarAndAppliedInTheGame() {
		// Car 1 is unlocked with parts "100000000" and colour 1, and car 0 starts with colour 0.
		PlayerPrefs.SetInt(Constants.OPEN_CAR_PREF + "1", 1);
		PlayerPrefs.SetString(Constants.INSTALLED_PARTS_PREF + "1", "100000000");
		PlayerPrefs.SetInt(Constants.CAR_COLOR_PREF + "0", 0);
		PlayerPrefs.SetInt(Constants.CAR_COLOR_PREF + "1", 1);
		OpenGarage();
		// After changing car 0's part and colour and browsing to car 1, RestoreColor shows car 1's
		// saved colour 1 and its saved bumper.
		Run("click BtnPart1 OnBtnPart 1", "click BtnColor2 OnBtnColor 2", "click BtnNext OnBtnNext");
		Get<TuningController>("Tuning").RestoreColor();
		Assert.Equal(Assets.palette[1], Paint("Body"));
		Assert.NotNull(Find("SportBumper(Clone)"));
		// The parts string has one digit per category. Here the first digit, 1, means part 1 of
		// the bumper category.
		Assert.Equal("100000000", PlayerPrefs.GetString(Constants.INSTALLED_PARTS_PREF + "0"));
		Assert.Equal(2, PlayerPrefs.GetInt(Constants.CAR_COLOR_PREF + "0"));
		// Colour 3 on car 1 is saved as well. Prev returns to car 0 with its bumper and colour 2.
		Run("click BtnColor3 OnBtnColor 3", "click BtnPrev OnBtnPrev");
		Assert.Equal(3, PlayerPrefs.GetInt(Constants.CAR_COLOR_PREF + "1"));
		Assert.NotNull(Find("SportBumper(Clone)"));
		Assert.Equal(Assets.palette[2], Paint("Body"));

		// Category 1 part 1 adds the spoiler. Escape leaves for the menu and saves "110000000" for
		// car 0, which the game then applies along with colour 2.
		Run("click BtnCategory1 OnBtnCategory 1", "click BtnPart1 OnBtnPart 1", "key Escape");
		Assert.Equal(Constants.MENU_SCENE, Application.loadedLevelName);
		Assert.Equal("110000000", PlayerPrefs.GetString(Constants.INSTALLED_PARTS_PREF + "0"));
		Run("click BtnPlay OnBtnPlay", "wait 2.1");
		Assert.NotNull(Find("SportBumper(Clone)"));
		Assert.NotNull(Find("Spoiler(Clone)"));
		Assert.Equal(Assets.palette[2], Paint("Body"));
	}

	[Fact]
	public void TheSavedDigitPicksThePartAndAnIndexOutOfRangeFallsBackToPartZero() {
		// A digit of 1 at index 1 picks the spoiler and leaves the bumper stock.
		PlayerPrefs.SetString(Constants.INSTALLED_PARTS_PREF + "0", "010000000");
		OpenGarage();
		Assert.NotNull(Find("Spoiler(Clone)"));
		Assert.Null(Find("SportBumper(Clone)"));
		// The bumper category has only two parts, so index 7 falls back to part 0, the
		// StockBumper.
		Get<TuningController>("Tuning").OnBtnPart(7);
		Assert.NotNull(Find("StockBumper"));
	}
}
