using UnityEngine;

public class Level : MonoBehaviour {

	public string levelName;
	public bool isLocked;
	public string openingLevelName;		// for the selection menu (arrange in turn), задает порядок в меню выбора уровня


	void Start () {
		// A level locked in the Inspector opens only when the pref of its opening level is exactly
		// 1.
		if (isLocked) {
			int unlocked = 0;
			if (PlayerPrefs.HasKey (openingLevelName + "Complete")) {
				unlocked = PlayerPrefs.GetInt (openingLevelName + "Complete");
			}
			if (unlocked == 1) {
				isLocked = false;
			} else {
				isLocked = true;
			}
		}

		// Включение объекта блокировки
		foreach (Transform trans in transform) {
			// Only direct children named "Lock" are toggled.
			if (trans.gameObject.name == "Lock") {
				trans.gameObject.SetActive(isLocked); // object active in accordance with the lock
			}
		}

		// Включение/отключение кнопки
		GetComponent<UnityEngine.UI.Button>().interactable = !isLocked; // button has the value of not locked
	}

	// button of the game level is clicked
	public void OnBtnLevel(){
		GameObject.FindGameObjectWithTag (Constants.MAIN_TAG).SendMessage ("OnBtnLevelPressed", gameObject);  
	}

}
