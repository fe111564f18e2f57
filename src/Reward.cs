using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a mission's reward as "+N", credits it and hides itself again after showTime seconds.
/// </summary>
public class Reward : MonoBehaviour {

	public float showTime = 3f;

	Text rewardText;
	PlayerMoney money;

	void Awake() {
		rewardText = GetComponent<Text>();
		money = FindObjectOfType<PlayerMoney>();
	}

	public void SetRewardValue(int value) {
		rewardText.text = "+" + value;
		money.AddMoney(value, true);
		CancelInvoke("Hide");
		Invoke("Hide", showTime);
	}

	void Hide() {
		gameObject.SetActive(false);
	}
}
