using UnityEngine;

/// <summary>
/// The police lights and the siren: while on, the siren sounds and the lights take turns every interval seconds of
/// game time. Both stop when the police object turns off.
/// </summary>
public class Blinker : MonoBehaviour {

	public GameObject[] lights;
	public AudioSource sirenaSound;
	public float interval = 0.3f;

	bool blinking;
	int curLight;
	float time;

	public void OnOff() {
		blinking = !blinking;
		if(blinking) {
			sirenaSound.Play();
		} else {
			Stop();
		}
	}

	public void Stop() {
		blinking = false;
		sirenaSound.Stop();
		foreach(GameObject item in lights) {
			item.SetActive(false);
		}
	}

	void OnDisable() {
		Stop();
	}

	void Update() {
		if(blinking) {
			time += Time.deltaTime;
			if(time >= interval) {
				time = 0;
				curLight = (curLight + 1) % lights.Length;
			}
			for(int i = 0; i < lights.Length; i++) {
				lights[i].SetActive(i == curLight);
			}
		}
	}
}
