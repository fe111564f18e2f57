using UnityEngine;

public class LevelLoader : MonoBehaviour {

	// upload level after time delay
	// levelLoader = true
	public bool readLevelFromPrefs = false;

	// download levels
	public string levelName;
	// Delay
	public float delay;

    float time = 0;
    float emergencyTime = 30;

	void Start () {
		// LoadLevel runs once after delay unless WaitAds(true) cancels it first.
		Invoke ("LoadLevel", delay);
	}

	void LoadLevel(){
	

		if (!readLevelFromPrefs) 
		{ 
			// Download level by name
			Application.LoadLevel (levelName);
		}	
		else
		{
			// Download level from PlayerPrefs
			levelName = PlayerPrefs.GetString(Constants.SCENE_TO_LOAD_PREF);
			// The scene name comes from the pref written by the menu or restart before they open
			// the loading scene.
			Application.LoadLevel(levelName);
		}

	}

    // Ads showing - wait
	public void WaitAds(bool wait)
	{
		if (wait) 
		{
			CancelInvoke ("LoadLevel");
		}
		else
		{
			LoadLevel();
		}
	}

    void Update()
    {
        // if it's too long then load

        time += Time.deltaTime;

        // After 30 seconds LoadLevel runs every frame until the scene changes, even while ads are
        // waited for.
        if (time > emergencyTime)
        {
            LoadLevel();
        }

    }
}
