using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Each time the fade is turned on, the screen goes black and fades out again, then the fade turns itself off.
/// </summary>
public class ScreenFade : MonoBehaviour {

	public float fadeTime = 1f;

	Image fadeImage;

	void Awake() {
		fadeImage = GetComponent<Image>();
	}

	void OnEnable() {
		fadeImage.color = Color.black;
		fadeImage.DOFade(0, fadeTime);
		Invoke("FadeOff", fadeTime);
	}

	void FadeOff() {
		gameObject.SetActive(false);
	}
}
