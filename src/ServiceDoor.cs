using UnityEngine;

/// <summary>
/// The service's door: the closed door is shown while a car is repainted inside.
/// </summary>
public class ServiceDoor : MonoBehaviour {

	public GameObject closedDoor;

	public void CloseServiceDoor() {
		closedDoor.SetActive(true);
	}

	public void OpenServiceDoor() {
		closedDoor.SetActive(false);
	}
}
