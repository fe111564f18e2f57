/*
 * Runs a pizza round: draws a set of random drop-off points and completes once each has been
 * served in order. deliveredCount indexes checkpoints and moves the marker on each button press,
 * and summaryCount fixes the total.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Mission_06 : Mission {
    public Sprite pizzaBtnPic;

    List<Transform> checkpoints = new List<Transform>();
    
    private int deliveredCount;
    private int summaryCount;

	private void MissionStarted(){
        InitPoints();

        deliveredCount = 0;
        summaryCount = 0;

        carStuffs.pizzaSign.SetActive(true);

        guiCtrl.actionBtn.image.sprite = pizzaBtnPic;

        checkpoints.Clear();
        // The bound is drawn again on every check, as 6, 7 or 8, so the loop runs at least six and
        // at most eight times; removing each pick from points1 keeps the picks distinct.
        for(int i=0; i< Random.Range(6, 9); i++){
            Transform ckpt = points1[Random.Range(0, points1.Count)];
            checkpoints.Add(ckpt);
            points1.Remove(ckpt);
        }

        if(!carPointGO)
            InstantiateCarPointGO();

        SetCarPointTransform(checkpoints[deliveredCount]);
        carPointGO.transform.SetParent(transform);

        gameCtrl.navigator.SetActive(true);
        gameCtrl.navigator.GetComponent<Navigator>().target = carPointGO.transform;

        // The total is taken after the loop, so the progress message uses the number actually
        // drawn.
        summaryCount = checkpoints.Count;
	}

    public void MissionEnded(){
        carStuffs.pizzaSign.SetActive(false);
    }

    private void StopCar(){
        gameCtrl.StopCar();
        guiCtrl.actionBtn.gameObject.SetActive(true);
    }

    private IEnumerator OnBtnAction(){
        yield return new WaitForSeconds(0.21f);

        guiCtrl.fade.SetActive(true);
        
        yield return new WaitForSeconds(1f);
        
        guiCtrl.actionBtn.gameObject.SetActive(false);

        gameCtrl.EnableCar();
        
        // Counts before comparing: with seven stops, the seventh press makes the count 7, which is
        // not below 7, so the mission finishes.
        if(++deliveredCount < summaryCount){
            guiCtrl.ShowMessage(deliveredCount + "  of  " + summaryCount + "  pizza  delivered");
            SetCarPointTransform(checkpoints[deliveredCount]);
        }else{
            DoFinish();
            yield return new WaitForSeconds(1f);
            gameCtrl.MissionCompleted();
        }
    }

    public void DoFinish(){
        carPointGO.SetActive(false);
        gameCtrl.navigator.SetActive(false);
    }
}
