/*
 * Drives the garage scene. It steps through carList, shows one car at a time, and keeps lock and
 * selection state in PlayerPrefs. Each change of index goes through ShowCar, which hides every car
 * and shows the current one. ShowCar then refreshes the buy or select controls through
 * CheckCarLock and hands the car to TuningController. The chosen index is saved under
 * SELECTED_CAR_PREF, which GameController2.LoadCar reads to spawn the car, and each bought car is
 * recorded by index under OPEN_CAR_PREF.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarageController : MonoBehaviour {

    TuningController tuningCtrl;

    int curCarIndex;            // indicates currently chosen car. Car is chosen in the scroll menu
	int selCarIndex;			// the choice of the car to play
    GarageGUIController guiController;
    PlayerMoney money;            // Link to money script 
    
    /// <summary>
    /// Amount added each time FreeCoinsReward is called.
    /// </summary>
    public int freeCoinsReward = 1000;



    //       Collection of cars
    public List<GameObject> carList = new List<GameObject>();



	void Start() {

        guiController = GetComponent<GarageGUIController>();
        money = GetComponent<PlayerMoney>();

        // loading data
		selCarIndex = PlayerPrefs.GetInt(Constants.SELECTED_CAR_PREF, 0);
		// The browsing index starts on the saved choice, so the garage opens on the car that was
		// last selected.
		curCarIndex = selCarIndex;
        ShowCar(curCarIndex);

	}

	void Update() {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			OnBtnExit ();
		}
	}

    // exit button clicked

    public void OnBtnExit()
    {
        tuningCtrl.SaveConfig();
        Application.LoadLevel(Constants.MENU_SCENE);
    }

    // next button clicked

    public void OnBtnNext()
    {
        curCarIndex++;
        // Wraps around: with three cars, index 2 plus one reaches Count and becomes 0.
        if (curCarIndex == carList.Count)
        {
            curCarIndex = 0;
        }
        ShowCar(curCarIndex);
    }

    // prev button clicked

    public void OnBtnPrev()
    {
        curCarIndex--;
        // Wraps the other way: -1 becomes Count - 1, which is 2 for three cars.
        if (curCarIndex == -1)
        {
            curCarIndex = carList.Count - 1;
        }

        ShowCar(curCarIndex);
    }

    //    buy button clicked
    public void OnBtnBuy()
    {
        int car_price = carList[curCarIndex].GetComponent<CarLocked>().carPrice;
        // This step only opens a dialog, and the money is taken in PlayerBuyCar. A price equal to
        // the balance is enough.
        if (money.GetMoney() >= car_price)
        {
            guiController.ShowDialogBuying();
        }
        else
        {
            guiController.ShowDialogNoMoney();
        }
    }

    // Get more Coins - click Reward button
    public void FreeCoinsReward()
    {
        money.AddMoney(freeCoinsReward, false);
    }

    public void OnBtnFreeCoins()
    {
        guiController.ShowDialogFreeCoins();
    }

    public void OnBtnShowRewardedVideo()
    {
        // ShowAdsReward returning false means no video is shown, so the no-video dialog opens
        // instead.
        if (!AdsManager.Instance.ShowAdsReward())
        {
            guiController.ShowDialogNoVideo();
        }
    }

    public void OnBtnSelect()
    {
        selCarIndex = curCarIndex;
        // GameController2.LoadCar spawns the car from this key, and ShowCar then redraws the
        // select label.
        PlayerPrefs.SetInt(Constants.SELECTED_CAR_PREF, selCarIndex);
        ShowCar (curCarIndex);
    }

    /// <summary>
    /// CheckCarLock reads curCarIndex and not index, so callers pass curCarIndex. TuningController
    /// is looked up on first use.
    /// </summary>
    void ShowCar (int index)
    {
        foreach (GameObject go in carList)
        {
            go.SetActive(false);
        }

        carList[index].SetActive(true);

        CheckCarLock();

        if(!tuningCtrl)
        {
            tuningCtrl = FindObjectOfType<TuningController>();
        }

        tuningCtrl.SetCurrentCar(carList[index].transform);

    }

    // if locked then blocked, and price

    void CheckCarLock()
    {
        CarLocked carLock = carList[curCarIndex].GetComponent<CarLocked>();

        if (carLock.carLocked)
        {

            // A car locked in the scene is unlocked once the key for its index is non-zero; for
            // the third car the key is OPEN_CAR_PREF followed by 2. After that the flag stays
            // false for the rest of the session.
            int carBought = PlayerPrefs.GetInt(Constants.OPEN_CAR_PREF + string.Empty + curCarIndex, 0);

            carLock.carLocked = carBought == 0;

        }

        if (carLock.carLocked)
        {
            guiController.CarLocked(true);
            guiController.SetPrice(carLock.carPrice);

        }

        else
        {
            guiController.CarLocked(false);
            CheckCarSelect();
        }
    }

    // the player chose this car?

    void CheckCarSelect()
    {
        if(curCarIndex == selCarIndex)
        {
            guiController.CarSelected(true);
        }
        else
        {
            guiController.CarSelected(false);
        }
    }


    // purchase of the machine
    public void PlayerBuyCar()
    {
        int car_price = carList[curCarIndex].GetComponent<CarLocked>().carPrice;

        // The price is taken away by adding its negative.
        money.AddMoney(-car_price, false);

        // The purchase is stored under the same key that CheckCarLock reads, and ShowCar then
        // redraws the controls as unlocked.
        PlayerPrefs.SetInt(Constants.OPEN_CAR_PREF + string.Empty + curCarIndex, 1);

        carList[curCarIndex].GetComponent<CarLocked>().carLocked = false;

        ShowCar(curCarIndex);
    }

    public Transform GetCarTransform()
    {
        return carList[curCarIndex].transform;
    }
}
