/*
 * Plays each of the nine missions from its point to the end, checks the route, stops, props,
 * messages and rewards along the way, and then skips every mission. StartMission opens the city,
 * enters the point, waits for the panel and applies it, and returns the mission object. Act stands
 * for one stop: enter a trigger, wait for the car to halt, press Action and wait out what follows.
 * Index and Flat match a spawned object to a child of a layout container by x and z alone, so a
 * pickup can be tied to its passenger place.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : HostTest {

	GameController2 game;

	GameObject StartMission(int num) {
		game = OpenCity();
		// The mission object is taken from the point before entering it. The 1.3 s lets the car
		// stop and the panel open, and the 0.1 s lets the mission begin.
		GameObject mission = Get<MissionPoint>("MissionPoint" + num).mission;
		Run("enter MissionPoint" + num, "wait 1.3", "click BtnApply OnBtnApplyMissionGui", "wait 0.1");
		return mission;
	}

	// Drives into the trigger, waits for the car to stop, presses Action and waits for it to play out.
	void Act(string trigger, float seconds = 3) {
		Run("enter " + trigger, "wait 1.3", "click BtnAction OnBtnAction", "wait " + seconds);
	}

	string Message() {
		return Get<Text>("Message").text;
	}

	Vector3 Flat(Vector3 v) {
		return new Vector3(v.x, 0, v.z);
	}

	int Index(string container, Vector3 position) {
		Transform points = Find(container).transform;
		// Returns the first child whose x and z match. First throws when none matches, which fails
		// the test.
		return Enumerable.Range(0, points.childCount).First(i => Flat(points.GetChild(i).position) == Flat(position));
	}

	/// <summary>
	/// Money starts at zero in each test, so the expected amount is the total of the rewards earned
	/// so far.
	/// </summary>
	void AssertCompleted(int reward) {
		Assert.Equal("Completed", Message());
		Assert.Equal(reward, game.money.GetMoney());
		Assert.Equal(Gamestate.FreeRide, game.gamestate);
	}

	[Fact]
	public void RaceRunsThroughItsRouteToTheEnd() {
		GameObject mission = StartMission(1);
		List<Transform> route = mission.GetComponent<Mission_01>().curCheckpoints;
		Transform car = game.curCar.transform;
		// The car faces the first checkpoint, the checkpoint object stands on it, and the sign
		// shows its next direction. The 3.5 s wait covers the countdown.
		Assert.Equal(0, Vector3.Distance(car.forward, (route[0].position - car.position).normalized), 3);
		Transform point = Find("Checkpoint(Clone)").transform;
		Assert.Equal(Flat(route[0].position), Flat(point.position));
		Direction dir = route[0].GetComponent<CheckpointNeighbour>().nextDir;
		Assert.NotNull(Find("Sign" + dir));
		Run("wait 3.5");
		// Each entry moves the same checkpoint object on to the next route point. Entering it at
		// the last point completes the mission for 500.
		for(int i = 1; i < route.Count; i++) {
			Run("enter Checkpoint(Clone)");
			Assert.Equal(Flat(route[i].position), Flat(point.position));
		}
		Run("enter Checkpoint(Clone)");
		AssertCompleted(500);
	}

	[Fact]
	public void RaceRouteNeverRevisitsAPointAndFollowsNeighbours() {
		GameObject mission = StartMission(1);
		// Sends MissionStarted 30 times to build new routes. Each route must have at least one
		// point, no repeats, and every step must go to a listed neighbour of the previous point.
		for(int run = 0; run < 30; run++) {
			mission.SendMessage("MissionStarted");
			List<Transform> route = mission.GetComponent<Mission_01>().curCheckpoints;
			Assert.True(route.Count >= 1);
			Assert.Equal(route.Count, route.Distinct().Count());
			for(int i = 1; i < route.Count; i++) {
				Assert.Contains(route[i], route[i - 1].GetComponent<CheckpointNeighbour>().cpNeighbour.Select(n => n.point));
			}
		}
	}

	[Fact]
	public void TaxiPicksUpThePassengerAndDropsThemAtADestination() {
		StartMission(2);
		Assert.NotNull(Find("TaxiSign"));
		Transform stop = Find("StopPoint(Clone)").transform;
		// The pickup stop and the passenger share an index in their containers.
		int pickup = Index("TaxiStop", stop.position);
		Assert.Equal(pickup, Index("TaxiPassenger", Find("Passenger(Clone)").transform.position));
		Assert.Equal("Walk", Get<Animator>("Passenger(Clone)").runtimeAnimatorController.name);
		// After the first stop the horn has sounded, the passenger is gone, and the stop has moved
		// to a different index. The second stop pays 300 and leaves the passenger at the
		// destination's place.
		Act("StopPoint(Clone)");
		Assert.True(Printed("Sound: Horn"));
		Assert.Null(Find("Passenger(Clone)"));
		int destination = Index("TaxiStop", stop.position);
		Assert.NotEqual(pickup, destination);
		Act("StopPoint(Clone)");
		AssertCompleted(300);
		Assert.Null(Find("TaxiSign"));
		Assert.Equal(destination, Index("TaxiPassenger", Find("Passenger(Clone)").transform.position));
	}

	[Fact]
	public void TaxiPairsEachStopWithItsPassengerPlace() {
		// Four fresh starts each check the pairing of stop and passenger.
		for(int run = 0; run < 4; run++) {
			StartMission(2);
			Assert.Equal(Index("TaxiStop", Find("StopPoint(Clone)").transform.position), Index("TaxiPassenger", Find("Passenger(Clone)").transform.position));
		}
	}

	[Fact]
	public void StolenCarIsRepaintedBehindTheDoorAndDelivered() {
		StartMission(3);
		GameObject stolen = Find("LuxuryCar(Clone)");
		Color playerPaint = Find("Body").GetComponent<Renderer>().material.GetColor("_Color");
		Assert.Contains(stolen.GetComponent<ColorSetting>().carColor, Assets.palette);
		// The stolen car has a palette colour and is parked at its stop's index. SetColor must
		// change the colour on each of 20 calls.
		Assert.Equal(Index("TheftStop", Find("StopPoint(Clone)").transform.position), Index("TheftParking", stolen.transform.position));
		ColorSetting paint = stolen.GetComponent<ColorSetting>();
		for(int i = 0; i < 20; i++) {
			Color before = paint.carColor;
			paint.SetColor();
			Assert.NotEqual(before, paint.carColor);
		}
		// After the stop the screen is black, the camera and input belong to the stolen car, and
		// the stop has moved to the car service point.
		Act("StopPoint(Clone)", 1.15f);
		Assert.Equal(Color.black, Get<Image>("Fade").color);
		Assert.Equal(stolen.transform, Get<CarCamera>("Camera").target);
		Assert.False(game.curCar.GetComponent<CarController>().readUserInput);
		Assert.True(stolen.GetComponent<CarController>().readUserInput);
		Assert.Equal(Flat(Find("CarServicePoint").transform.position), Flat(Find("StopPoint(Clone)").transform.position));
		Assert.Equal("Repaint  car", Message());
		// At the service a door closes, present at 1 s and gone by 2.2 s. The player's car still
		// has its own paint.
		Run("enter StopPoint(Clone)", "wait 0.1", "click BtnAction OnBtnAction", "wait 1");
		Assert.NotNull(Find("ClosedDoor"));
		Run("wait 1.2");
		Assert.Null(Find("ClosedDoor"));
		Assert.Equal("Deliver  car", Message());
		Assert.Equal(playerPaint, game.curCar.GetComponentsInChildren<Renderer>()[0].material.GetColor("_Color"));
		// Delivery removes the stolen car, hands camera and input back to the player's car, and
		// pays 700.
		Act("StopPoint(Clone)");
		Assert.Null(Find("LuxuryCar(Clone)"));
		Assert.Equal(game.curCar.transform, Get<CarCamera>("Camera").target);
		Assert.True(game.curCar.GetComponent<CarController>().readUserInput);
		AssertCompleted(700);
	}

	[Fact]
	public void RetroCarIsRestoredWithTheNewMaterial() {
		StartMission(4);
		GameObject retro = Find("RetroCar(Clone)");
		// The retro car starts in palette 0 with the container open.
		Assert.NotNull(Find("OpenedContainer"));
		Assert.Null(Find("ClosedContainer"));
		Assert.Equal(Assets.palette[0], retro.GetComponent<ColorSetting>().carColor);
		// After the restore stop the car has a RestoredPaint instance in palette 1. Delivery then
		// closes the container and pays 800.
		Act("StopPoint(Clone)", 1.5f);
		Run("enter StopPoint(Clone)", "wait 0.1", "click BtnAction OnBtnAction", "wait 2.2");
		Renderer body = retro.GetComponentsInChildren<Renderer>()[0];
		Assert.Equal("RestoredPaint (Instance)", body.material.name);
		Assert.Equal(Assets.palette[1], body.material.GetColor("_Color"));
		Act("StopPoint(Clone)");
		Assert.NotNull(Find("ClosedContainer"));
		Assert.Null(Find("OpenedContainer"));
		AssertCompleted(800);
	}

	[Fact]
	public void PoliceArrestTheCrowdAndTakeThemToTheDepartment() {
		StartMission(5);
		Renderer body = Find("Body").GetComponent<Renderer>();
		Color ownColour = Assets.palette[PlayerPrefs.GetInt(Constants.CAR_COLOR_PREF + "0")];
		Assert.NotNull(Find("Police"));
		// Mission 5 paints the car in palette 1 and shows the police part and the crowd.
		Assert.Equal(Assets.palette[1], body.material.GetColor("_Color"));
		Assert.NotNull(Find("Crowd(Clone)"));
		AudioSource siren = game.curCar.GetComponent<CarStuffs>().police.GetComponent<Blinker>().sirenaSound;
		// The siren counts as on when its sound plays and either light is shown.
		void AssertSiren(bool on) {
			Assert.Equal(on, siren.isPlaying);
			Assert.Equal(on, Find("RedLight") || Find("BlueLight"));
		}
		Run("click BtnSirena OnBtnSirena", "wait 0.1");
		AssertSiren(true);
		// The siren plays after a click, is off once the car halts at the stop, and runs again
		// after Action.
		Run("enter StopPoint(Clone)", "wait 1.3");
		AssertSiren(false);
		Run("click BtnAction OnBtnAction", "wait 0.3");
		AssertSiren(true);
		Run("wait 2", "click BtnSirena OnBtnSirena", "wait 0.1");
		AssertSiren(false);
		Run("click BtnSirena OnBtnSirena");
		// Once the crowd is gone, the stop and the navigator point at the police department.
		// Delivery pays 600, restores the saved colour, removes the police part and silences the
		// siren.
		Assert.Null(Find("Crowd(Clone)"));
		Assert.Equal(Flat(Find("PoliceDepartment").transform.position), Flat(Find("StopPoint(Clone)").transform.position));
		Assert.Equal(Find("StopPoint(Clone)").transform, Get<Navigator>("Navigator").target);
		Act("StopPoint(Clone)");
		AssertCompleted(600);
		Assert.Equal(ownColour, body.material.GetColor("_Color"));
		Assert.Null(Find("Police"));
		Assert.False(siren.isPlaying);
	}

	[Fact]
	public void PizzasGoToSixToEightDistinctDrops() {
		StartMission(6);
		Assert.NotNull(Find("PizzaSign"));
		var drops = new List<Vector3>();
		int count = 0;
		// The first pass learns the count and the loop then runs until k reaches it. For "1  of  7
		// pizza  delivered", splitting on two spaces gives "1", "of", "7", so the count is 7.
		for(int k = 1; k == 1 || k <= count; k++) {
			drops.Add(Find("StopPoint(Clone)").transform.position);
			Act("StopPoint(Clone)", 1.5f);
			if(k == 1) {
				count = int.Parse(Message().Split(new[] { "  " }, System.StringSplitOptions.None)[2]);
			}
			if(k < count) {
				Assert.Equal(k + "  of  " + count + "  pizza  delivered", Message());
			}
		}
		// After the last drop, 0.8 s more lets the mission complete for 400, with each drop at a
		// different place.
		Run("wait 0.8");
		AssertCompleted(400);
		Assert.InRange(count, 6, 8);
		Assert.Equal(count, drops.Distinct().Count());
		Assert.Null(Find("PizzaSign"));
	}

	[Fact]
	public void PhotosOfEveryMonumentCompleteAgainOnEachRun() {
		StartMission(7);
		// Action is offered only while the car is at a monument.
		Run("enter Monument0");
		Assert.NotNull(Find("BtnAction"));
		Run("leave Monument0");
		Assert.Null(Find("BtnAction"));
		for(int run = 1; run <= 2; run++) {
			for(int i = 0; i < 4; i++) {
				// Each monument is removed once its photo is taken, and the count message goes up.
				// After four monuments the mission completes, and applying point 7 again starts a
				// second run that pays again, 800 in all.
				Run("enter Monument" + i, "click BtnAction OnBtnAction", "wait 1.5");
				Assert.Null(Find("Monument" + i));
				if(i < 3) {
					Assert.Equal((i + 1) + "  of  4  dice  finded", Message());
				}
			}
			Run("wait 1");
			AssertCompleted(400 * run);
			Run("enter MissionPoint7", "wait 1.3", "click BtnApply OnBtnApplyMissionGui", "wait 0.1");
		}
	}

	[Fact]
	public void TheLostDogIsTakenHomeOnEachRun() {
		StartMission(8);
		for(int run = 1; run <= 2; run++) {
			Assert.Equal("Find  lost  dog", Message());
			Assert.Null(Find("DogHome"));
			// Picking up the dog removes it and sets the navigator on DogHome. Taking it there
			// pays 300, and the second run is started again from point 8.
			Run("enter Dog", "click BtnAction OnBtnAction", "wait 1.5");
			Assert.Null(Find("Dog"));
			Assert.Equal(Find("DogHome").transform, Get<Navigator>("Navigator").target);
			Act("DogHome", 1.3f);
			AssertCompleted(300 * run);
			Run("enter MissionPoint8", "wait 1.3", "click BtnApply OnBtnApplyMissionGui", "wait 0.1");
		}
	}

	[Fact]
	public void TheFriendIsPickedUpAndTakenHome() {
		StartMission(9);
		// The friend's stop and place share an index. After pickup the friend is gone and the stop
		// moves to FriendHome, and the drop pays 300.
		Assert.Equal(Index("FriendStop", Find("StopPoint(Clone)").transform.position), Index("FriendPlace", Find("Friend").transform.position));
		Act("StopPoint(Clone)");
		Assert.Null(Find("Friend"));
		Assert.Equal(Flat(Find("FriendHome").transform.position), Flat(Find("StopPoint(Clone)").transform.position));
		Act("StopPoint(Clone)", 1.3f);
		AssertCompleted(300);
	}

	[Fact]
	public void SkipEndsEveryMissionCleanly() {
		for(int num = 1; num <= 9; num++) {
			GameObject mission = StartMission(num);
			// Missions 3 and 4 are first taken into their repaint or restore step, so the skip
			// happens while a door or container is in use.
			if(num == 3 || num == 4) {
				Act("StopPoint(Clone)", 1.5f);
				Run("enter StopPoint(Clone)", "wait 0.1", "click BtnAction OnBtnAction");
			}
			// After the skip no door, countdown, navigator or Action button is left, the car is
			// free, the mission object is inactive and all 9 points are back.
			Run("wait 1.5", "key Escape", "click BtnSkipMission OnBtnSkipMission", "wait 3");
			Assert.Null(Find("ClosedDoor"));
			Assert.Equal("", Get<Text>("Countdown").text);
			Assert.Equal(Gamestate.FreeRide, game.gamestate);
			Assert.False(mission.activeSelf);
			Assert.Null(Find("Navigator"));
			Assert.Null(Find("BtnAction"));
			Assert.False(game.curCar.GetComponent<Rigidbody>().isKinematic);
			Assert.Equal(9, Object.FindObjectsOfType<MissionPoint>().Length);
		}
		// No printed line across all nine runs may contain the word Exception.
		Assert.DoesNotContain(output, line => line.Contains("Exception"));
	}
}
