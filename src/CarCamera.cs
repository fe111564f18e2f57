using UnityEngine;

/// <summary>
/// Follows its target car (the player's car unless told otherwise) at offset, looking at it.
/// </summary>
public class CarCamera : MonoBehaviour {

	public Transform target;
	public Vector3 offset = new Vector3(0, 3, -6);

	void Start() {
		if(!target) {
			target = GameObject.FindGameObjectWithTag(Constants.PLAYER_TAG).transform;
		}
	}

	public void SetTarget(Transform newTarget) {
		target = newTarget;
	}

	void LateUpdate() {
		if(target) {
			transform.position = target.position + target.rotation * offset;
			transform.LookAt(target);
		}
	}
}
