/*
 * Data tag read by TuningController: category, the index matched against the chosen part, and the
 * menu icon.
 */
using UnityEngine;

public class CommonPart : MonoBehaviour {
	
	public CarPartCategories carPartCategoryName;
	public int carPartIndex;
	public Sprite carPartIcon;
	
	void Start() {
	
	}
	
	void Update() {
	
	}
}
