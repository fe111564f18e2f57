using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mission clock: while enabled it counts down in game time and shows the seconds left; at zero the time is out.
/// </summary>
public class Timer : MonoBehaviour {

	Text timerText;
	GameController2 gameCtrl;
	float timeLeft;
	bool timeOut;

	void Awake() {
		timerText = GetComponent<Text>();
		gameCtrl = GameObject.FindGameObjectWithTag(Constants.MAIN_TAG).GetComponent<GameController2>();
	}

	public void SetTime(float seconds) {
		timeLeft = seconds;
		timeOut = false;
	}

	void Update() {
		if(timeOut) {
			return;
		}
		timeLeft -= Time.deltaTime;
		timerText.text = Mathf.CeilToInt(timeLeft > 0 ? timeLeft : 0).ToString();
		if(timeLeft <= 0) {
			timeOut = true;
			gameCtrl.TimeIsOut();
		}
	}

	public void HideTimer() {
		timerText.text = string.Empty;
	}
}
