using UnityEngine;

/// <summary>
/// A mission's check point: the player car entering it sends message to the mission above it
/// (CheckpointCollected for the race, StopCar for the others). The race shows the way with one sign a Direction.
/// </summary>
public class Checkpoint2 : MonoBehaviour {

	public string message = "StopCar";
	public GameObject[] signs;		// in the order of Direction

	public void SetSignDirection(Direction dir) {
		for(int i = 0; i < signs.Length; i++) {
			signs[i].SetActive(i == (int)dir);
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == Constants.PLAYER_TAG) {
			SendMessageUpwards(message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
