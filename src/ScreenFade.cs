using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Each time the fade is turned on, the screen stays black for blackTime, so the missions' cuts happen behind it,
/// then fades out and the fade turns itself off.
/// </summary>
public class ScreenFade : MonoBehaviour {

	public float blackTime = 1.25f;
	public float fadeTime = 1f;

	Image fadeImage;

	void Awake() {
		fadeImage = GetComponent<Image>();
	}

	void OnEnable() {
		fadeImage.color = Color.black;
		Invoke("FadeOut", blackTime);
	}

	// A fade turned off early (as the game does at start) drops its pending steps.
	void OnDisable() {
		CancelInvoke();
	}

	void FadeOut() {
		fadeImage.DOFade(0, fadeTime);
		Invoke("FadeOff", fadeTime);
	}

	void FadeOff() {
		gameObject.SetActive(false);
	}
}
