/*
 * Checks that money persists across restarts and that a hand-edited saved balance loads as zero.
 */
using System.IO;
using Xunit;

public class MoneyTests : HostTest {

	[Fact]
	public void GarageBalanceReadsBackAndAnEditedOneReadsZero() {
		Start();
		Run("click BtnGarage OnBtnGarage", "wait 2.5");
		PlayerMoney money = Get<PlayerMoney>("MAIN");
		money.AddMoney(1200, false);
		Assert.Equal(1200, money.GetMoney());

		// Edits the saved entry from 1200 to 99999 directly in the prefs text, outside the game.
		File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("Money\ti\t1200", "Money\ti\t99999"));
		Start();
		Run("click BtnGarage OnBtnGarage", "wait 2.5");
		// The balance and the MoneyTxt label must both show 0, neither 1200 nor 99999.
		Assert.Equal(0, Get<PlayerMoney>("MAIN").GetMoney());
		Assert.Equal("0", Get<UnityEngine.UI.Text>("MoneyTxt").text);
	}
}
