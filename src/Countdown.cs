using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts 3, 2, 1 in game time each time it is enabled, then starts the race.
/// </summary>
public class Countdown : MonoBehaviour {

	public float count = 3f;

	Text countText;
	GameController2 gameCtrl;
	float timeLeft;

	void Awake() {
		countText = GetComponent<Text>();
		gameCtrl = GameObject.FindGameObjectWithTag(Constants.MAIN_TAG).GetComponent<GameController2>();
	}

	void OnEnable() {
		timeLeft = count;
	}

	void OnDisable() {
		countText.text = string.Empty;
	}

	void Update() {
		timeLeft -= Time.deltaTime;
		if(timeLeft > 0) {
			countText.text = Mathf.CeilToInt(timeLeft).ToString();
		} else {
			// StartRace disables this script.
			gameCtrl.StartRace();
		}
	}
}
