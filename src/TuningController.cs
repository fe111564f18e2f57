/*
 * Runs the tuning menu for one car at a time and keeps its choices in PlayerPrefs, keyed by car
 * index. LoadConfig replays each saved part through OnBtnCategory and OnBtnPart, then applies the
 * saved or a newly randomized color. Only after that does initComplete let OnBtnPart record
 * choices into installedPartsInt, which SaveConfig writes back when SetCurrentCar switches cars.
 * Parts react through OnBtnPart and PaintPart messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class TuningController: MonoBehaviour {

	public Transform categoriesPanel;
	public Transform partsPanel;
	public Transform colorPanel;

	public bool isGarage;	

	Transform[] partsCell;
	int curCategoryIndex = -1, curPartIndex = -1, prevCategoryIndex, prevPartIndex;
	Transform currentCar;
	bool changedCategory;
	string installedPartsStr;
	int[] installedPartsInt;
	
	public CarPartCategory[] usedCarPartCategories;
	public ColorSetting colorSetting;
	
	int carColorInt;
	int initColor = -1;
	int carIndex;
	bool initComplete;
	
	
	void Awake() {
		if(isGarage) {
			FillPartsCell();
			HidePartsCell();
		}
	}
	
	void Start() {
		if(!isGarage) {
			// Outside the garage, the player car is looked up after a delay of one frame's
			// deltaTime rather than during Start.
			Invoke("SetCurrentCarGame", Time.deltaTime);
		}
	}
	
	void FillPartsCell() {
		var i = 0;
		// Cells are kept in hierarchy order, and OnBtnCategory fills them from index 0 for each
		// category.
		partsCell = new Transform[partsPanel.childCount];
		foreach(Transform item in partsPanel) {
			partsCell[i++] = item;
		}
	}
	
	void HidePartsCell() {
		foreach(Transform item in partsPanel) {
			item.gameObject.SetActive(false);
		}
	}
	
	public void SetCurrentCar(Transform car) {
		// Saves the outgoing car before the reset; resetting initColor makes the first color
		// LoadConfig applies the one RestoreColor returns to.
		if(initComplete) {
			SaveConfig();
		}
		usedCarPartCategories = null;
		currentCar = car;
		initComplete = false;
		curCategoryIndex = curPartIndex = initColor = -1;
		// Locked cars get hidden panels and no config load, so initComplete stays false and the
		// next switch skips saving.
		if(car.GetComponent<CarLocked>().carLocked == false) {
			categoriesPanel.gameObject.SetActive(true);
			partsPanel.gameObject.SetActive(true);
			colorPanel.gameObject.SetActive(true);
			usedCarPartCategories = FindObjectsOfType<CarPartCategory>();
			colorSetting = FindObjectOfType<ColorSetting>();
			carIndex = car.GetComponent<CarLocked>().carIndex;
			LoadConfig();
		} else {
			categoriesPanel.gameObject.SetActive(false);
			partsPanel.gameObject.SetActive(false);
			colorPanel.gameObject.SetActive(false);
		}
	}
	
	void SetCurrentCarGame() {
		currentCar = GameObject.FindGameObjectWithTag(Constants.PLAYER_TAG).transform;
		usedCarPartCategories = FindObjectsOfType<CarPartCategory>();
		colorSetting = FindObjectOfType<ColorSetting>();
		if(PlayerPrefs.HasKey(Constants.SELECTED_CAR_PREF)) {
			carIndex = PlayerPrefs.GetInt(Constants.SELECTED_CAR_PREF);
		}
		LoadConfig();
	}
	
	public void OnBtnCategory(int num) {
		prevCategoryIndex = curCategoryIndex;
		curCategoryIndex = num;
		// Only a change of category acts here, and changedCategory then forces the next OnBtnPart
		// to reapply even if the part index is the same.
		if (prevCategoryIndex != num) {
			if(isGarage) {
				HidePartsCell();
				changedCategory = true;
				var i = 0;
				foreach(CarPartCategory item in usedCarPartCategories) {
					if (item.carPartCategoryIndex == num) {
						foreach(CommonPart partItem in item.parts) {
							partsCell[i].gameObject.SetActive(true);
							partsCell[i++].GetComponent<Image>().sprite = partItem.carPartIcon;
						}
						break;
					}
				}
			} else {
				changedCategory = true;
			}
		}
	}
	
	public void OnBtnPart(int num) {
		prevPartIndex = curPartIndex;
		curPartIndex = num;
		if (prevPartIndex != num || changedCategory == true) {
			if(initComplete) {
				// Skipped while LoadConfig replays saved choices, because initComplete is still
				// false then.
				installedPartsInt[curCategoryIndex] = curPartIndex;
			}
			foreach(CarPartCategory item in usedCarPartCategories) {
				if (item.carPartCategoryIndex == curCategoryIndex) {
					// An index past the category's part count falls back to part 0.
					if(curPartIndex >= item.parts.Length) {
						curPartIndex = 0;
					}
					foreach(CommonPart partItem in item.parts) {
						if(partItem.carPartIndex == curPartIndex) {
							// Plain SendMessage requires a receiver, so each CommonPart object
							// needs an OnBtnPart handler or Unity logs an error.
							partItem.SendMessage("OnBtnPart", true);
						} else {
							partItem.SendMessage("OnBtnPart", false);
						}
					}
				}
			}
			changedCategory = false;
		}
	}
	
	public void RestoreColor() {
		OnBtnColor(initColor);
	}
	
	public void OnBtnColor(int num) {
		if(initColor == -1) {
			initColor = num;
		}
		colorSetting.SetColor(num);
		foreach(CarPartCategory category in usedCarPartCategories) {
			foreach(CommonPart part in category.parts) {
				part.SendMessage("PaintPart", SendMessageOptions.DontRequireReceiver);
			}
		}
		carColorInt = num;
	}
	
	public void LoadConfig() {
		// One digit per category, each 0–9; for example, "120000000" puts part 1 in category 0,
		// part 2 in category 1 and part 0 elsewhere. Digits beyond the number of categories are
		// parsed but not applied.
		installedPartsStr = PlayerPrefs.GetString(Constants.INSTALLED_PARTS_PREF + carIndex, "000000000");
		installedPartsInt = new int[installedPartsStr.Length];
		for(int i = 0; i < installedPartsStr.Length; i++) {
			installedPartsInt[i] = int.Parse(installedPartsStr[i].ToString());
			if(i < usedCarPartCategories.Length) {
				OnBtnCategory(i);
				OnBtnPart(installedPartsInt[i]);
			}
		}
		// A car with no saved color gets a random palette index, stored at once so the next load
		// keeps it.
		carColorInt = Random.Range(0, colorSetting.carColors.Length);
		if(PlayerPrefs.HasKey(Constants.CAR_COLOR_PREF + carIndex)) {
			carColorInt = PlayerPrefs.GetInt(Constants.CAR_COLOR_PREF + carIndex);
		} else {
			PlayerPrefs.SetInt(Constants.CAR_COLOR_PREF + carIndex, carColorInt);
		}
		if(colorSetting.carColors.Length > 0) {
			OnBtnColor(carColorInt);
		}
		OnBtnCategory(0);
		initComplete = true;
	}
	
	public void SaveConfig() {
		// Rebuilds the digit string from installedPartsInt, keeping the length of the loaded
		// string.
		string[] arrayStr = new string[installedPartsStr.Length];
		for(int i = 0; i < installedPartsStr.Length; i++) {
			arrayStr[i] = installedPartsInt[i].ToString();
		}
		installedPartsStr = string.Join(string.Empty, arrayStr);
		PlayerPrefs.SetString(Constants.INSTALLED_PARTS_PREF + carIndex, installedPartsStr);
		PlayerPrefs.SetInt(Constants.CAR_COLOR_PREF + carIndex, carColorInt);
	}
}
