/*
 * Runs a three-stage job: free a retro car from a container, drive it to the service point to
 * restore its look, then deliver it. MissionStarted spawns a random car at points2[ip], frozen and
 * turned. It places both container objects over the car with the open one shown, and sets the
 * marker at the paired points1 entry. OnBtnAction takes the branch chosen by carHijacked and
 * carPainted, and StopCar freezes whichever car is being driven at that stage. DoFinish returns
 * control and the camera to the player's car, shows the closed container and destroys the stolen
 * car.
 */
using UnityEngine;
using System.Collections;

public class Mission_04 : Mission {
    public Sprite doorBtnPic;
    public Sprite paintBtnPic;

    public Transform carServicePoint;

    public GameObject[] carsForHijack;

    GameObject carForHijack;

    bool carHijacked;
    bool carPainted;

    /// <summary>
    /// Applied to the car in the restore stage, before SetColor(1).
    /// </summary>
    public Material newCarMaterial;

    /// <summary>
    /// Scene objects that are moved on each run rather than spawned; only one of the two is shown
    /// at a time.
    /// </summary>
    public GameObject closedContainer;
    public GameObject openedContainer;

	private void MissionStarted(){
        InitPoints();

        carHijacked = false;
        carPainted = false;

        int ip = Random.Range(0, points1.Count);
        curPoint2 = points2[ip];
        curPoint1 = points1[ip];
        points1.Remove(curPoint1);

        if(!carPointGO)
            InstantiateCarPointGO();

        SetCarPointTransform(curPoint1);
        carPointGO.transform.SetParent(transform);

        carForHijack = (GameObject)Instantiate(carsForHijack[Random.Range(0, carsForHijack.Length)], curPoint2.position, curPoint2.rotation);
        carForHijack.transform.SetParent(transform);

        // Kinematic, so physics does not move the car until the theft branch sets this back to
        // false.
        carForHijack.GetComponent<Rigidbody>().isKinematic = true;

        carForHijack.SendMessage("ReadUserInput", false);

        carForHijack.GetComponent<ColorSetting>().SetColor(0);

        // Turns the car 90 degrees in place about the world up axis through its own position, so
        // it stays on its spawn point.
        carForHijack.transform.RotateAround(carForHijack.transform.position, Vector3.up, 90);

        guiCtrl.actionBtn.image.sprite = doorBtnPic;

        gameCtrl.navigator.SetActive(true);
        gameCtrl.navigator.GetComponent<Navigator>().target = carPointGO.transform;

        guiCtrl.ShowMessage("Find  retro  car");

        // Both containers take the car's X and Z, a fixed height of 1.5 and the spawn point's
        // rotation.
        closedContainer.transform.position = new Vector3(curPoint2.position.x, 1.5f, curPoint2.position.z);
        closedContainer.transform.rotation = curPoint2.rotation;

        openedContainer.transform.position = new Vector3(curPoint2.position.x, 1.5f, curPoint2.position.z);
        openedContainer.transform.rotation = curPoint2.rotation;

        // The open container shows while the car waits; DoFinish swaps it for the closed one.
        closedContainer.SetActive(false);
        openedContainer.SetActive(true);
	}

    private void StopCar(){
        if(!carHijacked){
            gameCtrl.StopCar();
            gameCtrl.curCar.SendMessage("ReadUserInput", false);
            gameCtrl.curCar.SendMessage("LightsOn", false);
        }else{
            // Frozen the same way as at spawn; the restore branch unfreezes it after the door
            // opens.
            Rigidbody rb = carForHijack.GetComponent<Rigidbody>();
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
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

            gameCtrl.cam.SendMessage("SetTarget", carForHijack.transform);

            SetCarPointTransform(carServicePoint);

            guiCtrl.actionBtn.gameObject.SetActive(false);

            guiCtrl.actionBtn.image.sprite = paintBtnPic;

            carHijacked = true;

            guiCtrl.ShowMessage("Restore  car");
        }else if(!carPainted){
            yield return new WaitForSeconds(0.12f);

            gameCtrl.CloseServiceDoor();

            yield return new WaitForSeconds(1f);

            // The material is set first, then colour index 1, in contrast to index 0 at spawn.
            carForHijack.GetComponent<ColorSetting>().SetMaterial(newCarMaterial);
            carForHijack.GetComponent<ColorSetting>().SetColor(1);

            yield return new WaitForSeconds(1f);
            gameCtrl.OpenServiceDoor();

            carForHijack.GetComponent<Rigidbody>().isKinematic = false;

            carForHijack.SendMessage("ReadUserInput", true);
            carForHijack.SendMessage("LightsOn", true);

            // Drawn from points1 after the pickup entry was removed, so the delivery point cannot
            // be the pickup marker.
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

        // Resets the containers so the next run starts with the open one shown again.
        openedContainer.SetActive(false);
        closedContainer.SetActive(true);

        Destroy(carForHijack);
    }
}
