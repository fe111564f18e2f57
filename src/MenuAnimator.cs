using UnityEngine;

// extari object – rotating image

public class MenuAnimator : MonoBehaviour {

    /// <summary>
    /// Not used in Start or Update.
    /// </summary>
    public UnityEngine.UI.Image img;
    
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

 
     
	}
}
