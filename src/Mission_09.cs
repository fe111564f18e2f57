/*
 * Runs a pickup and drop-off mission: the car marker goes to points1[ip] and the dude object to
 * the paired points2 entry. taked picks the OnBtnAction branch. The first press hides the dude and
 * sends the marker and navigator to friendHome; the second press calls DoFinish and completes the
 * mission.
 */
using UnityEngine;
using System.Collections;

public class Mission_09 : Mission {
    public Sprite doorBtnPic;

    public GameObject dude;

    public Transform friendHome;

    bool taked;

	private void MissionStarted(){
        InitPoints();

        taked = false;

        // Points stay in the lists, so the same pair can be drawn on every run.
        int ip = Random.Range(0, points1.Count);
        curPoint2 = points2[ip];
        curPoint1 = points1[ip];
        
        if(!carPointGO)
            InstantiateCarPointGO();

        SetCarPointTransform(curPoint1);
        carPointGO.transform.SetParent(transform);

        // The dude is a scene object that is moved and shown on each run rather than spawned.
        dude.transform.position = curPoint2.position;
        dude.transform.rotation = curPoint2.rotation;
        dude.SetActive(true);

        guiCtrl.actionBtn.image.sprite = doorBtnPic;
        guiCtrl.actionBtn.gameObject.SetActive(false);

        guiCtrl.ShowMessage("find  friend  in  city");
	}

    /// <summary>
    /// Empty; nothing needs undoing when this mission ends.
    /// </summary>
    public void MissionEnded(){
    }

    private void StopCar(){
        gameCtrl.StopCar();
        guiCtrl.actionBtn.gameObject.SetActive(true);
    }

    private IEnumerator OnBtnAction(){
        if(!taked){
            yield return new WaitForSeconds(1f);

            guiCtrl.fade.SetActive(true);
            
            yield return new WaitForSeconds(0.5f);

            carStuffs.DoorClap();

            dude.SetActive(false);

            yield return new WaitForSeconds(0.5f);

            guiCtrl.actionBtn.gameObject.SetActive(false);

            gameCtrl.EnableCar();

            SetCarPointTransform(friendHome);

            // The navigator is switched on only after the pickup; before it, the player finds the
            // marker without it.
            gameCtrl.navigator.SetActive(true);
            gameCtrl.navigator.GetComponent<Navigator>().target = carPointGO.transform;

            guiCtrl.ShowMessage("deliver  them  to  the  home");

            taked = true;
        }else{
            yield return new WaitForSeconds(0.21f);

            guiCtrl.fade.SetActive(true);
            
            yield return new WaitForSeconds(0.5f);

            carStuffs.DoorClap();

            DoFinish();

            yield return new WaitForSeconds(0.5f);

            gameCtrl.MissionCompleted();
        }
    }

    public void DoFinish(){
        guiCtrl.actionBtn.gameObject.SetActive(false);

        gameCtrl.navigator.SetActive(false);
        carPointGO.SetActive(false);
    }
}
