using UnityEngine;

/// <summary>
/// What a player car carries: the police lights and the signs (off at start), its sounds, and the repair of its
/// meshes back to the shape they had when the car was spawned.
/// </summary>
public class CarStuffs : MonoBehaviour {

	public GameObject police;
	public GameObject taxiSign;
	public GameObject pizzaSign;

	public AudioSource hornSound;
	public AudioSource policeHornSound;
	public AudioSource doorClapSound;

	MeshFilter[] meshes;
	Vector3[][] spawnShape;

	void Awake() {
		meshes = GetComponentsInChildren<MeshFilter>();
		spawnShape = new Vector3[meshes.Length][];
		for(int i = 0; i < meshes.Length; i++) {
			spawnShape[i] = (Vector3[])meshes[i].mesh.vertices.Clone();
		}
	}

	public void Horn() {
		hornSound.Play();
	}

	public void PoliceHorn() {
		policeHornSound.Play();
	}

	public void DoorClap() {
		doorClapSound.Play();
	}

	// The blinker plays the siren with its lights.
	public void Sirena() {
		police.GetComponent<Blinker>().OnOff();
	}

	public void RepairCar() {
		for(int i = 0; i < meshes.Length; i++) {
			if(meshes[i]) {
				meshes[i].mesh.vertices = (Vector3[])spawnShape[i].Clone();
			}
		}
	}
}
