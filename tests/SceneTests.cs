/*
 * Runs the example's scenes under xUnit and checks what the scripts leave behind: prefs, price and
 * egg texts, bar widths, the active scene, the turret's angle, the spawned blueberries and the
 * tutorial objects. xUnit builds a new instance for every test, so the constructor deletes the
 * prefs file and resets the clock before each one. Program.Store and Program.Game clear the
 * scene's object list before they build anything. Input goes through Program.Press and button
 * handlers through SendMessage, the same two kinds of step the example's command line takes.
 * Angles are compared to one decimal place.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests take the prefs file and the scene in turn, each as a new player.
public class SceneTests {
	// In the order of the store's price slots.
	static readonly string[] Upgrades = { "Knockback", "RotationSpeed", "SizeOfBlueberry", "Damage", "FireRate", "MainTurrentHealth" };

	public SceneTests() {
		File.Delete("PlayerPrefs.txt");
		Time.time = 0;
	}

	static void AssertAngle(double expected, TurrentGunController turret) => Assert.Equal(expected, turret.transform.eulerAngles.z, 1);

	// A refused purchase leaves what the store showed on opening.
	[Fact]
	public void TheStoreShowsPricesEggsAndBarsAndSellsAtLevelTimesFiveUpToLevelTen() {
		// The bars for the last two upgrades are swapped: FireRate in price slot 4 reads bar 5,
		// and MainTurrentHealth in slot 5 reads bar 4.
		int[] barSlots = { 0, 1, 2, 3, 5, 4 };
		for (int slot = 0; slot < 6; slot++) {
			// At level 3 with 20 eggs, a purchase pays 15 and leaves 5. With 14 eggs it is
			// refused. At level 10 it pays all 50 to reach 11. At level 11 it is refused even with
			// 99.
			foreach (var (level, credits, levelAfter, creditsAfter) in new[] { (3, 20, 4, 5), (3, 14, 3, 14), (10, 50, 11, 0), (11, 99, 11, 99) }) {
				PlayerPrefs.SetInt(Upgrades[slot], level);
				PlayerPrefs.SetInt("Credits", credits);
				var store = Program.Store();
				store.gameObject.SendMessage("Increase" + Upgrades[slot]);
				Assert.Equal((levelAfter, creditsAfter), (PlayerPrefs.GetInt(Upgrades[slot]), PlayerPrefs.GetInt("Credits")));
				var shown = (store.PriceTexts[slot].text, store.PriceTexts[6].text, store.GreenBars[barSlots[slot]].transform.localScale.x);
				// After a purchase the slot shows the next price, levelAfter times 5, and the bar
				// is 0.1 per level above 1. For example, level 4 shows "20" and a bar of 0.3.
				// Index 6 holds the egg count.
				Assert.Equal((levelAfter * 5 + "", "Eggs: " + creditsAfter, 0.1f * (levelAfter - 1)), shown);
			}
		}
	}

	[Fact]
	public void MainMenuLoadsTheMainMenuScene() {
		Program.Store().gameObject.SendMessage("MainMenu");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AimTurnsTowardThePointerAtTheUpgradedSpeedWithinTheArc() {
		PlayerPrefs.SetInt("RotationSpeed", 2);
		var turret = Program.Game();
		// Screen point (0,300) maps to world (-3,-2), which lands on the background. (0,100) falls
		// in the bare bottom strip, so that press leaves the angle at 20.
		Program.Press("mouse:0,300");
		AssertAngle(20, turret);
		Program.Press("touch:0,100");
		AssertAngle(20, turret);
		Program.Press("touch:0,300");
		AssertAngle(40, turret);
		Program.Press("mouse:0,300");
		AssertAngle(39.8, turret);
		// Five seconds with the pointer at the right edge leave the turret at 300.2 degrees.
		for (int i = 0; i < 5; i++) Program.Press("touch:600,300");
		AssertAngle(300.2, turret);
	}

	[Fact]
	public void HoldingTheFireButtonFreezesAiming() {
		var turret = Program.Game();
		// With no RotationSpeed pref, the same press that turned 20 degrees at level 2 turns only
		// 10 once the button is released.
		turret.gameObject.SendMessage("FireButtonClicked");
		Program.Press("mouse:0,300");
		AssertAngle(0, turret);
		turret.gameObject.SendMessage("FireButtonNotClicked");
		Program.Press("mouse:0,300");
		AssertAngle(10, turret);
	}

	[Fact]
	public void EachShotCopiesTheBlueBerryAtTheFireLocationWithTheTurretsRotation() {
		var turret = Program.Game();
		// The turret turns first, so the rotation the shots copy is not zero.
		Program.Press("mouse:600,300");
		turret.gameObject.SendMessage("FireBlueBerry");
		turret.gameObject.SendMessage("FireBlueBerry");
		var shot = (turret.FireLocation.transform.position, turret.transform.rotation);
		Assert.Equal(new[] { shot, shot }, Program.BlueBerries().Select(b => (b.transform.position, b.transform.rotation)));
	}

	[Fact]
	public void TheTutorialGuidesTheFirstRun() {
		var turret = Program.Game();
		var tm = turret.tm;
		Assert.Equal((true, false, false), (tm.Hand.activeSelf, tm.Hand2.activeSelf, tm.FireBar.activeSelf));
		// One touch moves the tutorial on, and after the one-second press both hands have faded
		// from white.
		Program.Press("touch:0,300");
		Assert.Equal((false, true, true), (tm.Hand.activeSelf, tm.Hand2.activeSelf, tm.FireBar.activeSelf));
		Assert.NotEqual(Color.white, tm.Hand.GetComponent<SpriteRenderer>().color);
		Assert.NotEqual(Color.white, tm.Hand2.GetComponent<Image>().color);
		turret.gameObject.SendMessage("FireBlueBerry");
		Assert.False(tm.Hand2.activeSelf);
	}

	[Fact]
	public void LaterRunsHideTheTutorialEvenWhenTheFirstLeftItUnfinished() {
		// The first run ends with no shot fired. The second Game call rebuilds the scene with the
		// same prefs file.
		Program.Game();
		var tm = Program.Game().tm;
		Assert.Equal((false, false, true), (tm.gameObject.activeSelf, tm.Hand.activeSelf, tm.FireBar.activeSelf));
	}
}
