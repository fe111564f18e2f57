using UnityEngine;
using System.Collections;
using UnityEngine.UI;       // for Text
using DG.Tweening;          //  ŕńęîěěĺíňčňü

public class GuiController2 : MonoBehaviour {

    public Text message;                    // display of text messages about the mission
    public Button actionBtn;
    public GameObject pauseGui;
    public GameObject missionGui;           // panel of mission on the minimap

    // panel with information about the mission
    public Image missionPicture;
    public Text missionBrief;
    public Text missionMoney;
       
    //"Horn" button
    public GameObject hornBtn;
    // "Sirena" button
    public GameObject sirenaBtn;
    //  screen fade
    public GameObject fade;


    // minimap control buttons
    public GameObject controlGUI1;
    public GameObject controlGUI2;
    public GameObject controlGUI3;
    [HideInInspector]
    public GameObject controlGUICurrent;

    public GameObject selectControl;

    //Button "Skip"
    public GameObject btnSkipMission;

	void Start () 
    {
        message.text = string.Empty;

        actionBtn.gameObject.SetActive(false);
        pauseGui.SetActive(false);
        missionGui.SetActive(false);
        fade.SetActive(false);
        hornBtn.SetActive(false);
        sirenaBtn.SetActive(false);
	}

    void Update() 
    {
	
	}

    // start coroutine display of information messages on the screen
    public void ShowMessage(string msg)
    {
        // A newer message stops the earlier one's fade and clear, so it is shown for its full time.
        StopCoroutine("ShowMessageCoroutine");
        message.DOKill();
        message.DOFade(1, 0);
        StartCoroutine("ShowMessageCoroutine", msg);
    }

    IEnumerator ShowMessageCoroutine(string msg)
    {
        message.text = msg;
        yield return new WaitForSeconds(4);
        // Shown 4 seconds, faded over 1, then cleared and turned opaque again at once for the next
        // message.
        message.DOFade(0, 1);       
        yield return new WaitForSeconds(1);
        message.text = string.Empty;
        message.DOFade(1, 0);
    }

    // hide IU game when pause
    public void Pause(bool pause)
    {
        pauseGui.SetActive(pause);
        // Before a control type is chosen, pause hides the control selection panel instead.
        if (controlGUICurrent)
        {
            controlGUICurrent.SetActive(!pause);
        }
        else
        {
            selectControl.SetActive(!pause);         
        }
    }

    // show the panel of mission at the beginning of the mission on the minimap
    public void ShowMissionPanel(Sprite picture, string brief, int money)
    {
        missionGui.SetActive(true);
        // Needs controlGUICurrent set by SetControlType; before that this throws.
        controlGUICurrent.SetActive(false);

        missionPicture.sprite = picture;
        missionBrief.text = brief;
        missionMoney.text = money.ToString();
    }

    // set the minimap control
    private void SetControlType(int type)
    {
        // Types 0 to 2 pick a control layout; -1 shows the selection panel again; other values do
        // nothing.
        switch (type)
        {
            case 0:
                controlGUICurrent = controlGUI1;
                controlGUICurrent.SetActive(true);
                selectControl.SetActive(false);
                break;
            case 1:
                controlGUICurrent = controlGUI2;
                controlGUICurrent.SetActive(true);
                selectControl.SetActive(false);
                break;
            case 2:
                controlGUICurrent = controlGUI3;
                controlGUICurrent.SetActive(true);
                selectControl.SetActive(false);
                break;
            case -1:
                selectControl.SetActive(true);
                break;
        }
    }
}
