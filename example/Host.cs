using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part, which Unity's player would play: registers the scenes and the cars, starts in the menu,
/// runs frames and takes typed commands.
/// </summary>
public static class Host {

	public const float FrameTime = 0.02f;
	public const string Commands =
		"Commands: wait SECONDS | click OBJECT METHOD [ARG] | key KEY | enter OBJECT | leave OBJECT | touch X Y | release | show [OBJECT]";

	public static string bundleIdentifier = "";
	public static Market market = Market.GooglePlay;

	static Dictionary<GameObject, GameObject> wires = new Dictionary<GameObject, GameObject>();
	static Dictionary<GameObject, GameObject> closes = new Dictionary<GameObject, GameObject>();

	/// <summary>The button's OnClick calls methods of target.</summary>
	public static void Wire(GameObject button, GameObject target) {
		wires[button] = target;
	}

	/// <summary>The second entry of the button's OnClick: after its call, panel turns off.</summary>
	public static void WireClose(GameObject button, GameObject panel) {
		closes[button] = panel;
	}

	/// <summary>Builds the assets, registers the scenes and loads the menu; the prefs are kept in prefsPath.</summary>
	public static void Start(string prefsPath) {
		PlayerPrefs.FilePath = prefsPath;
		Engine.Reset();
		Assets.Load();
		Scene(Constants.MENU_SCENE, Scenes.Menu);
		Scene(Constants.LOAD_SCENE, Scenes.Loading);
		Scene(Constants.GARAGE_SCENE, Scenes.Garage);
		Scene(Constants.GAME_SCENE, Scenes.Game);
		Engine.LoadScene(Constants.MENU_SCENE);
		Engine.Frame(FrameTime);
	}

	static void Scene(string name, Action build) {
		Engine.RegisterScene(name, () => {
			wires.Clear();
			closes.Clear();
			build();
		});
	}

	public static void Wait(float seconds) {
		for(int i = Math.Max(1, (int)Math.Round(seconds / FrameTime)); i > 0 && !Engine.quit; i--) {
			Engine.Frame(FrameTime);
		}
	}

	/// <summary>The first active scene object of that name.</summary>
	public static GameObject Find(string name) {
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(go => go.name == name);
	}

	/// <summary>The car that drives: the active Player-tagged car that is not kinematic.</summary>
	public static GameObject Car() {
		return GameObject.FindGameObjectsWithTag(Constants.PLAYER_TAG).FirstOrDefault(go => go.GetComponent<Rigidbody>() && !go.GetComponent<Rigidbody>().isKinematic);
	}

	/// <summary>Runs one command in a frame (wait runs its own frames); false once the program has quit.</summary>
	public static bool Run(string line) {
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		float seconds, x = 0, y = 0;
		if(words.Length == 0) {
		} else if(words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			Wait(seconds);
		} else if(words[0] == "show") {
			Engine.Frame(FrameTime, () => Show(words.Length > 1 ? words[1] : null));
		} else if(words[0] == "click" && words.Length > 2) {
			Engine.Frame(FrameTime, () => Click(words[1], words[2], words.Length > 3 ? words[3] : null));
		} else if(words[0] == "key" && words.Length > 1 && Enum.IsDefined(typeof(KeyCode), words[1])) {
			Engine.Frame(FrameTime, () => Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])));
		} else if((words[0] == "enter" || words[0] == "leave") && words.Length > 1) {
			Engine.Frame(FrameTime, () => Trigger(words[1], words[0] == "enter"));
		} else if(words[0] == "touch" && words.Length > 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			Engine.Frame(FrameTime, () => Input.SetPointer(true, new Vector3(x, y, 0)));
		} else if(words[0] == "release") {
			Engine.Frame(FrameTime, () => Input.SetPointer(false, Input.mousePosition));
		} else {
			Engine.Print(Commands + "; keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode)).Skip(1)));
		}
		return !Engine.quit;
	}

	// A button press: refused for an inactive object or a Button that is not interactable. SetActive is the
	// object's own; any other method is sent to the object its OnClick calls.
	static void Click(string name, string method, string arg) {
		GameObject go = Find(name);
		if(!go) {
			Engine.Print("Refused: no active object named " + name);
			return;
		}
		Button button = go.GetComponent<Button>();
		if(button && !button.interactable) {
			Engine.Print("Refused: " + name + " is not interactable");
			return;
		}
		if(method == "SetActive") {
			go.SetActive(arg != "false");
			return;
		}
		GameObject target = wires.ContainsKey(go) ? wires[go] : go;
		if(arg == null) {
			target.SendMessage(method);
		} else {
			MethodInfo m = target.GetComponents<MonoBehaviour>()
				.SelectMany(b => b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				.FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == 1);
			Type type = m == null ? typeof(string) : m.GetParameters()[0].ParameterType;
			try {
				target.SendMessage(method, type.IsEnum ? Enum.Parse(type, arg, true) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture));
			} catch(FormatException) {
				Engine.Print("Refused: " + method + " takes " + type.Name);
				return;
			}
		}
		if(closes.ContainsKey(go)) {
			closes[go].SetActive(false);
		}
	}

	// Drives the car into or out of a trigger: the car is moved to it and the trigger's scripts get the message.
	// The car is driven with the on-screen controls, so this is refused while no control layout is on screen.
	static void Trigger(string name, bool enter) {
		GuiController2 gui = UnityEngine.Object.FindObjectOfType<GuiController2>();
		if(!gui || !new[] { gui.controlGUI1, gui.controlGUI2, gui.controlGUI3 }.Any(layout => layout.activeInHierarchy)) {
			Engine.Print("Refused: no control layout on screen to drive with");
			return;
		}
		GameObject trigger = name == null ? null : Find(name);
		GameObject car = Car();
		if(!trigger || !car) {
			Engine.Print(!car ? "Refused: no car can drive" : "Refused: no active object named " + name);
			return;
		}
		if(enter) {
			car.transform.position = trigger.transform.position;
		}
		trigger.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", car.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
	}

	static void Show(string name) {
		GameObject only = name == null ? null : Find(name);
		if(name != null && !only) {
			Engine.Print("No active object named " + name);
			return;
		}
		IEnumerable<GameObject> roots = only ? new[] { only } : UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject);
		Engine.Print("Scene " + Application.loadedLevelName);
		foreach(GameObject go in roots) {
			Show(go, "  ");
		}
	}

	static void Show(GameObject go, string indent) {
		var sb = new StringBuilder(indent + go.name);
		Text text = go.GetComponent<Text>();
		if(text && text.text != "") {
			sb.Append(" \"" + text.text + "\"");
		}
		Image image = go.GetComponent<Image>();
		if(image && image.sprite) {
			sb.Append(" sprite=" + image.sprite.name);
		}
		Graphic graphic = go.GetComponent<Graphic>();
		if(graphic && graphic.color != Color.white) {
			sb.Append(" color=" + graphic.color);
		}
		Button button = go.GetComponent<Button>();
		if(button && !button.interactable) {
			sb.Append(" (not interactable)");
		}
		Renderer renderer = go.GetComponent<Renderer>();
		if(renderer && renderer.sharedMaterial) {
			sb.Append(" material=" + renderer.sharedMaterial.name + " " + renderer.sharedMaterial.color);
			if(renderer.sharedMaterial.mainTexture) {
				sb.Append(" texture=" + renderer.sharedMaterial.mainTexture.name);
			}
			if(renderer.sharedMaterial.GetTexture("_Illum")) {
				sb.Append(" _Illum=" + renderer.sharedMaterial.GetTexture("_Illum").name);
			}
		}
		if(go.transform.position != Vector3.zero) {
			sb.Append(" at " + go.transform.position);
		}
		string facing = go.transform.eulerAngles.y.ToString("0.0", CultureInfo.InvariantCulture);
		if(facing != "0.0" && facing != "360.0") {
			sb.Append(" facing " + facing);
		}
		Engine.Print(sb.ToString());
		foreach(Transform child in go.transform) {
			if(child.gameObject.activeSelf) {
				Show(child.gameObject, indent + "  ");
			}
		}
	}

	public static void Main(string[] args) {
		string prefs = "PlayerPrefs.txt";
		for(int i = 0; i + 1 < args.Length; i += 2) {
			if(args[i] == "--prefs") prefs = args[i + 1];
			else if(args[i] == "--bundle") bundleIdentifier = args[i + 1];
			else if(args[i] == "--market") market = (Market)Enum.Parse(typeof(Market), args[i + 1], true);
		}
		Engine.Print(Commands);
		Start(prefs);
		string line;
		while((line = Console.ReadLine()) != null && Run(line)) {
		}
	}
}
