using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base for missions: waypoint lists and a single check point object moved from point to point.
/// </summary>
public class Mission : MonoBehaviour {

    public GameObject carPointPrefab;
    // coordinate Y check point
    public float carPointPosY;

    //  collections reference points for the car and for the player
    public Transform points1Container;
    public Transform points2Container;

    protected Transform curPoint1;         // current dot mission
    protected Transform curPoint2;         // point ending mission
    protected GameObject carPointGO;       // check point

    protected GuiController2 guiCtrl;
    protected GameController2 gameCtrl;
    protected CarStuffs carStuffs;            // car points

    protected List<Transform> points1 = new List<Transform>();        // waypointy dla vozila
    protected List<Transform> points2 = new List<Transform>();        // waypointy for vehicle

    void Awake()
    {
        // links for reference
        guiCtrl = GameObject.FindGameObjectWithTag(Constants.MAIN_TAG).GetComponent<GuiController2>();
        gameCtrl = GameObject.FindGameObjectWithTag(Constants.MAIN_TAG).GetComponent<GameController2>();
        // Only the first object tagged as player is found, at Awake time.
        carStuffs = GameObject.FindGameObjectWithTag(Constants.PLAYER_TAG).GetComponent<CarStuffs>();
    }

    protected void InitPoints()
    {
        // Children are read in hierarchy order, which sets the waypoint order.
        if (points1Container)     
        {
            // loading coordinates points from the transform in the collection
            points1.Clear();
            foreach (Transform point in points1Container)
            {
                points1.Add(point);
            }
        }
 
        if (points2Container)      // waypointy
        {
            // loading coordinates points from the transform in the collection
            points2.Clear();
            foreach (Transform point in points2Container)        
            {
                points2.Add(point);
            }
        }

    }

    protected void InstantiateCarPointGO()
    {
        carPointGO = (GameObject)Instantiate(carPointPrefab, Vector3.zero, Quaternion.identity);     // ďĺđâ. - along three axes
    }

    protected void SetCarPointTransform(Transform point)
    {        
        // Turned off while moved so it is re-enabled at the new place and its OnEnable runs again.
        carPointGO.SetActive(false);           // switched off for correct movement
        // Height comes from carPointPosY, not from the point, so every check point sits at one
        // height.
        carPointGO.transform.position = new Vector3(point.position.x, carPointPosY, point.position.z);
        carPointGO.transform.rotation = point.rotation;
        carPointGO.SetActive(true);
    }
}
