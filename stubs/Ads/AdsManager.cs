// Stand-in for the ad service, not the service itself: it shows no ad and has no rewarded video; it only
// logs what the game asks for. It is compiled into the game because it uses the game's enums.
using UnityEngine;

public class AdsManager : MonoBehaviour {

	public static AdsManager Instance;

	public Market market;

	void Awake() {
		if (Instance && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ShowAds(Location location) {
		Debug.Log("Ads: no ad shown at " + location);
	}

	/// <summary>There is no rewarded video, so this is always false.</summary>
	public bool ShowAdsReward() {
		return false;
	}

	public void ShowMoreGames() {
		Debug.Log("Ads: more games");
	}
}
