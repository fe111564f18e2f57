/*
 * Shows the stock parts when this entry is selected and hides them when any other part of its
 * category is.
 */
using UnityEngine;

public class OriginalPart : MonoBehaviour {
	
	public Transform[] originalPart;
	
	void OnBtnPart(bool selected) {
		foreach(Transform part in originalPart) {
			part.gameObject.SetActive(selected);
		}
	}
}
