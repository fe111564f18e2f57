/*
 * Runs a two-stage mission: reach the dog object, then drive to home. finded selects the branch of
 * OnBtnAction. The first press hides the dog, shows home and aims the navigator at it; the second
 * press finishes and completes the mission. Triggered and StopCar both show the action button.
 */
using System.Collections;
using UnityEngine;

public class Mission_08 : Mission {
    public Sprite dogBtnPic;
    public Sprite doorBtnPic;

    public GameObject dog;
    public GameObject home;

    private bool finded;

    private void MissionStarted() {
        guiCtrl.ShowMessage("Find  lost  dog");

        finded = false;
        dog.SetActive(true);

        guiCtrl.actionBtn.image.sprite = dogBtnPic;

        // Home stays hidden until the dog is picked up, so it cannot be reached first.
        home.SetActive(false);
    }

    private void Triggered(bool triggered){
        guiCtrl.actionBtn.gameObject.SetActive(triggered);
    }

    private void StopCar(){
        gameCtrl.StopCar();
        guiCtrl.actionBtn.gameObject.SetActive(true);
    }

    private IEnumerator OnBtnAction() {
        if(!finded){
            yield return new WaitForSeconds(0.21f);

            guiCtrl.fade.SetActive(true);

            yield return new WaitForSeconds(1f);

            guiCtrl.actionBtn.gameObject.SetActive(false);

            dog.SetActive(false);

            guiCtrl.ShowMessage("deliver  a  pet  to  home");

            guiCtrl.actionBtn.image.sprite = doorBtnPic;

            home.SetActive(true);

            gameCtrl.navigator.SetActive(true);
            // Aims straight at home rather than at a car marker, which this mission does not use.
            gameCtrl.navigator.GetComponent<Navigator>().target = home.transform;

            finded = true;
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

    public void DoFinish() {
        guiCtrl.actionBtn.gameObject.SetActive(false);

        gameCtrl.navigator.SetActive(false);
    }
}
