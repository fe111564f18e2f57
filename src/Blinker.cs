using UnityEngine;

/// <summary>
/// The police lights: while on, they take turns every interval seconds of game time.
/// </summary>
public class Blinker : MonoBehaviour {

	public GameObject[] lights;
	public float interval = 0.3f;

	bool blinking;
	int curLight;
	float time;

	public void OnOff() {
		blinking = !blinking;
		if(!blinking) {
			Stop();
		}
	}

	public void Stop() {
		blinking = false;
		foreach(GameObject item in lights) {
			item.SetActive(false);
		}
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
