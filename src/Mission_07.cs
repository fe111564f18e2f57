/*
 * Runs a search mission: every child of this object is a target, and the mission completes when
 * the button has been used as many times as there are children. Triggered shows or hides the
 * button, and ColliderGO records which target the next press should hide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mission_07 : Mission {
    public Sprite photoCamBtnPic;

    List<Transform> checkpoints = new List<Transform>();

    private int findedCount;
    private int summaryCount;

    private GameObject colliderGO;

    private void MissionStarted() {
        checkpoints.Clear();
        findedCount = 0;
        // Reactivates children hidden in an earlier run so that all of them count again.
        foreach(Transform ckpt in transform) {
            ckpt.gameObject.SetActive(true);
            checkpoints.Add(ckpt);
        }

        summaryCount = checkpoints.Count;

        guiCtrl.ShowMessage("find  dice  monuments  in  city");

        guiCtrl.actionBtn.image.sprite = photoCamBtnPic;
    }

    private void Triggered(bool triggered){
        guiCtrl.actionBtn.gameObject.SetActive(triggered);    
    }

    private void ColliderGO(GameObject go){
        colliderGO = go;
    }

    private IEnumerator OnBtnAction(){
        yield return new WaitForSeconds(0.21f);

        guiCtrl.fade.SetActive(true);

        yield return new WaitForSeconds(1f);

        guiCtrl.actionBtn.gameObject.SetActive(false);

        // Hides the target and clears the reference until ColliderGO is called again.
        colliderGO.SetActive(false);
        colliderGO = null;

        guiCtrl.ShowMessage(++findedCount + "  of  " + summaryCount + "  dice  finded");

        // Completes only on the press that makes the count equal the number of children.
        if(findedCount == summaryCount){
            yield return new WaitForSeconds(1f);
            gameCtrl.MissionCompleted();
        }
    }

    public void DoFinish() {
    }
}
