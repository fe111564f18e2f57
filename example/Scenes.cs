/*
 * Builds the object trees of the four scenes (menu, loading, garage and game) with the field
 * values a designer would set in the inspector. Host registers each builder and clears its button
 * wiring before every load, so each Btn call here wires a button only for the scene being built.
 * Most buttons are wired to the MAIN object, so Host's click command sends the named method there;
 * WireClose additionally turns a dialog or layout off after the call. Game also lays out the city:
 * nine inactive missions, their point containers and zones, twelve mission places and one mission
 * point per mission.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The four scenes, built as a Unity scene file would hold them: the objects with the fields a designer sets,
/// and each button wired to the object whose method its OnClick calls.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Same helper as Assets.Make, so objects here follow the same rules for local position and
	/// active state.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true) {
		return Assets.Make(name, parent, x, y, z, active);
	}

	static Text Label(string name, Transform parent, string text = "", bool active = true) {
		Text label = Make(name, parent, 0, 0, 0, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(string name, Transform parent, bool active = true) {
		Image image = Make(name, parent, 0, 0, 0, active).AddComponent<Image>();
		// Each picture gets a sprite named after its object, which Host's show command prints.
		image.sprite = Assets.Sprite(name);
		return image;
	}

	/// <summary>A button whose OnClick calls a method of target (of the button itself when target is null).</summary>
	static GameObject Btn(string name, Transform parent, GameObject target, bool active = true) {
		GameObject go = Picture(name, parent, active).gameObject;
		go.AddComponent<Button>();
		// A null target leaves the button unwired, and Host's click then sends the method to the
		// button object itself, as the level buttons need.
		if(target) {
			Host.Wire(go, target);
		}
		return go;
	}

	static GameObject MainObject() {
		GameObject main = Make("MAIN");
		// Each scene that has a MAIN object puts its controllers on it, and the wired buttons
		// target it.
		main.tag = Constants.MAIN_TAG;
		return main;
	}

	public static void Menu() {
		GameObject main = MainObject();
		MainMenuController menu = main.AddComponent<MainMenuController>();
		menu.bundleIdentifier = Host.bundleIdentifier;
		Transform canvas = Make("Canvas").transform;
		// All seven buttons send their methods to the MainMenuController on MAIN.
		foreach(string name in new[] { "BtnPlay", "BtnGarage", "BtnRate", "BtnMore", "BtnExit", "BtnJoin", "BtnJoin2" }) {
			Btn(name, canvas, main);
		}
		menu.tryOurGamesBtn = Btn("BtnTryOurGames", canvas, main);
		// The exit dialog starts inactive; Host refuses clicks on objects that are not active, so
		// BtnYes can only be clicked once something turns it on.
		menu.exitDlg = Make("ExitDlg", canvas, 0, 0, 0, false);
		Label("ExitText", menu.exitDlg.transform, "Exit the game?");
		Btn("BtnYes", menu.exitDlg.transform, main);
		Transform levels = Make("Levels", canvas).transform;
		// Level1 is unlocked with an empty opening level name, and Level2 starts locked with
		// Mission1 as its opening level name.
		Level(levels, "Level1", Constants.GAME_SCENE, false, "");
		Level(levels, "Level2", Constants.GAME_SCENE, true, "Mission1");
		Image logo = Picture("Logo", canvas);
		logo.gameObject.AddComponent<MenuAnimator>().img = logo;
		Make("AdsManager").AddComponent<AdsManager>().market = Host.market;
	}

	static void Level(Transform parent, string name, string levelName, bool locked, string openingLevelName) {
		// Built with no target, so clicks on a level button reach the Level component added to the
		// button itself.
		GameObject go = Btn(name, parent, null);
		Level level = go.AddComponent<Level>();
		level.levelName = levelName;
		level.isLocked = locked;
		level.openingLevelName = openingLevelName;
		Picture("Lock", go.transform);
	}

	public static void Loading() {
		LevelLoader loader = Make("LevelLoader").AddComponent<LevelLoader>();
		// The loading scene reads the level to load from the prefs and waits 2 seconds.
		loader.readLevelFromPrefs = true;
		loader.delay = 2;
		Label("LoadingText", Make("Canvas").transform, "Loading...");
	}

	public static void Garage() {
		GameObject main = MainObject();
		GarageController garage = main.AddComponent<GarageController>();
		GarageGUIController gui = main.AddComponent<GarageGUIController>();
		main.AddComponent<PlayerMoney>();
		Transform canvas = Make("Canvas").transform;

		GameObject tuningGO = Make("Tuning");
		TuningController tuning = tuningGO.AddComponent<TuningController>();
		tuning.isGarage = true;
		tuning.categoriesPanel = Make("CategoriesPanel", canvas).transform;
		// Six category buttons, one for each tuning category index 0 to 5 that Assets.Car builds.
		for(int i = 0; i < 6; i++) {
			Btn("BtnCategory" + i, tuning.categoriesPanel, tuningGO);
		}
		tuning.partsPanel = Make("PartsPanel", canvas).transform;
		for(int i = 0; i < 4; i++) {
			Btn("BtnPart" + i, tuning.partsPanel, tuningGO);
		}
		tuning.colorPanel = Make("ColorPanel", canvas).transform;
		// The same six colour buttons go to every garage car's ColorSetting, since all the cars
		// are built from this one array.
		var colorBtns = new Transform[6];
		for(int i = 0; i < colorBtns.Length; i++) {
			colorBtns[i] = Btn("BtnColor" + i, tuning.colorPanel, tuningGO).transform;
		}

		for(int i = 0; i < Constants.carName.Length; i++) {
			// Garage cars are built with isGarage true, so every car after the first starts locked
			// at its price.
			garage.carList.Add(Assets.Car(i, true, colorBtns));
		}

		foreach(string name in new[] { "BtnNext", "BtnPrev", "BtnExit", "BtnFreeCoins" }) {
			Btn(name, canvas, main);
		}
		gui.selectBtn = Btn("BtnSelect", canvas, main);
		gui.selectLbl = Label("SelectLbl", canvas, "Selected").gameObject;
		gui.priceLbl = Label("PriceLbl", canvas).gameObject;
		gui.buyBtn = Btn("BtnBuy", canvas, main);
		gui.lockIcon = Picture("LockIcon", canvas).gameObject;
		gui.moneyTxt = Label("MoneyTxt", canvas);
		gui.dialogBuying = Make("DialogBuying", canvas, 0, 0, 0, false);
		Label("BuyingText", gui.dialogBuying.transform, "Buy this car?");
		// After BtnBuyYes sends its method to MAIN, Host turns the buying dialog off.
		Host.WireClose(Btn("BtnBuyYes", gui.dialogBuying.transform, main), gui.dialogBuying);
		gui.dialogNoMoney = Make("DialogNoMoney", canvas, 0, 0, 0, false);
		Label("NoMoneyText", gui.dialogNoMoney.transform, "Not enough money");
		gui.dialogNoVideo = Make("DialogNoVideo", canvas, 0, 0, 0, false);
		Label("NoVideoText", gui.dialogNoVideo.transform, "No video available");
		gui.dialogFreeCoins = Make("DialogFreeCoins", canvas, 0, 0, 0, false);
		Btn("BtnReward", gui.dialogFreeCoins.transform, main);
		Btn("BtnVideo", gui.dialogFreeCoins.transform, main);
	}

	public static void Game() {
		GameObject main = MainObject();
		GameController2 game = main.AddComponent<GameController2>();
		GuiController2 gui = main.AddComponent<GuiController2>();
		main.AddComponent<TuningController>();
		game.money = main.AddComponent<PlayerMoney>();
		CameraSwitch cameraSwitch = main.AddComponent<CameraSwitch>();
		// Three camera offsets for the CameraSwitch: behind and above, near the seat, and high
		// overhead.
		cameraSwitch.views = new[] { new Vector3(0, 3, -6), new Vector3(0, 1.2f, 0.5f), new Vector3(0, 12, -2) };

		game.startPoint = Make("StartPoint", null, 0, 0, 0).transform;
		game.cam = Make("Camera");
		cameraSwitch.carCamera = game.cam.AddComponent<CarCamera>();
		game.navigator = Make("Navigator", game.cam.transform, 0, 3, 0);
		game.navigator.AddComponent<Navigator>();
		// The service door stands at (300, 0, 300), close to the shared car service point built at
		// (300, 0, 290).
		game.serviceDoor = Make("ServiceDoor", null, 300, 0, 300).AddComponent<ServiceDoor>();
		game.serviceDoor.closedDoor = Make("ClosedDoor", game.serviceDoor.transform, 0, 0, 0, false);

		Transform canvas = Make("Canvas").transform;
		gui.message = Label("Message", canvas);
		game.countdown = Label("Countdown", canvas).gameObject.AddComponent<Countdown>();
		game.timer = Label("Timer", canvas).gameObject.AddComponent<Timer>();
		game.reward = Label("Reward", canvas).gameObject.AddComponent<Reward>();
		gui.actionBtn = Btn("BtnAction", canvas, main).GetComponent<Button>();
		Btn("BtnPause", canvas, main);
		gui.hornBtn = Btn("BtnHorn", canvas, main);
		gui.sirenaBtn = Btn("BtnSirena", canvas, main);
		gui.fade = Picture("Fade", canvas).gameObject;
		gui.fade.AddComponent<ScreenFade>();

		gui.pauseGui = Make("PauseGui", canvas);
		foreach(string name in new[] { "BtnContinue", "BtnRestart", "BtnMenu" }) {
			Btn(name, gui.pauseGui.transform, main);
		}
		gui.btnSkipMission = Btn("BtnSkipMission", gui.pauseGui.transform, main);

		gui.missionGui = Make("MissionGui", canvas);
		gui.missionPicture = Picture("MissionPicture", gui.missionGui.transform);
		gui.missionBrief = Label("MissionBrief", gui.missionGui.transform);
		gui.missionMoney = Label("MissionMoney", gui.missionGui.transform);
		Btn("BtnApply", gui.missionGui.transform, main);
		Btn("BtnQuit", gui.missionGui.transform, main);

		gui.selectControl = Make("SelectControl", canvas);
		for(int i = 0; i < 3; i++) {
			Btn("BtnControl" + i, gui.selectControl.transform, main);
		}
		// The three control layouts start inactive; Host's enter and leave commands are refused
		// until one of them is active, and each layout's BtnControls turns its own layout off
		// after its call.
		GameObject[] layouts = new GameObject[3];
		for(int i = 0; i < 3; i++) {
			layouts[i] = Make("ControlGUI" + (i + 1), canvas, 0, 0, 0, false);
			foreach(string name in new[] { "BtnCamera", "BtnRewind" }) {
				Btn(name, layouts[i].transform, main);
			}
			Host.WireClose(Btn("BtnControls", layouts[i].transform, main), layouts[i]);
		}
		gui.controlGUI1 = layouts[0];
		gui.controlGUI2 = layouts[1];
		gui.controlGUI3 = layouts[2];

		GameObject wheel = Picture("SteeringWheel", canvas).gameObject;
		// The steering wheel is moved after Picture has placed it at the origin.
		wheel.transform.localPosition = new Vector3(150, 150, 0);
		DebugInfo debug = Label("DebugInfo", canvas).gameObject.AddComponent<DebugInfo>();
		debug.debugText = debug.GetComponent<Text>();
		debug.steeringWheelController = wheel.AddComponent<SteeringWheel>();

		Missions(Make("City").transform);
	}

	/// <summary>
	/// The picture sprite is named from the number, such as Mission3Picture; a timeToWin of 0 is
	/// passed for every mission except the timed race.
	/// </summary>
	static MissionDefinition Definition(GameObject mission, int num, bool oneTime, string brief, int reward, float timeToWin) {
		MissionDefinition definition = mission.AddComponent<MissionDefinition>();
		definition.num = num;
		definition.oneTimeMission = oneTime;
		definition.picture = Assets.Sprite("Mission" + num + "Picture");
		definition.brief = brief;
		definition.rewardMoney = reward;
		definition.timeToWin = timeToWin;
		return definition;
	}

	/// <summary>
	/// Children are spaced 40 units apart along x; Points("TaxiStop", city, 4, -400, 100) places
	/// them at x -400, -360, -320 and -280, all at z 100.
	/// </summary>
	static Transform Points(string name, Transform parent, int count, float x, float z) {
		Transform points = Make(name, parent).transform;
		for(int i = 0; i < count; i++) {
			Make(name + "_" + i, points, x + i * 40, 0, z);
		}
		return points;
	}

	/// <summary>
	/// The mission object goes into slot num - 1, so num must run from 1 to the array length, and
	/// it starts inactive, together with any children built under it.
	/// </summary>
	static T NewMission<T>(Transform city, GameObject[] missions, int num, GameObject carPointPrefab) where T : Mission {
		missions[num - 1] = Make("Mission" + num, city, 0, 0, 0, false);
		T mission = missions[num - 1].AddComponent<T>();
		mission.carPointPrefab = carPointPrefab;
		mission.carPointPosY = 0.5f;
		return mission;
	}

	static void Missions(Transform city) {
		// Nine slots that NewMission fills with missions 1 to 9; the mission points at the end
		// read them back by index.
		var missions = new GameObject[9];

		Mission_01 race = NewMission<Mission_01>(city, missions, 1, Assets.checkpoint);
		// Only the race is a one-time mission and only it has a time limit, 120 seconds.
		Definition(missions[0], 1, true, "Drive through every checkpoint before the time is out", 500, 120);
		race.points1Container = Route(city);

		Mission_02 taxi = NewMission<Mission_02>(city, missions, 2, Assets.stopPoint);
		Definition(missions[1], 2, false, "Take the passenger where they want to go", 300, 0);
		// Each passenger point lies 4 units beyond its stop along z, with the same x values, at
		// 104 instead of 100.
		taxi.points1Container = Points("TaxiStop", city, 4, -400, 100);
		taxi.points2Container = Points("TaxiPassenger", city, 4, -400, 104);
		taxi.passengers = new[] { Assets.passenger };
		taxi.animatorController = Assets.walk;
		taxi.hornBtnPic = Assets.Sprite("HornBtn");
		taxi.doorBtnPic = Assets.Sprite("DoorBtn");

		// One service point shared by missions 3 and 4.
		Transform service = Make("CarServicePoint", city, 300, 0, 290).transform;

		Mission_03 theft = NewMission<Mission_03>(city, missions, 3, Assets.stopPoint);
		Definition(missions[2], 3, false, "Steal a luxury car, repaint it and deliver it", 700, 0);
		theft.points1Container = Points("TheftStop", city, 4, -400, 200);
		theft.points2Container = Points("TheftParking", city, 4, -400, 205);
		theft.carsForHijack = new[] { Assets.luxuryCar };
		theft.carServicePoint = service;
		theft.doorBtnPic = Assets.Sprite("DoorBtn");
		theft.paintBtnPic = Assets.Sprite("PaintBtn");

		Mission_04 retro = NewMission<Mission_04>(city, missions, 4, Assets.stopPoint);
		Definition(missions[3], 4, false, "Take the retro car from its container and restore it", 800, 0);
		retro.points1Container = Points("RetroStop", city, 4, -400, 300);
		retro.points2Container = Points("RetroContainer", city, 4, -400, 306);
		retro.carsForHijack = new[] { Assets.retroCar };
		retro.carServicePoint = service;
		retro.doorBtnPic = Assets.Sprite("DoorBtn");
		retro.paintBtnPic = Assets.Sprite("PaintBtn");
		retro.newCarMaterial = new Material("RestoredPaint");
		retro.closedContainer = Make("ClosedContainer", city);
		retro.openedContainer = Make("OpenedContainer", city, 0, 0, 0, false);

		Mission_05 police = NewMission<Mission_05>(city, missions, 5, Assets.stopPoint);
		Definition(missions[4], 5, false, "Arrest the offenders", 600, 0);
		police.points1Container = Points("CrowdStop", city, 4, -400, 400);
		police.points2Container = Points("CrowdPlace", city, 4, -400, 405);
		police.crowdPrefab = Assets.crowd;
		police.policeDepartment = Make("PoliceDepartment", city, 100, 0, 400).transform;
		police.policeBtnPic = Assets.Sprite("PoliceBtn");
		police.doorBtnPic = Assets.Sprite("DoorBtn");

		Mission_06 pizza = NewMission<Mission_06>(city, missions, 6, Assets.stopPoint);
		Definition(missions[5], 6, false, "Deliver the pizzas", 400, 0);
		pizza.points1Container = Points("PizzaDrop", city, 10, -400, 500);
		pizza.pizzaBtnPic = Assets.Sprite("PizzaBtn");

		// Missions 7 and 8 pass no car point prefab and place their targets as zones under the
		// mission object, so the zones are inactive with it.
		Mission_07 photos = NewMission<Mission_07>(city, missions, 7, null);
		Definition(missions[6], 7, false, "Take photos of the dice monuments", 400, 0);
		photos.photoCamBtnPic = Assets.Sprite("PhotoCamBtn");
		for(int i = 0; i < 4; i++) {
			// Monuments at x -200, -100, 0 and 100, all at z 600.
			Zone("Monument" + i, missions[6].transform, -200 + i * 100, 600);
		}

		Mission_08 dog = NewMission<Mission_08>(city, missions, 8, null);
		Definition(missions[7], 8, false, "Find the lost dog and bring it home", 300, 0);
		dog.dog = Zone("Dog", missions[7].transform, 250, -300);
		dog.home = Make("DogHome", missions[7].transform, 350, 0, -300);
		// The dog's home is a trigger with a Checkpoint2 but no message set, unlike the race
		// checkpoint prefab.
		dog.home.AddComponent<Collider>().isTrigger = true;
		dog.home.AddComponent<Checkpoint2>();
		dog.dogBtnPic = Assets.Sprite("DogBtn");
		dog.doorBtnPic = Assets.Sprite("DoorBtn");

		Mission_09 friend = NewMission<Mission_09>(city, missions, 9, Assets.stopPoint);
		Definition(missions[8], 9, false, "Pick up your friend and take them home", 300, 0);
		friend.points1Container = Points("FriendStop", city, 4, -400, 700);
		friend.points2Container = Points("FriendPlace", city, 4, -400, 703);
		// The friend starts inactive under mission 9.
		friend.dude = Make("Friend", missions[8].transform, 0, 0, 0, false);
		friend.friendHome = Make("FriendHome", city, 100, 0, 700).transform;
		friend.doorBtnPic = Assets.Sprite("DoorBtn");

		Transform pointsContainer = Make("MissionPoints", city).transform;
		Transform places = Make("MissionPlaces", city).transform;
		for(int i = 0; i < 12; i++) {
			// Four columns and three rows 120 apart: column i % 4 gives x -180, -60, 60 or 180 and
			// row i / 4 gives z 60, 180 or 300, so place 5 sits at (-60, 0, 180).
			Make("MissionPlace" + i, places, (i % 4) * 120 - 180, 0, (i / 4) * 120 + 60);
		}
		places.gameObject.AddComponent<MissionPlace>().missionPointsContainer = pointsContainer;
		// One visible trigger per mission, named MissionPoint1 to MissionPoint9 and linked to
		// missions[i], with a marker 2 units above it.
		for(int i = 0; i < missions.Length; i++) {
			GameObject point = Make("MissionPoint" + (i + 1), pointsContainer);
			point.AddComponent<MeshRenderer>();
			point.AddComponent<Collider>().isTrigger = true;
			point.AddComponent<MissionPoint>().mission = missions[i];
			Make("Marker", point.transform, 0, 2, 0);
		}
	}

	/// <summary>
	/// A trigger zone with a ZoneTrigger, placed at ground level.
	/// </summary>
	static GameObject Zone(string name, Transform parent, float x, float z) {
		GameObject zone = Make(name, parent, x, 0, z);
		zone.AddComponent<Collider>().isTrigger = true;
		zone.AddComponent<ZoneTrigger>();
		return zone;
	}

	/// <summary>The race's route points on a 3 x 4 grid, each with its neighbours up, left, right and down.</summary>
	static Transform Route(Transform city) {
		Transform route = Make("Route", city).transform;
		const int cols = 3, rows = 4;
		var points = new CheckpointNeighbour[cols, rows];
		for(int r = 0; r < rows; r++) {
			for(int c = 0; c < cols; c++) {
				// Points sit 100 apart, starting at x 200: Route_2_1, row 2 and column 1, is at
				// (300, 0, 200).
				points[c, r] = Make("Route_" + r + "_" + c, route, 200 + c * 100, 0, r * 100).AddComponent<CheckpointNeighbour>();
			}
		}
		for(int r = 0; r < rows; r++) {
			for(int c = 0; c < cols; c++) {
				var list = new System.Collections.Generic.List<CheckpointNeighbour.CpNeighbour>();
				// The loop index d is stored as the Direction, so this order (row up, column left,
				// column right, row down) fixes which Direction value each neighbour gets.
				int[][] steps = { new[] { 0, 1 }, new[] { -1, 0 }, new[] { 1, 0 }, new[] { 0, -1 } };
				for(int d = 0; d < 4; d++) {
					int nc = c + steps[d][0], nr = r + steps[d][1];
					// Off-grid steps are dropped, so a corner such as column 0, row 0 gets two
					// neighbours (up and right), an edge point three and an inner point four.
					if(nc >= 0 && nc < cols && nr >= 0 && nr < rows) {
						list.Add(new CheckpointNeighbour.CpNeighbour { point = points[nc, nr].transform, dir = (Direction)d });
					}
				}
				points[c, r].cpNeighbour = list.ToArray();
			}
		}
		return route;
	}
}
