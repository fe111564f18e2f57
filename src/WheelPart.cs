/*
 * Fits a copy of wheelPart at every mount point on the first selection and afterwards only toggles
 * those copies. If installedParts is already filled in the inspector, those are toggled and no
 * copies are made.
 */
using UnityEngine;

public class WheelPart : MonoBehaviour {
	
	public Transform wheelPart;	
	public Transform[] mountPoints;	
	public Vector3[] rotation;
	
	public Transform[] installedParts;
	
	void OnBtnPart(bool selected) {
		if(selected == true) {
			ShowTuningPart();
		} else {
			HideTuningPart();
		}
	}
	
	void HideTuningPart() {
		if(installedParts.Length > 0) {
			foreach(Transform item in installedParts) {
				item.gameObject.SetActive(false);
			}
		}
	}
	
	void ShowTuningPart() {
		if(installedParts.Length > 0) {
			foreach(Transform item in installedParts) {
				item.gameObject.SetActive(true);
			}
		} else {
			installedParts = new Transform[mountPoints.Length];
			for(int i = 0; i < mountPoints.Length; i++) {
				// rotation[i] is an Euler offset in degrees applied on top of mount point i's
				// rotation, so rotation needs at least as many entries as mountPoints.
				installedParts[i] = Instantiate(wheelPart, mountPoints[i].position, mountPoints[i].rotation * Quaternion.Euler(rotation[i])) as Transform;
				// Parenting to the mount point makes each copy follow it.
				installedParts[i].SetParent(mountPoints[i]);
				// Only the copy and its direct children get layer 9.
				installedParts[i].gameObject.layer = 9;
				if(installedParts[i].transform.childCount > 0) {
					foreach(Transform item in installedParts[i]) {
						item.gameObject.layer = 9;
					}
				}
			}
		}
	}
}
