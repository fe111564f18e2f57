/*
 * Paints a car's colorable parts and drives the color picker. Start paints with the inspector
 * color, then tints and shows one button per palette entry. SetColor(int) and the random
 * SetColor() change carColor and repaint. A material passed to SetMaterial only shows on the next
 * repaint, and only when runeShader is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSetting : MonoBehaviour {

	public Material carMaterial;
	public Color carColor;
	public Transform[] colorableParts;
	public Color[] carColors;
	public Transform[] colorBtns;
	
	[Range(0,1)]
	public float btnOpacity;
	
	public bool runeShader;
	
	int newColor, oldColor;
	bool firstPaint = true;

	void Start() {
		PaintCar();
		SetColorButtons();
	}
	
	void PaintCar() {
		// Reading renderer.material gives each renderer its own material instance, so the color
		// set here leaves the shared carMaterial asset unchanged.
		foreach(Transform item in colorableParts) {
			if(item.renderer) {
				if(runeShader) {
					item.renderer.material.SetColor("_CarColor", carColor);
				} else {
					item.renderer.material = carMaterial;
					item.renderer.material.SetColor("_Color", carColor);
				}
			}
		}
	}
	
	void SetColorButtons() {
		for(int i = 0; i < colorBtns.Length; i++) {
			if(colorBtns[i] != null) {
				if(i < carColors.Length) {
					colorBtns[i].gameObject.SetActive(true);
					// Alpha always comes from btnOpacity, never from the palette, and buttons past
					// the palette's length are hidden; null slots are skipped.
					colorBtns[i].GetComponent<Image>().color = new Color(carColors[i].r, carColors[i].g, carColors[i].b, btnOpacity);
				} else {
					colorBtns[i].gameObject.SetActive(false);
				}
			}
		}
	}

	public void SetColor(int num) {
		carColor = carColors[num];
		PaintCar();
	}
	
	public void SetMaterial(Material mat) {
		carMaterial = mat;
	}
	
	public void SetColor() {		
		oldColor = newColor;
		// Random.Range with ints excludes the upper bound, so this yields a valid palette index;
		// oldColor keeps the previous draw even when that draw led to a random color.
		newColor = Random.Range(0, carColors.Length);
		if(firstPaint == true) {
			carColor = carColors[newColor];
		} else {
			// With 4 palette colors, drawing 2 right after a previous 2 gives a random opaque RGB
			// color instead; the very first call always takes a palette color.
			if(newColor == oldColor) {
				carColor = new Color(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), 1.0f);
			} else {
				carColor = carColors[newColor];
			}
		}
		PaintCar();
		firstPaint = false;
	}
}
