using UnityEngine;

/// <summary>
/// One tuning category of a car, laid out Car/holder/Category/Part.
/// </summary>
public class CarPartCategory : MonoBehaviour {

	public int carPartCategoryIndex;
	public CommonPart[] parts;
}
