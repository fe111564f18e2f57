using UnityEngine;

/// <summary>
/// The player's balance, kept in PlayerPrefs with its Md5Sum; a balance whose sum does not match reads 0.
/// </summary>
public class PlayerMoney : MonoBehaviour {

	const string MONEY_PREF = "Money";

	GarageGUIController guiController;

	void Awake() {
		guiController = GetComponent<GarageGUIController>();
	}

	void Start() {
		if(guiController) {
			guiController.ShowMoney(GetMoney().ToString());
		}
	}

	public int GetMoney() {
		int money = PlayerPrefs.GetInt(MONEY_PREF, 0);
		if(PlayerPrefs.GetString(Utilities.moneyVerifyField) != Utilities.Md5Sum(money.ToString())) {
			return 0;
		}
		return money;
	}

	/// <summary>
	/// A negative value spends. Unless silent, the garage shows the new balance, green for a gain, red for a spend.
	/// </summary>
	public void AddMoney(int value, bool silent) {
		int money = GetMoney() + value;
		PlayerPrefs.SetInt(MONEY_PREF, money);
		PlayerPrefs.SetString(Utilities.moneyVerifyField, Utilities.Md5Sum(money.ToString()));
		if(!silent && guiController) {
			guiController.ShowMoney(money.ToString(), value >= 0 ? Color.green : Color.red);
		}
	}
}
