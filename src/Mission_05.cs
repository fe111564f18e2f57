/*
 * Runs a police job: drive to a crowd, take the offenders and deliver them to policeDepartment.
 * MissionStarted switches on the police gear, the siren and horn buttons and a tuning colour. It
 * then marks the car point at points1[ip] and places the crowd at the paired points2 entry. The
 * first button press toggles the blinker, removes the crowd and retargets the marker and
 * navigator. The second press calls DoFinish, which restores the colour and stops the blinker, and
 * completes the mission; captured picks the branch in both StopCar and OnBtnAction.
 */
using UnityEngine;
using System.Collections;

public class Mission_05 : Mission {
    public Sprite policeBtnPic;
    public Sprite doorBtnPic;

    public Transform policeDepartment;

    GameObject crowdGO;
    public GameObject crowdPrefab;

    bool blinkerOn;
    bool captured;

	private void MissionStarted(){
        InitPoints();

        blinkerOn = false;
        captured = false;

        carStuffs.police.SetActive(true);

        guiCtrl.actionBtn.image.sprite = policeBtnPic;
        guiCtrl.actionBtn.gameObject.SetActive(false);

        guiCtrl.ShowMessage("find  offenders  in  city");

        // Points are not removed here, so the same pair can come up on every run.
        int ip = Random.Range(0, points1.Count);
        curPoint2 = points2[ip];
        curPoint1 = points1[ip];

        if(!carPointGO)
            InstantiateCarPointGO();

        SetCarPointTransform(curPoint1);
        carPointGO.transform.SetParent(transform);

        // The crowd is destroyed after capture, and a destroyed Unity object tests as false, so a
        // later run spawns a fresh one; otherwise the existing crowd is moved and shown.
        if(!crowdGO){
            crowdGO = (GameObject)Instantiate(crowdPrefab, curPoint2.position, curPoint2.rotation);
            crowdGO.transform.SetParent(transform);
        }else{
            crowdGO.transform.position = curPoint2.position;
            crowdGO.transform.rotation = curPoint2.rotation;
            crowdGO.SetActive(true);
        }

        guiCtrl.sirenaBtn.SetActive(true);
        guiCtrl.hornBtn.SetActive(true);

        // Paired with RestoreColor in DoFinish.
        Object.FindObjectOfType<TuningController>().OnBtnColor(1);
	}

    public void MissionEnded(){
        carStuffs.police.SetActive(false);

        guiCtrl.sirenaBtn.SetActive(false);
        guiCtrl.hornBtn.SetActive(false);
    }
	
    private void StopCar(){
        gameCtrl.StopCar();

        // After capture the button becomes the door; before it, the siren and horn buttons hide
        // and the blinker stops while the car waits.
        if(captured){
            guiCtrl.actionBtn.image.sprite = doorBtnPic;
        }else{
            guiCtrl.hornBtn.SetActive(false);
            guiCtrl.sirenaBtn.SetActive(false);

            carStuffs.police.GetComponent<Blinker>().Stop();
        }

        guiCtrl.actionBtn.gameObject.SetActive(true);
    }

    private IEnumerator OnBtnAction(){
        if(!captured){
            yield return new WaitForSeconds(0.21f);

            carStuffs.police.GetComponent<Blinker>().OnOff();

            yield return new WaitForSeconds(1f);

            guiCtrl.fade.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            carStuffs.DoorClap();

            yield return new WaitForSeconds(0.5f);
        
            guiCtrl.actionBtn.gameObject.SetActive(false);

            gameCtrl.EnableCar();

            guiCtrl.hornBtn.SetActive(true);
            guiCtrl.sirenaBtn.SetActive(true);

            Destroy(crowdGO);

            // The navigator is switched on only from here, once the offenders are aboard.
            SetCarPointTransform(policeDepartment);

            gameCtrl.navigator.SetActive(true);
            gameCtrl.navigator.GetComponent<Navigator>().target = carPointGO.transform;

            guiCtrl.ShowMessage("deliver  them  to  the  police  department");

            captured = true;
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

        Object.FindObjectOfType<TuningController>().RestoreColor();

        carStuffs.police.GetComponent<Blinker>().Stop();
    }
}
