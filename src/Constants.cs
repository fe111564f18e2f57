using UnityEngine;

/// <summary>
/// PlayerPrefs keys, scene names, tags and links shared by the scenes.
/// </summary>
public static class Constants {

	public const string SELECTED_CAR_PREF = "SelectedCar";
	public const string OPEN_CAR_PREF = "OpenCar";
	public const string INSTALLED_PARTS_PREF = "InstalledParts";
	public const string CAR_COLOR_PREF = "CarColor";
	public const string SCENE_TO_LOAD_PREF = "SceneToLoad";

	public const string MENU_SCENE = "Menu";
	public const string LOAD_SCENE = "Loading";
	public const string GAME_SCENE = "Game";
	public const string GARAGE_SCENE = "Garage";

	public const string PLAYER_TAG = "Player";
	public const string MAIN_TAG = "MAIN";

	// Resource name of each car, in the order of the garage's carList; the index is the selected car.
	public static readonly string[] carName = { "Car_01", "Car_02", "Car_03" };

	// Time scale while paused.
	public const float FREEZE_TIME = 0f;

	public const string VK_LINK = "https://vk.com/";
	public const string FB_LINK = "https://www.facebook.com/";
}
