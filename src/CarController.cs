using UnityEngine;

/// <summary>
/// The car's controller: whether the car takes the player's input, and its lights.
/// </summary>
public class CarController : MonoBehaviour {

	public GameObject[] lights;
	public bool readUserInput = true;

	public void ReadUserInput(bool read) {
		readUserInput = read;
	}

	public void LightsOn(bool on) {
		foreach(GameObject item in lights) {
			item.SetActive(on);
		}
	}
}
