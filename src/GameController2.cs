/*
 * Runs the driving scene. It spawns the chosen car, switches between free ride and a mission, and
 * handles pause and the on-screen buttons. A MissionPoint trigger calls OnMissionPointTriggered,
 * which stores the mission, stops the car and opens the mission panel. Apply then starts the
 * mission, and MissionCompleted, TimeIsOut or OnBtnSkipMission end it and return to free ride.
 * gamestate and currentMission carry the state between these steps, and the steps after the
 * trigger read currentMission. StopCar freezes the car after a delay, and EnableCar can cancel
 * that delay.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GameController2 : MonoBehaviour {

    public Transform startPoint;
    public Countdown countdown;		// Ńńűëęŕ íŕ ńęđčďň Countdown
    public Timer timer;               // Ńńűëęŕ íŕ ńęđčďň Timer	
    public Reward reward;
    public PlayerMoney money;
    public GameObject navigator;
    public GameObject cam;
    public ServiceDoor serviceDoor;
    /// <summary>
    /// Set by LoadCar in Awake, so the car exists before any Start method runs.
    /// </summary>
    [HideInInspector]
    public GameObject curCar;                   // űáđŕííŕ˙ ěŕříčíŕ

    GuiController2 guiCtrl;                     // intarface
    /// <summary>
    /// Only SetPause toggles this, and it decides both the audio pause and Time.timeScale.
    /// </summary>
    bool isPause = false;                       // ôëŕă "ďŕóçŕ" 
    /// <summary>
    /// FreeRide from Awake, Mission only after OnBtnApplyMissionGui, and back to FreeRide when a
    /// mission completes, fails or is skipped. MissionPoint reads it to decide whether to restore
    /// its mesh when the car leaves.
    /// </summary>
    [HideInInspector]
    public Gamestate gamestate;             	// ňĺęóůčé ńňŕňóń čăđű "ěčńńč˙-ńâîáîäíŕ˙ çîíŕ"

    /// <summary>
    /// Cooldown flag for ResetCar. Each reset sets it, and CarReset clears it one second later, so
    /// a reset can happen at most once per second.
    /// </summary>
    bool carReset = false;

    /// <summary>
    /// Filled once in Start. FindObjectsOfType returns only active objects, so a point that is
    /// inactive at that moment is never hidden or restored here.
    /// </summary>
    MissionPoint[] missionPoints;
    /// <summary>
    /// Set by OnMissionPointTriggered and cleared by OnBtnQuitMissionGui or DisableMission.
    /// </summary>
    GameObject currentMission = null;           // ńŕěŕ ňĺęóůŕ˙ ěčńńč˙

    void Awake()
    {
        LoadCar();                              // çŕăđóćŕĺě âűáđŕííóţ ěŕříčíó
        guiCtrl = GetComponent<GuiController2>();
        gamestate = Gamestate.FreeRide;
    }

    void Start()
    {
        missionPoints = FindObjectsOfType<MissionPoint>();

        // The countdown, timer and reward stay off until a timed mission is applied or a mission
        // completes.
        countdown.enabled = false;
        timer.enabled = false;
        reward.enabled = false;
        reward.gameObject.SetActive(false);
        navigator.SetActive(false);

        // AudioListener.pause is static and outlives a scene load, so a pause left over from the
        // previous scene is cleared here.
        AudioListener.pause = false;

        currentMission = null;
    }

    void Update()
    {
        // íŕĺěń âűçîâŕ ďŕóçű ń ęëŕâčűň Escape
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SetPause();
        }
    }

    // ďŕóçŕ
    public void SetPause()
    {
        // The toggle is ignored while the mission panel is open, because that panel keeps audio
        // paused and the car stopped by itself.
        if (!guiCtrl.missionGui.activeSelf)
        {
            isPause = !isPause;
            AudioListener.pause = isPause;
            guiCtrl.Pause(isPause);		// çŕěîđîçęŕ čăđű íŕ âđĺě˙ ďŕóçű

            // Skip is offered only while a mission is running.
            if (gamestate == Gamestate.Mission)
            {
                guiCtrl.btnSkipMission.SetActive(true);
            }
            else
            {
                guiCtrl.btnSkipMission.SetActive(false);
            }

            if (isPause)
            {
                // Time.timeScale also scales WaitForSeconds, so waits such as the one in
                // SetKinematic stretch while the game is paused.
                Time.timeScale = Constants.FREEZE_TIME;
            }
            else
            {
                Time.timeScale = 1.0f;
            }
        }
    }

    void LoadCar()
    {
        // Falls back to index 0 when no car was chosen in the garage. The index picks a name in
        // Constants.carName, which Resources.Load turns into a prefab.
        int carIndex = PlayerPrefs.GetInt(Constants.SELECTED_CAR_PREF, 0);
        curCar = (GameObject)Instantiate(Resources.Load(Constants.carName[carIndex]), startPoint.position, startPoint.rotation);
        curCar.SetActive(true);
    }

    //"ďĺđĺçŕăđóçęŕ" óđîâí˙ ďî íŕćŕňčţ íŕ ęíîďęó
    public void OnBtnRestart()
    {
        // timeScale is global and survives a scene load, so it is set back to 1 in case this is
        // pressed while the game is paused.
        Time.timeScale = 1.0f;
        // The current scene name is stored under the key that LevelLoader reads when
        // readLevelFromPrefs is set, and then the loading scene is opened.
        PlayerPrefs.SetString(Constants.SCENE_TO_LOAD_PREF, Application.loadedLevelName);
        Application.LoadLevel(Constants.LOAD_SCENE);
    }

    //çŕăđóçęŕ ăëŕâíîăî ěĺíţ ďî íŕćŕňčţ íŕ ęíîďęó
    public void OnBtnMenu()
    {
        // Same timeScale reset as in OnBtnRestart, done before going to the menu scene.
        Time.timeScale = 1.0f;
        Application.LoadLevel(Constants.MENU_SCENE);
    }

    //ďđîäîëćčňü čăđó ďî íŕćŕňčţ íŕ ęíîďęó
    public void OnBtnContinue()
    {
        // Continue depends on SetPause being a toggle, so it unpauses only when the game is
        // paused.
        SetPause();
    }

    // Close mission panel
    public void OnBtnQuitMissionGui()
    {
        // Undoes OnMissionPointTriggered without starting the mission: audio comes back, the car
        // is released, the controls are shown and the mission is forgotten.
        AudioListener.pause = false;
        EnableCar();
        guiCtrl.missionGui.SetActive(false);
        guiCtrl.controlGUICurrent.SetActive(true);
        currentMission = null;
    }

    //"ńňîď" ěŕříčíŕ
    public void StopCar()
    {
        // Velocity and spin are zeroed at once, but the car becomes kinematic only after the delay
        // in SetKinematic.
        Rigidbody rb = curCar.GetComponent<Rigidbody>();
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;

        // Started by name so that EnableCar can cancel it with StopCoroutine and the same name.
        StartCoroutine("SetKinematic");
    }

    IEnumerator SetKinematic()
    {
        yield return new WaitForSeconds(1.2f);
        Rigidbody playerCarRigidbody = curCar.GetComponent<Rigidbody>();
        playerCarRigidbody.isKinematic = true;
    }

    //"ďóńę" ěŕříčíű
    public void EnableCar()
    {
        // Cancelling first keeps a pending SetKinematic from freezing the car again up to 1.2
        // seconds after it was released.
        StopCoroutine("SetKinematic");
        Rigidbody rb = curCar.GetComponent<Rigidbody>();
        rb.isKinematic = false;
    }


    // "Apply" button
    public void OnBtnApplyMissionGui()
    {
        AudioListener.pause = false;
        EnableCar();
        gamestate = Gamestate.Mission;
        guiCtrl.missionGui.SetActive(false);
        guiCtrl.controlGUICurrent.SetActive(true);
        // Every mission point is hidden for the length of the mission, and DisableMission shows
        // them again.
        foreach (MissionPoint mp in missionPoints)
        {
            mp.gameObject.SetActive(false);
        }
        currentMission.SetActive(true);
        // With RequireReceiver, Unity logs an error if no component on the mission handles
        // MissionStarted.
        currentMission.SendMessage("MissionStarted", SendMessageOptions.RequireReceiver);

        // A timeToWin of zero or less means an untimed mission with no countdown and no timer. For
        // a value of 60, the timer is loaded with 60 and the countdown is turned on, while the
        // timer itself is enabled later in StartRace.
        if (currentMission.GetComponent<MissionDefinition>().timeToWin > 0)
        {
            countdown.enabled = true;
            timer.SetTime(currentMission.GetComponent<MissionDefinition>().timeToWin);
        }

    }


    // ďđîőîä ÷ĺđĺç ńňŕđňîâóţ ňî÷ęó
    public void OnMissionPointTriggered(GameObject mission)
    {
        // Called from MissionPoint.OnTriggerEnter. Apply, start and completion all read the
        // mission stored here.
        currentMission = mission;
        StopCar();
        guiCtrl.missionGui.SetActive(true);
        guiCtrl.controlGUICurrent.SetActive(false);
        // Audio stays paused until the panel is closed by Apply or Quit.
        AudioListener.pause = true;
    }


    // ńňŕđň ěčńńčč
    public void StartRace()
    {
        // Only timed missions swap the countdown for the running timer, and the car is released in
        // both cases.
        if (currentMission.GetComponent<MissionDefinition>().timeToWin > 0)
        {
            countdown.enabled = false;
            timer.enabled = true;
        }

        EnableCar();
    }

    //"Action"
    public void OnBtnAction()
    {
        // The Action button is forwarded to any current mission. In free ride it also repairs the
        // car and hides itself.
        if (currentMission)
        {
            currentMission.SendMessage("OnBtnAction");
        }

        if (gamestate == Gamestate.FreeRide) // ęëŕâčřŕ *Action* čńďîëüçóĺňń˙ č â ěčńńčč
        {
            guiCtrl.actionBtn.gameObject.SetActive(false);
            curCar.GetComponent<CarStuffs>().RepairCar();
        }
    }

    //îęîí÷čë ďđîőîćäĺíčĺ ěčńńčč
    public void MissionCompleted(float delay = 0)
    {
        // The delay is passed on to DisableMission, so the mission object stays active that many
        // seconds before the points return.
        guiCtrl.ShowMessage("Completed");
        gamestate = Gamestate.FreeRide;
        timer.enabled = false;
        timer.HideTimer();
        reward.enabled = true;
        reward.gameObject.SetActive(true);
        reward.SetRewardValue(currentMission.GetComponent<MissionDefinition>().rewardMoney);

        if (currentMission.GetComponent<MissionDefinition>().oneTimeMission)
        {
            // For a one-time mission with num 3, this writes the key Mission3Complete, which
            // MissionPoint.OnEnable checks to keep that point hidden.
            PlayerPrefs.SetInt("Mission" + currentMission.GetComponent<MissionDefinition>().num + "Complete", 1);
        }

        StartCoroutine("DisableMission", delay);

        if (currentMission)
        {
            currentMission.SendMessage("MissionEnded", SendMessageOptions.RequireReceiver);
        }

        EnableCar();

        // show ads
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowAds(Location.MissionEnd);
        }
    }

    /// <summary>
    /// Re-enabling the points runs MissionPoint.OnEnable, which switches completed one-time points
    /// off again.
    /// </summary>
    IEnumerator DisableMission(float delay)
    {
        yield return new WaitForSeconds(delay);
        foreach (MissionPoint mp in missionPoints)
        {
            mp.gameObject.SetActive(true);
        }
        currentMission.SetActive(false);
        currentMission = null;
    }


    //âđĺě˙ ěčńńčč âűříëî
    public void TimeIsOut()
    {
        guiCtrl.ShowMessage("Mission  Failed");
        SetStateFreeRide();
    }

    /// <summary>
    /// Shared ending for a timeout and a skip. Unlike MissionCompleted, it gives no reward, and it
    /// also turns the countdown off.
    /// </summary>
    void SetStateFreeRide()
    {
        gamestate = Gamestate.FreeRide;
        countdown.enabled = false;
        timer.enabled = false;
        timer.HideTimer();

        // Even with 0 seconds, the coroutine yields before clearing currentMission, so the
        // MissionEnded message below still reaches the mission.
        StartCoroutine("DisableMission", 0f);

        if (currentMission)
        {
            currentMission.SendMessage("MissionEnded", SendMessageOptions.RequireReceiver);
        }

        EnableCar();

        // show ads
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowAds(Location.MissionEnd);
        }
    }

    //Çŕęđűâŕĺě ńĺđâčńíóţ äâĺđü - ëčáî ěčńńč˙ çŕęîí÷čëŕńü, ëčáî ěčńńč˙ ďđŕ˙ëŕńü
    public void CloseServiceDoor()
    {
        serviceDoor.CloseServiceDoor();
    }


    //Îňęđűâŕĺě ńĺđâčńíóţ äâĺđü - ěčńńč˙ ďđŕ˙ëŕ
    public void OpenServiceDoor()
    {    
        serviceDoor.OpenServiceDoor();
    }

    //"Sirena"
    public void OnBtnSirena()
    {
        curCar.GetComponent<CarStuffs>().Sirena();
    }

    //"Horn"
    public void OnBtnHorn()
    {
        // Which horn plays depends on whether the car's police object is active.
        if (curCar.GetComponent<CarStuffs>().police.activeSelf)
        {
            curCar.GetComponent<CarStuffs>().PoliceHorn();
        }
        else
        {
            curCar.GetComponent<CarStuffs>().Horn();
        }
    }

    //  Can we show ads now?
    public bool CanShowAds()
    {
        // Ads are allowed in free ride and in untimed missions, and a timed mission blocks them.
        if (gamestate == Gamestate.FreeRide)
        {
            return true;
        }

        if (gamestate == Gamestate.Mission && currentMission.GetComponent<MissionDefinition>().timeToWin <= 0)
        {
            return true;
        }

        return false;
    }

    //  "Camera" button
    public void ChangeCamera()
    {
        // With the default options, Unity logs an error if no component on this GameObject handles
        // ChangeCam.
        SendMessage("ChangeCam");
    }


    //  "Rewind" button
    public void ResetCar()
    {
        if (!carReset)
        {
            // A non-kinematic car is lifted one unit on each axis and stood upright, keeping only
            // its heading: Euler angles (30, 90, 10) become (0, 90, 0).
            if (!curCar.GetComponent<Rigidbody>().isKinematic) // flying mass
            {
                curCar.transform.position += Vector3.one;
                curCar.transform.rotation = Quaternion.Euler(0, curCar.transform.eulerAngles.y, 0);

            }
            else // no flying
            {
                // When curCar is kinematic, every Player-tagged object that is not kinematic gets
                // the same lift and levelling instead.
                GameObject[] playerCar = GameObject.FindGameObjectsWithTag(Constants.PLAYER_TAG);
                foreach (GameObject pc in playerCar)
                {
                    if (!pc.GetComponent<Rigidbody>().isKinematic)
                    {
                        pc.transform.position += Vector3.one;
                        pc.transform.rotation = Quaternion.Euler(0, pc.transform.eulerAngles.y, 0);
                    }
                }
            }

            carReset = true;

            // Invoke counts scaled time, so the one-second cooldown is measured in game time.
            Invoke("CarReset", 1);
        }
    }

    void CarReset()
    {
        carReset = false;
    }

    //  "Skip" button
    public void OnBtnSkipMission()
    {
        // The Skip button is reached while paused, so this toggle unpauses the game before the
        // mission is ended.
        SetPause();

        guiCtrl.ShowMessage("Mission  Skipped");

        if (currentMission)
        {
            // The mission is told to finish before SetStateFreeRide sends it MissionEnded.
            currentMission.SendMessage("DoFinish", SendMessageOptions.RequireReceiver);
        }

        SetStateFreeRide();
    }
}
