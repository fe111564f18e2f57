using UnityEngine;

/// <summary>
/// The "Camera" button's receiver: moves the car camera to its next view.
/// </summary>
public class CameraSwitch : MonoBehaviour {

	public CarCamera carCamera;
	public Vector3[] views;		// camera offsets from the car

	int curView;

	void ChangeCam() {
		curView = (curView + 1) % views.Length;
		carCamera.offset = views[curView];
	}
}
