/*
 * Runs a three-stage car theft: reach a parked car, drive it to the service point for a repaint,
 * then deliver it. MissionStarted spawns a random car at points2[ip] with its input and lights
 * off, and sets the marker at the paired points1 entry. Each button press runs the OnBtnAction
 * branch chosen by carHijacked and carPainted. StopCar halts whichever car the player is driving
 * at that stage. DoFinish hands control and the camera back to the player's own car and destroys
 * the stolen one.
 */
using UnityEngine;
using System.Collections;

public class Mission_03 : Mission {
    public Sprite doorBtnPic;
    public Sprite paintBtnPic;

    public Transform carServicePoint;

    public GameObject[] carsForHijack;
    
    private GameObject carForHijack;
    
    private bool carHijacked;
    private bool carPainted;

	private void MissionStarted(){
        InitPoints();

        carHijacked = false;
        carPainted = false;

        int ip = Random.Range(0, points1.Count);
        curPoint2 = points2[ip];
        curPoint1 = points1[ip];
        // Only points1 loses the entry, so the later delivery draw cannot land on the pickup
        // marker.
        points1.Remove(curPoint1);

        if(!carPointGO)
            InstantiateCarPointGO();

        SetCarPointTransform(curPoint1);
        carPointGO.transform.SetParent(transform);

        carForHijack = (GameObject)Instantiate(carsForHijack[Random.Range(0, carsForHijack.Length)], curPoint2.position, curPoint2.rotation);
        carForHijack.transform.SetParent(transform);
        carForHijack.SendMessage("ReadUserInput", false);
        carForHijack.SendMessage("LightsOn", false);
        // SetColor is called again after the repaint; what colour it picks is left to
        // ColorSetting.
        carForHijack.GetComponent<ColorSetting>().SetColor();

        guiCtrl.actionBtn.image.sprite = doorBtnPic;

        gameCtrl.navigator.SetActive(true);
        gameCtrl.navigator.GetComponent<Navigator>().target = carPointGO.transform;

        guiCtrl.ShowMessage("Find  luxury  car");
	}

    private void StopCar(){
        // Before the theft the player drives their own car; afterwards they drive carForHijack, so
        // that car is the one frozen.
        if(!carHijacked){
            gameCtrl.StopCar();
            gameCtrl.curCar.SendMessage("ReadUserInput", false);
            gameCtrl.curCar.SendMessage("LightsOn", false);
        }else{
            Rigidbody rb = carForHijack.GetComponent<Rigidbody>();
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            // Zeroing both velocities and making the body kinematic keeps the car from drifting
            // while the button waits; the theft and paint branches set isKinematic back to false.
            rb.isKinematic = true;

            carForHijack.SendMessage("ReadUserInput", false);
            carForHijack.SendMessage("LightsOn", false);
        }

        guiCtrl.actionBtn.gameObject.SetActive(true);
    }

    private IEnumerator OnBtnAction(){
        if(!carHijacked){
            yield return new WaitForSeconds(0.12f);

            guiCtrl.fade.SetActive(true);

            yield return new WaitForSeconds(1f);
          
            carStuffs.DoorClap();

            carForHijack.SendMessage("ReadUserInput", true);
            carForHijack.SendMessage("LightsOn", true);
            
            carForHijack.GetComponent<Rigidbody>().isKinematic = false;
            
            // The camera follows the stolen car from here until DoFinish points it back.
            gameCtrl.cam.SendMessage("SetTarget", carForHijack.transform);

            SetCarPointTransform(carServicePoint);

            guiCtrl.actionBtn.gameObject.SetActive(false);

            guiCtrl.actionBtn.image.sprite = paintBtnPic;

            carHijacked = true;

            guiCtrl.ShowMessage("Repaint  car");
        }else if(!carPainted){
            yield return new WaitForSeconds(0.12f);

            // The door closes before the recolour and opens after it, with a one-second wait on
            // each side.
            gameCtrl.CloseServiceDoor();

            yield return new WaitForSeconds(1f);

            carForHijack.GetComponent<ColorSetting>().SetColor();

            yield return new WaitForSeconds(1f);

            gameCtrl.OpenServiceDoor();

            carForHijack.GetComponent<Rigidbody>().isKinematic = false;

            carForHijack.SendMessage("ReadUserInput", true);
            carForHijack.SendMessage("LightsOn", true);

            // The delivery target is drawn from what remains of points1.
            curPoint1 = points1[Random.Range(0, points1.Count)];
            SetCarPointTransform(curPoint1);

            guiCtrl.actionBtn.gameObject.SetActive(false);

            guiCtrl.actionBtn.image.sprite = doorBtnPic;

            carPainted = true;

            guiCtrl.ShowMessage("Deliver  car");
        }else{
            yield return new WaitForSeconds(0.12f);

            guiCtrl.fade.SetActive(true);

            yield return new WaitForSeconds(1f);

            DoFinish();

            yield return new WaitForSeconds(1f);

            gameCtrl.MissionCompleted();
        }
    }

    public void DoFinish(){
        gameCtrl.curCar.SendMessage("ReadUserInput", true);
        gameCtrl.curCar.SendMessage("LightsOn", true);

        gameCtrl.cam.SendMessage("SetTarget", gameCtrl.curCar.transform);
        gameCtrl.EnableCar();
        gameCtrl.OpenServiceDoor();

        carStuffs.DoorClap();

        carPointGO.SetActive(false);
        guiCtrl.actionBtn.gameObject.SetActive(false);

        gameCtrl.navigator.SetActive(false);

        // Destroyed last, after the camera and control have been moved off it.
        Destroy(carForHijack);
    }
}
