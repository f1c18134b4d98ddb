/*
 * These tests drive a full battle through the Play helpers: battle() starts one, run() feeds it
 * text commands such as clicks, pointer presses and drags, key presses, axis values and waits, and
 * the assertions then read scene objects, unit life and the saved profile. Each test reads whose
 * turn it is from the tag of the currently selected unit, via active. Commands run in the order
 * given, so a wait is what lets shots fly, timers run and turns pass before the next check.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class BattleTests {
	/// <summary>
	/// The unit whose turn it is; its tag, Player or Enemy, tells which side holds the turn.
	/// </summary>
	static GameObject active { get { return Game.selectWorm; } }

	/// <summary>A shot with no drag: the least power, straight up, so that it lands by the shooter.</summary>
	static void shootAtOwnFeet() {
		// Pressing and releasing on the shooter's own screen point with no drag between gives the
		// shot that the summary describes.
		Vector3 p = Camera.main.WorldToScreenPoint(active.transform.position);
		run("down MHandler " + p.x + " " + p.y, "up");
	}

	static void removeAll(string tag) {
		foreach (GameObject g in all(tag)) Object.Destroy(g);
		// The short wait lets the game run on after the Destroy calls, before the test acts or
		// checks again.
		run("wait 0.02");
	}

	[Fact]
	public void BattleStartsWithAPlayerTurnAndHandsItOverWhenTheTimerRunsOut() {
		Game game = battle();
		// The stub terrain's default Width of 60 gives (int)(60 * 2) + 1 = 121 columns, and the
		// collider takes one point per column.
		Assert.Equal(121, GameObject.Find("terrain").GetComponent<EdgeCollider2D>().points.Length);
		Assert.Equal(3, all("Player").Length);
		Assert.Equal(2, all("Enemy").Length);
		Assert.Equal("Player", active.tag);
		Assert.Equal("29", text("timerLabel"));
		Assert.InRange(game.windSpeed, -5, 5);
		Assert.True(GameObject.Find("MHandler").GetComponent<BoxCollider2D>().enabled);
		run("wait 30");
		Assert.Equal("Enemy", active.tag);
	}

	[Fact]
	public void ADragAimsAndAReleaseFiresAShotThatCarvesHurtsAndSpendsItsRound() {
		battle();
		run("click gunPodlojkaBtn", "click gunRpg");
		GameObject enemy = all("Enemy")[0];
		// The enemy stands 0.6 units right of and 1 unit above the shooter, close enough to be
		// caught by a shot that lands at the shooter's feet.
		enemy.transform.position = active.transform.position + new Vector3(0.6f, 1f);
		Vector3 p = Camera.main.WorldToScreenPoint(active.transform.position);
		run("down MHandler " + p.x + " " + p.y, "drag " + (p.x + 100) + " " + p.y);
		Assert.Equal(0.5f, GameObject.Find("DirrectArrow").GetComponent<MSlider>().value, 3);
		Assert.True(active.GetComponent<PlayerScript>().skelet.transform.localScale.x < 0);
		float ground = active.transform.position.y;
		run("drag " + p.x + " " + p.y, "up", "wait 1.5");
		Assert.Equal(60, live(enemy));
		Assert.Equal(60, live(active));
		Assert.Equal(0, profile.bulletRpg);
		// The shooter ends more than half a unit lower, so the blast has carved the ground beneath
		// it.
		Assert.True(active.transform.position.y < ground - 0.5f);
		run("wait 4");
		Assert.Equal("Enemy", active.tag);
	}

	[Fact]
	public void PanelsOpenAndCloseAndAWeaponWithNoAmmunitionIsRefused() {
		battle();
		run("click cameraBtn");
		Assert.NotNull(GameObject.Find("podlojkaCamera"));
		run("click cameraBtn");
		Assert.Null(GameObject.Find("podlojkaCamera"));
		run("click gunPodlojkaBtn");
		// With no TNT left, the click on gunTnt must be refused: the panel stays open and the unit
		// keeps gun index 2.
		profile.bulletTnt = 0;
		run("click gunTnt");
		Assert.NotNull(GameObject.Find("podlojkaOrujie"));
		Assert.Equal(2, active.GetComponent<PlayerScript>().indexGun);
		run("click gunKalash");
		Assert.Null(GameObject.Find("podlojkaOrujie"));
		Assert.Equal(4, active.GetComponent<PlayerScript>().indexGun);
		run("click gunPodlojkaBtn", "click closeBtn");
		Assert.Null(GameObject.Find("podlojkaOrujie"));
	}

	[Fact]
	public void TheAirStrikeDropsTenDropsThatCarveAndHurtOnceOnly() {
		battle();
		GameObject enemy = all("Enemy")[0];
		enemy.transform.position = new Vector3(20, 45);
		run("wait 1");
		Vector3 at = Camera.main.WorldToScreenPoint(enemy.transform.position);
		run("click gunPodlojkaBtn", "click weapon4", "down MHandler " + at.x + " " + at.y, "up");
		Assert.Equal(10, all("RainPart(Clone)").Length);
		run("wait 5");
		Assert.Empty(all("RainPart(Clone)"));
		Assert.True(live(enemy) < 100);
		Assert.Equal("Enemy", active.tag);
		// The enemy's turn has no fixed length, so the loop waits a second at a time, for at most
		// 20 seconds, until a Player unit holds the turn again.
		for (int i = 0; i < 20 && active.tag != "Player"; i++) run("wait 1");
		run("wait 0.5", "click gunPodlojkaBtn");
		Assert.Equal("Player", active.tag);
		// The air strike button stays disabled on the player's next turn.
		Assert.False(GameObject.Find("weapon4").GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void SelfDestructHurtsAllNearAndPassesTheTurn() {
		battle();
		GameObject self = active, enemy = all("Enemy")[0];
		enemy.transform.position = self.transform.position + new Vector3(0.5f, 1f);
		run("wait 0.5", "click gunPodlojkaBtn", "click gunSuicide");
		// This relies on Object's bool conversion, which is false for a destroyed object, so the
		// self-destructing unit must be gone.
		Assert.False(self);
		Assert.Equal(50, live(enemy));
		run("wait 4");
		Assert.Equal("Enemy", active.tag);
	}

	[Fact]
	public void TheAxisRollsAndTurnsTheUnitAndJumpWaitsTwoSeconds() {
		battle();
		GameObject unit = active;
		Transform skelet = unit.GetComponent<PlayerScript>().skelet.transform;
		float x = unit.transform.position.x;
		run("axis 1", "wait 1");
		Assert.True(unit.transform.position.x > x + 1);
		Assert.True(skelet.localScale.x > 0);
		run("axis -1", "wait 0.1", "axis 0", "wait 0.5");
		Assert.True(skelet.localScale.x < 0);
		run("click jumpButton", "wait 0.1");
		Assert.True(unit.rigidbody2D.velocity.y > 4);
		run("wait 1.2", "click jumpButton", "wait 0.1");
		Assert.True(unit.rigidbody2D.velocity.y < 1);
		run("wait 1", "click jumpButton", "wait 0.1");
		Assert.True(unit.rigidbody2D.velocity.y > 4);
	}

	[Fact]
	public void AUnitThatFallsOffTheMapIsRemovedAndPassesItsTurn() {
		battle();
		GameObject unit = active;
		unit.transform.position = new Vector3(70, 0);
		run("wait 1");
		Assert.False(unit);
		run("wait 4");
		Assert.Equal("Enemy", active.tag);
	}

	[Fact]
	public void TheEnemyFiresAtAPlayerUnitAndTheTurnComesBack() {
		battle();
		shootAtOwnFeet();
		run("wait 5.5");
		GameObject enemy = active;
		Assert.Equal("Enemy", enemy.tag);
		// The enemy's target is taken to be the Player unit nearest to it.
		GameObject target = all("Player").OrderBy(p => Vector3.Distance(p.transform.position, enemy.transform.position)).First();
		int before = live(target);
		run("wait 1.5");
		// The enemy's shot is exactly one bullet, and its weapon index is 2.
		Assert.Equal(2, all("bullet(Clone)").Single().GetComponent<BulletScript>().index);
		run("wait 3");
		Assert.Equal(before - 15, live(target));
		run("wait 4");
		Assert.Equal("Player", active.tag);
	}

	[Fact]
	public void PauseOpensFromItsButtonAndEscapeAndItsButtonsWork() {
		Game game = battle();
		run("click PauseBtn");
		Assert.Equal(0f, Time.timeScale);
		run("click Resume");
		Assert.Null(GameObject.Find("pause"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(GameObject.Find("MHandler").GetComponent<BoxCollider2D>().enabled);
		run("key Escape");
		Assert.NotNull(GameObject.Find("pause"));
		run("key Escape");
		Assert.Null(GameObject.Find("pause"));
		run("click PauseBtn", "click Replay");
		// Replay must set up a new Game component on the main camera, not keep the old one.
		Assert.NotSame(game, Camera.main.GetComponent<Game>());
		Assert.Equal("Game", Host.loadedLevel);
		run("click PauseBtn", "click MenuButton");
		Assert.Equal("Menu", Host.loadedLevel);
	}

	[Fact]
	public void AWinShowsItsStarsSavesThemAndUnlocksTheNextLevel() {
		battle();
		// With every enemy removed, the player's next shot ends the battle in a win.
		removeAll("Enemy");
		shootAtOwnFeet();
		run("wait 6");
		Assert.Equal("You win!", text("finishLabel"));
		Assert.Null(GameObject.Find("timerLabel"));
		run("wait 3");
		Assert.All(Camera.main.GetComponent<Game>().finish.GetComponent<MFinish>().starsFill, s => Assert.True(s.activeSelf));
		Assert.Equal(3, profile.getStars(0));
		Assert.Equal(2, profile.levels);
		// The stub's CaptureScreenshot writes an empty file, so a Space press is counted as one
		// more file in the data folder.
		int screenshots = Directory.GetFiles(dataPath, "screen*.png").Length;
		run("key Space");
		Assert.Equal(screenshots + 1, Directory.GetFiles(dataPath, "screen*.png").Length);
		run("click LevelsBtn");
		Assert.True(tile(2).GetComponent<MLevelButton>().enable);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ALossShowsNoStarsAndItsButtonsReplayOrLeave() {
		battle();
		removeAll("Player");
		// With no Player units left, the test waits out the 30-second timer and expects the battle
		// to end in a loss.
		run("wait 30");
		Assert.Equal("You lose!", text("finishLabel"));
		Assert.Empty(all("star1"));
		Assert.Equal(0, profile.getStars(0));
		run("click ReplayBtn");
		Assert.Equal("Game", Host.loadedLevel);
		removeAll("Player");
		run("wait 30", "click MenuBtn");
		Assert.Equal("Menu", Host.loadedLevel);
	}

	[Fact]
	public void StarsCountTheSurvivorsWhenMoreThanThreeUnitsStarted() {
		battle(1);
		Assert.Equal(4, all("Player").Length);
		profile.levels = 5;
		// Level 1 starts with four Player units; destroying two that are not the shooter leaves
		// two survivors, which must give two stars.
		foreach (GameObject p in all("Player").Where(p => p != active).Take(2)) Object.Destroy(p);
		removeAll("Enemy");
		shootAtOwnFeet();
		run("wait 6");
		Assert.Equal(2, profile.getStars(1));
		// The saved level count must not drop below 5, the value set before the win.
		Assert.Equal(5, profile.levels);
	}
}
