using UnityEngine;

/// <summary>
/// The arrow that turns to face the mission's target every frame.
/// </summary>
public class Navigator : MonoBehaviour {

	public Transform target;

	void Update() {
		if(target) {
			transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
		}
	}
}
