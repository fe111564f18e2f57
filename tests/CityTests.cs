/*
 * Drives the city scene through host command lines and checks the car spawn, the control layouts,
 * pause, the mission points and their panel, timed and untimed missions, rewards, skipping, the
 * action buttons and the steering wheel. Most tests get the game controller from OpenCity, which
 * starts at the menu, presses Play, waits out the loading scene and picks the first control
 * layout. Objects are then read back by name through Find and Get. Prefs written before OpenCity
 * reach the scene because they go into the test's own prefs file, so each test starts with no
 * saved values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CityTests : HostTest {

	/// <summary>
	/// The MAIN object's GameController2 from the latest OpenCity call; a second call replaces it,
	/// as the one-time mission test does to check a fresh start.
	/// </summary>
	GameController2 game;


	/// <summary>
	/// Reaches the mission object a point refers to, so a test can change its definition, for
	/// example giving mission 1 a timeToWin of 5. Find returns null for a point that is not in the
	/// scene, so this throws for a hidden point.
	/// </summary>
	MissionDefinition Definition(int num) {
		return Get<MissionPoint>("MissionPoint" + num).mission.GetComponent<MissionDefinition>();
	}

	/// <summary>
	/// The tests expect 9 points in free ride with nothing completed, 0 while a mission runs, and 8
	/// once mission 1 is completed.
	/// </summary>
	int ActiveMissionPoints() {
		return Object.FindObjectsOfType<MissionPoint>().Length;
	}

	[Fact]
	public void TheSelectedCarStartsAtTheStartPointAndMissionPointsTakeDistinctPlaces() {
		// With mission 1 stored as completed, its point is absent, and each of points 2 to 9 must
		// stand on one of the MissionPlaces children.
		PlayerPrefs.SetInt("Mission1Complete", 1);
		game = OpenCity();
		Assert.Equal(Find("StartPoint").transform.position, Find("Car_01(Clone)").transform.position);
		Assert.Equal(Gamestate.FreeRide, game.gamestate);
		Assert.Null(Find("MissionPoint1"));
		// Skip(1) drops the MissionPlaces transform itself, which GetComponentsInChildren returns
		// together with its children.
		Vector3[] places = Find("MissionPlaces").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position).ToArray();
		// Range(2, 8) yields 2 through 9. A Distinct count of 8 then means no two points share a
		// place.
		Vector3[] points = Enumerable.Range(2, 8).Select(i => Find("MissionPoint" + i).transform.position).ToArray();
		Assert.All(points, p => Assert.Contains(p, places));
		Assert.Equal(8, points.Distinct().Count());
	}

	[Fact]
	public void ControlTypeShowsItsLayoutAndMinusOneShowsTheChoiceAgain() {
		// Start opens only the menu, so the control choice is made here by hand rather than
		// through OpenCity.
		Start();
		Run("click BtnPlay OnBtnPlay", "wait 2.1");
		for(int i = 0; i < 3; i++) {
			// Button i shows layout ControlGUI(i+1) and hides SelectControl; passing -1 brings the
			// choice back so the next pass can try another layout.
			Run("click BtnControl" + i + " SetControlType " + i);
			Assert.NotNull(Find("ControlGUI" + (i + 1)));
			Assert.Null(Find("SelectControl"));
			Run("click BtnControls SetControlType -1");
			Assert.NotNull(Find("SelectControl"));
		}
	}

	[Fact]
	public void PauseFreezesTheGameOffersSkipOnlyInAMissionAndIsIgnoredOnTheMissionPanel() {
		game = OpenCity();
		// In free ride, Escape opens pause without a skip button, hides the control layout and
		// stops both time and audio.
		Run("key Escape");
		Assert.NotNull(Find("PauseGui"));
		Assert.Null(Find("BtnSkipMission"));
		Assert.Null(Find("ControlGUI1"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Run("click BtnContinue OnBtnContinue");
		Assert.Null(Find("PauseGui"));
		Assert.Equal(1, Time.timeScale);

		// Escape is ignored while the mission panel is up. The pause button after applying the
		// mission does pause, and then skip is offered.
		Run("enter MissionPoint2", "key Escape");
		Assert.Null(Find("PauseGui"));
		Run("click BtnApply OnBtnApplyMissionGui", "click BtnPause SetPause");
		Assert.NotNull(Find("BtnSkipMission"));
		// Restart goes through the loading scene and sets the time scale back to 1.
		Run("click BtnRestart OnBtnRestart");
		Assert.Equal(Constants.LOAD_SCENE, Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		// After the reload the layout must be chosen again before Escape pauses; Menu then leaves
		// for the menu scene.
		Run("wait 2.1", "click BtnControl0 SetControlType 0", "key Escape", "click BtnMenu OnBtnMenu");
		Assert.Equal(Constants.MENU_SCENE, Application.loadedLevelName);
	}

	[Fact]
	public void AMissionPointStopsTheCarAndShowsItsPanelUntilQuit() {
		game = OpenCity();
		// At 1.3 s after entering point 4, its marker renderer and first child are off, the panel
		// shows mission 4's picture, brief and 800 reward, and the car is held kinematic.
		Run("enter MissionPoint4", "wait 1.3");
		Assert.False(Get<MeshRenderer>("MissionPoint4").enabled);
		Assert.False(Find("MissionPoint4").transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("Mission4Picture", Get<Image>("MissionPicture").sprite.name);
		Assert.Equal(Definition(4).brief, Get<Text>("MissionBrief").text);
		Assert.Equal("800", Get<Text>("MissionMoney").text);
		Assert.True(game.curCar.GetComponent<Rigidbody>().isKinematic);
		// Quit closes the panel and frees the car. The marker comes back only when the car leaves
		// the trigger.
		Run("click BtnQuit OnBtnQuitMissionGui");
		Assert.Null(Find("MissionGui"));
		Assert.False(game.curCar.GetComponent<Rigidbody>().isKinematic);
		Run("leave MissionPoint4");
		Assert.True(Get<MeshRenderer>("MissionPoint4").enabled);

		// The panel is quit after only 0.3 s, and the car must still be free 2 s later.
		Run("enter MissionPoint2", "wait 0.3", "click BtnQuit OnBtnQuitMissionGui", "wait 2");
		Assert.False(game.curCar.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void ATimedMissionCountsDownThenRunsItsTimerUntilFailed() {
		game = OpenCity();
		// A timeToWin of 5 makes mission 1 timed. Applying it starts the mission, removes every
		// mission point and blocks ads.
		Definition(1).timeToWin = 5;
		Run("enter MissionPoint1", "click BtnApply OnBtnApplyMissionGui");
		Assert.Equal(Gamestate.Mission, game.gamestate);
		Assert.Equal(0, ActiveMissionPoints());
		Assert.False(game.CanShowAds());
		// Countdown by elapsed time: 3 at 0.5 s, 2 at 1.5 s, blank by 3.5 s with the timer at 5.
		// Five more seconds with no checkpoint fail the mission, clear the timer and bring all 9
		// points back.
		Run("wait 0.5");
		Assert.Equal("3", Get<Text>("Countdown").text);
		Run("wait 1");
		Assert.Equal("2", Get<Text>("Countdown").text);
		Run("wait 2");
		Assert.Equal("", Get<Text>("Countdown").text);
		Assert.Equal("5", Get<Text>("Timer").text);
		Run("wait 5");
		Assert.Equal("Mission  Failed", Get<Text>("Message").text);
		Assert.Equal(Gamestate.FreeRide, game.gamestate);
		Assert.Equal("", Get<Text>("Timer").text);
		Assert.Equal(9, ActiveMissionPoints());
	}

	[Fact]
	public void AnUntimedMissionHasNoCountdownAndAllowsAds() {
		game = OpenCity();
		// Ads are allowed both before and during an untimed mission, whose countdown stays empty
		// while the timer component is off.
		Assert.True(game.CanShowAds());
		Run("enter MissionPoint2", "click BtnApply OnBtnApplyMissionGui", "wait 2");
		Assert.True(game.CanShowAds());
		Assert.Equal("", Get<Text>("Countdown").text);
		Assert.False(game.timer.enabled);
	}

	[Fact]
	public void CompletingAOneTimeMissionPaysKeepsItsMarkerHiddenAndAsksForAnAd() {
		game = OpenCity();
		// The 3.5 s covers the countdown. The loop then enters the current checkpoint until the
		// mission ends, and the bound of 12 stops it if the route never ends.
		Run("enter MissionPoint1", "click BtnApply OnBtnApplyMissionGui", "wait 3.5");
		for(int i = 0; i < 12 && game.gamestate == Gamestate.Mission; i++) {
			Run("enter Checkpoint(Clone)");
		}
		Assert.Equal("Completed", Get<Text>("Message").text);
		Assert.Equal("+500", Get<Text>("Reward").text);
		Assert.Equal(500, game.money.GetMoney());
		Assert.Equal(1, PlayerPrefs.GetInt("Mission1Complete"));
		// The log line is the only sign of the ad request at mission end.
		Assert.True(Printed("Log: Ads: no ad shown at MissionEnd"));
		// After 3.1 s the reward text is gone and point 1 stays hidden, which leaves 8 points.
		Run("wait 3.1");
		Assert.Null(Find("Reward"));
		Assert.Equal(8, ActiveMissionPoints());
		Assert.Null(Find("MissionPoint1"));

		// Reopening the city checks that the completed flag and the 500 money carry over to a new
		// start.
		game = OpenCity();
		Assert.Null(Find("MissionPoint1"));
		Assert.Equal(500, game.money.GetMoney());
	}

	[Fact]
	public void SkipEndsTheMissionThroughItsDoFinish() {
		game = OpenCity();
		// Mission 9 is skipped from the pause menu. After a 0.1 s wait, free ride is back at
		// normal time with no stop point or navigator, and all 9 points are active.
		Run("enter MissionPoint9", "click BtnApply OnBtnApplyMissionGui", "key Escape", "click BtnSkipMission OnBtnSkipMission", "wait 0.1");
		Assert.Equal("Mission  Skipped", Get<Text>("Message").text);
		Assert.Equal(Gamestate.FreeRide, game.gamestate);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("StopPoint(Clone)"));
		Assert.Null(Find("Navigator"));
		Assert.Equal(9, ActiveMissionPoints());
	}

	[Fact]
	public void ActionRepairsHornSirenaCameraAndRewindDriveTheCar() {
		game = OpenCity();
		// Moves one body vertex away so the repair done by Action can be seen putting it back at
		// Vector3.up; the Action button is gone after use.
		Mesh body = Find("Body").GetComponent<MeshFilter>().mesh;
		body.vertices[1] = new Vector3(0, 0.2f, 0);
		Get<GuiController2>("MAIN").actionBtn.gameObject.SetActive(true);
		Run("click BtnAction OnBtnAction");
		Assert.Equal(Vector3.up, Find("Body").GetComponent<MeshFilter>().mesh.vertices[1]);
		Assert.Null(Find("BtnAction"));

		Get<GuiController2>("MAIN").hornBtn.SetActive(true);
		Get<GuiController2>("MAIN").sirenaBtn.SetActive(true);
		// Without the police part the horn prints Horn. With the part active the horn prints
		// PoliceHorn, and the siren starts.
		Run("click BtnHorn OnBtnHorn");
		Assert.Equal("Sound: Horn", output.Last());
		game.curCar.GetComponent<CarStuffs>().police.SetActive(true);
		Run("click BtnHorn OnBtnHorn", "click BtnSirena OnBtnSirena", "wait 0.1");
		Assert.True(Printed("Sound: PoliceHorn"));
		Assert.True(Printed("Sound: Sirena"));
		// The lights alternate: RedLight at 0.1 s, BlueLight instead at 0.4 s. A second siren
		// click stops the sound and removes the light.
		Assert.NotNull(Find("RedLight"));
		Run("wait 0.3");
		Assert.Null(Find("RedLight"));
		Assert.NotNull(Find("BlueLight"));
		Run("click BtnSirena OnBtnSirena");
		Assert.False(game.curCar.GetComponent<CarStuffs>().police.GetComponent<Blinker>().sirenaSound.isPlaying);
		Assert.Null(Find("BlueLight"));

		Run("click BtnCamera ChangeCamera");
		Assert.Equal(new Vector3(0, 1.2f, 0.5f), Get<CarCamera>("Camera").offset);

		game.curCar.transform.rotation = Quaternion.Euler(20, 90, 10);
		// Two quick rewinds both put the car at (1,1,1) and keep only the 90 degree yaw. A rewind
		// after one more second puts it at (2,2,2) instead.
		Run("click BtnRewind ResetCar", "click BtnRewind ResetCar");
		Assert.Equal(Vector3.one, game.curCar.transform.position);
		Assert.Equal(new Vector3(0, 90, 0), game.curCar.transform.eulerAngles);
		Run("wait 1", "click BtnRewind ResetCar");
		Assert.Equal(new Vector3(2, 2, 2), game.curCar.transform.position);
	}

	[Fact]
	public void TheSteeringWheelTurnsByDragAndComesBackWhenReleased() {
		game = OpenCity();
		// Dragging from (150,250) to (250,150) turns the wheel to 90 degrees with an input of
		// 0.45, as shown in DebugInfo. One second after release, both values are back at 0.
		Run("touch 150 250", "touch 250 150");
		Assert.Equal("Input value: 0.45 Angle value: 90 Pressed: True", Get<Text>("DebugInfo").text);
		Run("release", "wait 1");
		Assert.Equal("Input value: 0 Angle value: 0 Pressed: False", Get<Text>("DebugInfo").text);
	}
}
