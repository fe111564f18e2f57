using UnityEngine;

public class MainMenuController : MonoBehaviour {

    public string bundleIdentifier;
    public GameObject exitDlg;                          // Confirmation window when exit program
    public GameObject tryOurGamesBtn;


	void Start()
    {
        // Without an AdsManager the button keeps its scene state.
        if (AdsManager.Instance)
        {
            if (AdsManager.Instance.market == Market.GooglePlay)
            {
                tryOurGamesBtn.SetActive(true);
            }
            else
            {
                tryOurGamesBtn.SetActive(false);
            }
        }
    }

	void Update () 
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBtnExit();
        }
	}

    // "Gameplay" button
	public void OnBtnPlay()
    {
		// Go to Main Scene
		PlayerPrefs.SetString (Constants.SCENE_TO_LOAD_PREF, Constants.GAME_SCENE); 
		Application.LoadLevel (Constants.LOAD_SCENE);

	}


    // « Other games » – click the main menu
	public void OnBtnMore()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowMoreGames();
        }

    }

    // "Rate" 

    public void OnBtnRate()
    {

        // Both parts test the same thing; a null identifier would pass and open the link with an
        // empty id.
        if (bundleIdentifier != string.Empty && !bundleIdentifier.Equals(string.Empty))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + bundleIdentifier);
        }
        else 
        {
            Debug.Log("Google Play Game Link not defined");

        }
        
    }

	// sent by Level.OnBtnLevel: opens that level through the loading scene
	public void OnBtnLevelPressed(GameObject level)
    {
		PlayerPrefs.SetString (Constants.SCENE_TO_LOAD_PREF, level.GetComponent<Level>().levelName);
		Application.LoadLevel (Constants.LOAD_SCENE);
	}

	public void OnBtnGarage()
    {
		// переход на нужную сцену
		PlayerPrefs.SetString (Constants.SCENE_TO_LOAD_PREF, Constants.GARAGE_SCENE);
		Application.LoadLevel (Constants.LOAD_SCENE);
	}

    //"Exit"
    public void OnBtnExit()
    {
        exitDlg.SetActive(true);
    }

    public void OnBtnExitYes()
    {
        Application.Quit();
    }

	//not used at this moment
	public void OnBtnFreeRide()
    {
	}


    // Link to vkontakte group
    public void OnBtnJoin()
    {
        Application.OpenURL(Constants.VK_LINK);
    }

    // Link to FB group
    public void OnBtnJoin2()
    {
        Application.OpenURL(Constants.FB_LINK);
    }

}
