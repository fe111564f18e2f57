using UnityEngine;

public class CarLocked : MonoBehaviour {

	public bool carLocked;
	public int carPrice;
	public int carIndex;		// index in the garage's carList and in Constants.carName
}
