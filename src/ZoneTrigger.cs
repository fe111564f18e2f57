using UnityEngine;

/// <summary>
/// A zone of a mission (a monument, the lost dog): tells the mission above it when the player car is inside.
/// </summary>
public class ZoneTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == Constants.PLAYER_TAG) {
			SendMessageUpwards("Triggered", true, SendMessageOptions.RequireReceiver);
			SendMessageUpwards("ColliderGO", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == Constants.PLAYER_TAG) {
			SendMessageUpwards("Triggered", false, SendMessageOptions.RequireReceiver);
		}
	}
}
