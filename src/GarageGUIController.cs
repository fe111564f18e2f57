/*
 * Shows and hides the garage buttons, labels and dialogs on command from GarageController, and
 * writes the money text, which can flash in a given color for one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GarageGUIController : MonoBehaviour {

    // Interface buttons enable/disable script

    public GameObject selectBtn;
    public GameObject selectLbl;

    public GameObject priceLbl;
    public GameObject buyBtn;
    public GameObject lockIcon;

    // windows

    public GameObject dialogBuying;
    public GameObject dialogNoMoney;
    public GameObject dialogNoVideo;
    public GameObject dialogFreeCoins;
    public Text moneyTxt;

    /// <summary>
    /// SetPrice puts this prefix before the number, so 1500 becomes "price : 1500".
    /// </summary>
    private string prefacePrice = "price : ";
    private Color moneyColor;

    void Awake()
    {
        // The starting color is saved so that ChangeColor can restore it after each flash.
        moneyColor = moneyTxt.color;
    }

    public void CarLocked(bool locked)
    {
        selectBtn.SetActive(!locked);
        // The selected label is always hidden here, and CheckCarSelect shows it again for an
        // unlocked car that is the chosen one.
        selectLbl.SetActive(false);

        priceLbl.SetActive(locked);
        buyBtn.SetActive(locked);
        lockIcon.SetActive(locked);
    }

    public void SetPrice(int price)
    {
        priceLbl.GetComponent<Text>().text = prefacePrice + price;
    }

    public void CarSelected(bool selected)
    {
        // The select button and the selected label are always opposite.
        selectBtn.SetActive(!selected);
        selectLbl.SetActive(selected);
    }

    // general functions for windows 

    public void ShowDialogBuying ()
    {
        dialogBuying.SetActive(true);
    }

    public void ShowDialogNoMoney()
    {
        dialogNoMoney.SetActive(true);
    }

    public void ShowDialogNoVideo()
    {
        dialogNoVideo.SetActive(true);
    }

    public void ShowDialogFreeCoins()
    {
        dialogFreeCoins.SetActive(true);
    }


    //  Showing the total money
    public void ShowMoney(string message)
    {
        moneyTxt.text = message;
    }

    public void ShowMoney(string message, Color clr)
    {
        moneyTxt.text = message;
        // A newer change shows its color for a full second; the text then gets its own color back.
        StopCoroutine("ChangeColor");
        StartCoroutine("ChangeColor", clr);
    }

    /// <summary>
    /// Sets the flash color, waits one second of scaled time, and then restores the color saved in
    /// Awake.
    /// </summary>
    IEnumerator ChangeColor(Color clr)
    {
        moneyTxt.color = clr;

        yield return new WaitForSeconds(1f);

        moneyTxt.color = moneyColor;
    }
}
