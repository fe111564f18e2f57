/*
 * Builds the placeholder content the game scripts expect: materials, blank meshes, the tuning-part
 * prefabs, one car per entry of Constants.carName registered in Resources, and the checkpoint,
 * passenger, crowd and hijack-car prefabs the missions instantiate. Load runs Build through
 * Engine.Build at most once, and Build fills the static prefab and material fields. Car reads
 * several of those fields (glass, lamp, the bumper, spoiler and wheel prefabs), so it gives a
 * complete car only after Load has run. Scenes calls Car again for the garage and shares Make,
 * Model and Sprite for its own objects.
 */
using UnityEngine;

/// <summary>
/// The assets a Unity project would hold, built once: blank placeholder art, the cars (kept in Resources under
/// Constants.carName) and the prefabs that the tuning parts and the missions instantiate.
/// </summary>
public static class Assets {

	public static readonly Material paint = new Material("CarPaint");
	public static readonly Material retroPaint = new Material("RetroPaint");
	/// <summary>
	/// Car reads palette[index] for the default colour, so every car index must stay below the four
	/// entries here.
	/// </summary>
	public static readonly Color[] palette = { new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.2f, 0.8f), new Color(0.9f, 0.8f, 0.1f), Color.white };
	public static readonly RuntimeAnimatorController walk = new RuntimeAnimatorController { name = "Walk" };

	/// <summary>
	/// Filled by Build and used by Scenes for the mission fields; they stay null until Load has
	/// run.
	/// </summary>
	public static GameObject checkpoint, stopPoint, passenger, luxuryCar, retroCar, crowd;
	/// <summary>
	/// Prefabs that Car hands to its ReplaceablePart and WheelPart components; Build sets them
	/// before it builds any car.
	/// </summary>
	static GameObject sportBumper, spoiler, stockWheel, sportWheel;
	static Material glass, darkGlass, lamp, wheelMaterial;

	/// <summary>
	/// The position is local, so it is relative to parent, or in world space when parent is null;
	/// the active flag is applied last, after the object is placed.
	/// </summary>
	public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true) {
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	public static Sprite Sprite(string name) {
		return new Sprite { name = name };
	}

	public static Texture Texture(string name) {
		return new Texture { name = name };
	}

	/// <summary>
	/// The material and its main texture share one name, which is what Host's show command prints
	/// as material and texture.
	/// </summary>
	static Material TexturedMaterial(string name) {
		var m = new Material(name);
		m.mainTexture = Texture(name);
		return m;
	}

	/// <summary>A blank mesh of a few vertices, with a renderer of the material.</summary>
	public static GameObject Model(string name, Transform parent, Material material, float x = 0, float y = 0, float z = 0, bool active = true) {
		GameObject go = Make(name, parent, x, y, z, active);
		// Three vertices are enough for a non-empty placeholder mesh; no triangles are set.
		go.AddComponent<MeshFilter>().mesh = new Mesh { name = name, vertices = new[] { Vector3.zero, Vector3.up, Vector3.forward } };
		go.AddComponent<MeshRenderer>().material = material;
		return go;
	}

	/// <summary>
	/// Returns the same object it was given, so a call can wrap the construction inline, as with
	/// spoiler and the hijack cars.
	/// </summary>
	static GameObject Prefab(GameObject go) {
		Engine.MakePrefab(go);
		return go;
	}

	/// <summary>
	/// Set before Engine.Build runs, so a second Load call, including one made while Build is still
	/// running, returns at once.
	/// </summary>
	static bool loaded;

	public static void Load() {
		if(loaded) {
			return;
		}
		loaded = true;
		Engine.Build(Build);
	}

	static void Build() {
		glass = new Material("Glass");
		darkGlass = new Material("DarkGlass");
		lamp = TexturedMaterial("Lamp");
		wheelMaterial = TexturedMaterial("Wheel");

		sportBumper = Model("SportBumper", null, new Material("Plastic"));
		// The grille is parented before Prefab is called, so it is part of the sport bumper
		// prefab's hierarchy.
		Model("BumperGrille", sportBumper.transform, TexturedMaterial("Grille"));
		Prefab(sportBumper);
		spoiler = Prefab(Model("Spoiler", null, new Material("Plastic")));
		stockWheel = Prefab(Model("StockWheel", null, wheelMaterial));
		sportWheel = Prefab(Model("SportWheel", null, TexturedMaterial("SportWheel")));

		// The Resources copies are built with isGarage false, so none of them is locked, and with
		// an empty colour button array.
		for(int i = 0; i < Constants.carName.Length; i++) {
			Resources.Register(Constants.carName[i], Car(i, false, new Transform[0]));
		}

		checkpoint = Make("Checkpoint");
		checkpoint.AddComponent<Collider>().isTrigger = true;
		Checkpoint2 race = checkpoint.AddComponent<Checkpoint2>();
		race.message = "CheckpointCollected";
		race.signs = new GameObject[4];
		// One sign per Direction value 0 to 3, each 2 units up and inactive; the cast turns i into
		// the Direction used in the name.
		for(int i = 0; i < 4; i++) {
			race.signs[i] = Make("Sign" + (Direction)i, checkpoint.transform, 0, 2, 0, false);
		}
		Prefab(checkpoint);
		stopPoint = Make("StopPoint");
		stopPoint.AddComponent<Collider>().isTrigger = true;
		stopPoint.AddComponent<Checkpoint2>();
		Prefab(stopPoint);
		passenger = Make("Passenger");
		passenger.AddComponent<Animator>();
		Prefab(passenger);
		crowd = Make("Crowd");
		// Three offenders spaced one unit apart along x: at 0, 1 and 2.
		for(int i = 0; i < 3; i++) {
			Make("Offender" + i, crowd.transform, i, 0, 0);
		}
		Prefab(crowd);
		// The luxury car shares the paint material with the player cars, while the retro car has
		// its own retroPaint.
		luxuryCar = Prefab(HijackCar("LuxuryCar", paint));
		retroCar = Prefab(HijackCar("RetroCar", retroPaint));
	}

	/// <summary>A parked car of missions 3 and 4: a Player-tagged car with its controller and colour.</summary>
	static GameObject HijackCar(string name, Material material) {
		GameObject car = Make(name);
		car.tag = Constants.PLAYER_TAG;
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		GameObject body = Model("Body", car.transform, material);
		CarController controller = car.AddComponent<CarController>();
		// A single Lights child, where the player car has separate left and right lights.
		controller.lights = new[] { Make("Lights", car.transform) };
		ColorSetting colorSetting = car.AddComponent<ColorSetting>();
		colorSetting.carMaterial = material;
		colorSetting.carColors = palette;
		colorSetting.colorableParts = new[] { body.transform };
		return car;
	}

	/// <summary>
	/// A player car, for the garage (isGarage: locked past the first, LengthSetting lifts the car) or for Resources.
	/// Tuning is laid out Car/Tuning/Category/Part.
	/// </summary>
	public static GameObject Car(int index, bool isGarage, Transform[] colorBtns) {
		// Builds the body, mounts, controller, extras and colour first, because the tuning
		// categories below need references to body, stockBumper, windows, headLights, the mounts
		// and colorSetting.
		GameObject car = Make(Constants.carName[index]);
		car.tag = Constants.PLAYER_TAG;
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		Transform t = car.transform;
		GameObject body = Model("Body", t, paint);
		Transform chassis = Make("Chassis", t).transform;
		// The stock bumper sits under Chassis at the same local position as MountFront, where the
		// sport bumper is mounted.
		GameObject stockBumper = Model("StockBumper", chassis, paint, 0, 0.5f, 2);
		Transform mountFront = Make("MountFront", t, 0, 0.5f, 2).transform;
		Transform mountRear = Make("MountRear", t, 0, 1.2f, -2).transform;
		GameObject windows = Model("Windows", t, glass, 0, 1, 0);
		GameObject headLights = Model("HeadLights", t, lamp, 0, 0.6f, 2);
		Transform wheels = Make("Wheels", t).transform;
		var mounts = new Transform[4];
		for(int i = 0; i < 4; i++) {
			// Even indices sit at x -1 and odd at x 1, and the first two are in front: mount 0 is
			// at (-1, 0.3, 1.5) and mount 3 at (1, 0.3, -1.5).
			mounts[i] = Make("WheelMount" + i, wheels, i % 2 == 0 ? -1 : 1, 0.3f, i < 2 ? 1.5f : -1.5f).transform;
		}

		CarController controller = car.AddComponent<CarController>();
		controller.lights = new[] { Make("LightLeft", t, -0.7f, 0.6f, 2), Make("LightRight", t, 0.7f, 0.6f, 2) };

		CarStuffs stuffs = car.AddComponent<CarStuffs>();
		// The police light bar, taxi sign and pizza sign share the roof position (0, 1.6, 0), and
		// all three start inactive.
		stuffs.police = Make("Police", t, 0, 1.6f, 0, false);
		Blinker blinker = stuffs.police.AddComponent<Blinker>();
		blinker.lights = new[] { Make("RedLight", stuffs.police.transform, -0.3f, 0, 0, false), Make("BlueLight", stuffs.police.transform, 0.3f, 0, 0, false) };
		stuffs.taxiSign = Make("TaxiSign", t, 0, 1.6f, 0, false);
		stuffs.pizzaSign = Make("PizzaSign", t, 0, 1.6f, 0, false);
		stuffs.hornSound = Make("Horn", t).AddComponent<AudioSource>();
		stuffs.policeHornSound = Make("PoliceHorn", t).AddComponent<AudioSource>();
		stuffs.doorClapSound = Make("DoorClap", t).AddComponent<AudioSource>();
		blinker.sirenaSound = Make("Sirena", t).AddComponent<AudioSource>();

		CarLocked carLocked = car.AddComponent<CarLocked>();
		// Only garage cars past the first start locked; the price grows by 5000 per index, so car
		// 0 costs 0 and car 2 costs 10000.
		carLocked.carLocked = isGarage && index > 0;
		carLocked.carPrice = index * 5000;
		carLocked.carIndex = index;

		ColorSetting colorSetting = car.AddComponent<ColorSetting>();
		colorSetting.carMaterial = paint;
		colorSetting.carColor = palette[index];
		colorSetting.carColors = palette;
		// Only the body and the stock bumper take the paint colour; the sport bumper gets this
		// ColorSetting through ReplaceablePart.
		colorSetting.colorableParts = new[] { body.transform, stockBumper.transform };
		colorSetting.colorBtns = colorBtns;
		colorSetting.btnOpacity = 0.8f;

		Transform tuning = Make("Tuning", t).transform;

		// Categories are numbered 0 to 5 in this order; part 0 of bumpers is the original and
		// lists the stock bumper, and part 1 swaps in the sport bumper at MountFront.
		CommonPart[] bumper = Category(tuning, 0, CarPartCategories.BumperFront);
		bumper[0].gameObject.AddComponent<OriginalPart>().originalPart = new[] { stockBumper.transform };
		Replaceable(bumper[1], sportBumper, mountFront, chassis, colorSetting);

		CommonPart[] spoilers = Category(tuning, 1, CarPartCategories.Spoyler);
		// No stock spoiler object exists, so this OriginalPart leaves originalPart unset.
		spoilers[0].gameObject.AddComponent<OriginalPart>();
		Replaceable(spoilers[1], spoiler, mountRear, chassis, colorSetting);

		CommonPart[] lowRide = Category(tuning, 2, CarPartCategories.LowRide);
		for(int i = 0; i < 2; i++) {
			LengthSetting length = lowRide[i].gameObject.AddComponent<LengthSetting>();
			// Part 0 keeps the wheels at their height offset of 0 and part 1 uses 0.1.
			length.wheelDeltaPosY = i * 0.1f;
			length.wheels = mounts;
			length.isGarage = isGarage;
			length.carParts = new[] { body.transform };
		}

		CommonPart[] tinting = Category(tuning, 3, CarPartCategories.Tinting);
		for(int i = 0; i < 2; i++) {
			MaterialPart material = tinting[i].gameObject.AddComponent<MaterialPart>();
			// Tint 0 restores the clear glass and tint 1 applies dark glass, both to the Windows
			// model.
			material.material = i == 0 ? glass : darkGlass;
			material.materialModel = windows.transform;
		}

		CommonPart[] lights = Category(tuning, 4, CarPartCategories.HeadLights);
		for(int i = 0; i < 2; i++) {
			TexturedPart textured = lights[i].gameObject.AddComponent<TexturedPart>();
			// Part 0 is the stock Lamp texture with no illumination map; part 1 uses Xenon
			// together with an XenonIllum texture.
			textured.tuningTexture = Texture(i == 0 ? "Lamp" : "Xenon");
			textured.tuningIlluminTexture = i == 0 ? null : Texture("XenonIllum");
			textured.texturingModel = headLights.transform;
		}

		CommonPart[] wheelParts = Category(tuning, 5, CarPartCategories.Wheels);
		for(int i = 0; i < 2; i++) {
			WheelPart wheel = wheelParts[i].gameObject.AddComponent<WheelPart>();
			wheel.wheelPart = (i == 0 ? stockWheel : sportWheel).transform;
			wheel.mountPoints = mounts;
			// Mounts 1 and 3, the right-hand ones at x 1, are turned 180 degrees about y so their
			// wheels face outward.
			wheel.rotation = new[] { Vector3.zero, new Vector3(0, 180, 0), Vector3.zero, new Vector3(0, 180, 0) };
		}
		return car;
	}

	/// <summary>
	/// Every category gets exactly two parts, named like BumperFront_0 and BumperFront_1, each with
	/// its own icon sprite; the returned array is the category's own parts array, not a copy.
	/// </summary>
	static CommonPart[] Category(Transform tuning, int index, CarPartCategories name) {
		GameObject go = Make(name.ToString(), tuning);
		CarPartCategory category = go.AddComponent<CarPartCategory>();
		category.carPartCategoryIndex = index;
		category.parts = new CommonPart[2];
		for(int i = 0; i < 2; i++) {
			CommonPart part = Make(name + "_" + i, go.transform).AddComponent<CommonPart>();
			part.carPartCategoryName = name;
			part.carPartIndex = i;
			part.carPartIcon = Sprite(name + "Icon" + i);
			category.parts[i] = part;
		}
		return category.parts;
	}

	/// <summary>
	/// Links a part to its prefab, the mount it attaches at, the chassis and the car's
	/// ColorSetting.
	/// </summary>
	static void Replaceable(CommonPart part, GameObject prefab, Transform mountPoint, Transform chassis, ColorSetting colorSetting) {
		ReplaceablePart replaceable = part.gameObject.AddComponent<ReplaceablePart>();
		replaceable.tuningPart = prefab.transform;
		replaceable.mountPoint = mountPoint;
		replaceable.chassis = chassis;
		replaceable.colorSetting = colorSetting;
	}
}
