using UnityEngine;

public class MissionPoint : MonoBehaviour {

	public GameObject mission;				// mission of which be involved in the collider
	MissionDefinition missionDefinition;

	GameController2 gameCtrl;
	GuiController2 guiCtrl;

	void Awake () {
		GameObject main = GameObject.FindGameObjectWithTag(Constants.MAIN_TAG);
		gameCtrl = main.GetComponent<GameController2>();
		guiCtrl = main.GetComponent<GuiController2>();
		missionDefinition = mission.GetComponent<MissionDefinition>();
	}

	void OnEnable() {
        // A one-time mission already completed turns its marker off each time it is enabled.
        if (missionDefinition.oneTimeMission && (PlayerPrefs.HasKey("Mission" + missionDefinition.num + "Complete")))
        {
            gameObject.SetActive(false);
            return;
        }

        // restoring the inclusion of the visible mesh
		GetComponent<MeshRenderer>().enabled = true;
		foreach(Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == Constants.PLAYER_TAG) {
			// turning off the visible mesh
			GetComponent<MeshRenderer>().enabled = false;
			// Turn off the visible contents of the child objects
			foreach(Transform child in transform){
				child.gameObject.SetActive(false);
			}

			gameCtrl.OnMissionPointTriggered(mission);

			// Displays mission on the interface
			guiCtrl.ShowMissionPanel(missionDefinition.picture, missionDefinition.brief, missionDefinition.rewardMoney);
		}
	}

	void OnTriggerExit(Collider other) {
		// Visuals come back on leaving only in free ride; a started mission keeps the marker
		// hidden until the markers are disabled.
		if (other.gameObject.tag == Constants.PLAYER_TAG && gameCtrl.gamestate == Gamestate.FreeRide) {
			// restoring the inclusion of the visible mesh
			GetComponent<MeshRenderer>().enabled = true;
			// restoring the inclusion of the visible content of child objects
			foreach(Transform child in transform){
				child.gameObject.SetActive(true);
			}
		}
	}
}
