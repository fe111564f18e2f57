/*
 * Runs a taxi job: pick up a passenger at one random spot and drop them at another. MissionStarted
 * draws one index into the paired points1/points2 lists. It puts the car marker at the pickup
 * point and spawns a random passenger prefab at the matching points2 entry. The first button press
 * honks and lets Update walk the passenger toward the marker, then hides the passenger and picks a
 * destination. The second press calls DoFinish, which shows the passenger again at the
 * destination's paired point, and completes the mission; passengerSeated chooses which branch a
 * press takes.
 */
using UnityEngine;
using System.Collections;

public class Mission_02 : Mission {
    public Sprite hornBtnPic;
    public Sprite doorBtnPic;
    
    public GameObject[] passengers;
    public RuntimeAnimatorController animatorController;
    
    private GameObject passengerGO;
    private bool passengerSeated;
    private bool passengerWalk;
    public float passengerWalkSpeed = 1f;

    public void MissionEnded(){
        carStuffs.taxiSign.SetActive(false);
    }

	private void MissionStarted(){
        InitPoints();
        
        carStuffs.taxiSign.SetActive(true);

        guiCtrl.actionBtn.image.sprite = hornBtnPic;
        
        passengerSeated = false;

        int ip = Random.Range(0, points1.Count);
        curPoint1 = points1[ip];
        curPoint2 = points2[ip];

        // Removing both entries keeps the two lists aligned by index and stops this pickup from
        // being drawn again.
        points1.Remove(curPoint1);
        points2.Remove(curPoint2);

        if(!carPointGO)
            InstantiateCarPointGO();

        SetCarPointTransform(curPoint1);
        carPointGO.transform.SetParent(transform);

        // Drops any passenger left from an earlier run before spawning a new one.
        if(passengerGO)
            Destroy(passengerGO);
        passengerGO = (GameObject)Instantiate(passengers[Random.Range(0, passengers.Length)], curPoint2.position, curPoint2.rotation);
        passengerGO.transform.SetParent(transform);
        passengerGO.GetComponent<Animator>().runtimeAnimatorController = animatorController;

        gameCtrl.navigator.SetActive(true);
        gameCtrl.navigator.GetComponent<Navigator>().target = carPointGO.transform;
	}

    private void StopCar(){
        gameCtrl.StopCar();
        guiCtrl.actionBtn.gameObject.SetActive(true);
    }
    
    private void Update(){
        if(passengerWalk){
            float speed = passengerWalkSpeed * Time.deltaTime;
            // Moves on the ground plane only: the target takes the marker's X and Z but keeps the
            // passenger's own Y. At speed 1 and 60 frames per second, each frame covers about
            // 0.017 units.
            passengerGO.transform.position = Vector3.MoveTowards(passengerGO.transform.position, new Vector3(carPointGO.transform.position.x, passengerGO.transform.position.y, carPointGO.transform.position.z), speed);
        }
    }

    private IEnumerator OnBtnAction(){
        if(!passengerSeated){
            carStuffs.Horn();

            passengerGO.GetComponent<Animator>().SetFloat("speed", 0.012f);
            passengerWalk = true;

            yield return new WaitForSeconds(1f);

            guiCtrl.fade.SetActive(true);
            
            yield return new WaitForSeconds(1f);

            carStuffs.DoorClap();

            passengerGO.SetActive(false);
            guiCtrl.actionBtn.gameObject.SetActive(false);

            guiCtrl.actionBtn.image.sprite = doorBtnPic;

            gameCtrl.EnableCar();

            // Uses the same index into both lists, so curPoint2 is the spot paired with the
            // destination, and DoFinish places the passenger there.
            int curPoint1Num = Random.Range(0, points1.Count);
        
            curPoint1 = points1[curPoint1Num];
            curPoint2 = points2[curPoint1Num];

            SetCarPointTransform(curPoint1);

            passengerSeated = true;
            // Stops Update from moving the now-hidden passenger.
            passengerWalk = false;
        }else{
            yield return new WaitForSeconds(0.12f);

            guiCtrl.fade.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            carStuffs.DoorClap();

            yield return new WaitForSeconds(0.5f);

            DoFinish();

            yield return new WaitForSeconds(1f);

            gameCtrl.MissionCompleted(5f);
        }
    }

    public void DoFinish(){
        passengerGO.SetActive(true);
        passengerGO.transform.position = curPoint2.position;
        passengerGO.transform.rotation = curPoint2.rotation;

        carPointGO.SetActive(false);
        guiCtrl.actionBtn.gameObject.SetActive(false);

        gameCtrl.navigator.SetActive(false);
    }
}
