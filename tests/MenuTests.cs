/*
 * Tests drive the menu, level select and shop through Play's command strings, each case calling
 * start() for a fresh save folder and program. They check the scene Host reports as loaded,
 * profile values and on-screen text.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests {
	[Fact]
	public void MenuOpensLevelsAndSettingsQuitsOnEscapeAndMakesMusicOnce() {
		start();
		Assert.Single(all("Music"));
		run("click SettingsBtn");
		Assert.Equal("Settings", Host.loadedLevel);
		// Each earlier path leaves the menu, so the program is restarted before the next button is
		// tried.
		start();
		run("click PlayBtn");
		Assert.Equal("Levels", Host.loadedLevel);
		start();
		run("key Escape");
		Assert.True(Host.quit);
	}

	[Fact]
	public void LevelsOpenOnlyUnlockedTilesAndShowTheirStars() {
		start();
		profile.levels = 2;
		profile.setStars(0, 2);
		run("click PlayBtn");
		Assert.Equal(16, all("tile(Clone)").Length);
		Assert.Equal(2, tile(1).GetComponent<MLevelButton>().stars.Count(s => s.activeSelf));
		// With profile.levels set to 2, tile 3 is locked and leaves Levels loaded, while tile 2
		// opens Game as level index 1.
		press(tile(3));
		Assert.Equal("Levels", Host.loadedLevel);
		press(tile(2));
		Assert.Equal("Game", Host.loadedLevel);
		Assert.Equal(1, MApplication.instance.currentLevel);
		// Levels and Shop each leave a screenshot when they open.
		Assert.NotEmpty(Directory.GetFiles(dataPath, "screen*.png"));
	}

	[Fact]
	public void LevelsLeadToShopAndMenuAndLayOutAgainOnResize() {
		start();
		run("click PlayBtn", "click ShopBtn");
		Assert.Equal("Shop", Host.loadedLevel);
		run("key Escape");
		Assert.Equal("Levels", Host.loadedLevel);
		run("resize 1000 1000");
		// The layout is recomputed on resize, and the position is compared to three decimal
		// places.
		Assert.Equal(-3.75f, tile(1).transform.position.x, 3);
		run("key Escape");
		Assert.Equal("Menu", Host.loadedLevel);
		run("resize 1280 720", "click PlayBtn", "click BackBtn");
		Assert.Equal("Menu", Host.loadedLevel);
	}

	[Fact]
	public void ShopSellsARoundOnlyWhenTheGoldCoversIt() {
		start();
		profile.gold = 12;
		run("click PlayBtn", "click ShopBtn");
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { profile.bulletRpg, profile.bulletGranade, profile.bulletAvtomat, profile.bulletKalash, profile.bulletTnt });
		// These three purchases use up all 12 gold.
		run("click buyRpgBtn", "click buyRpgBtn", "click buyAvtomatBtn");
		Assert.Equal(0, profile.gold);
		Assert.Equal(2, profile.bulletRpg);
		Assert.Equal(2, profile.bulletAvtomat);
		Assert.Equal("x0", text("GoldCount"));
		Assert.Equal("x2", text("RpgBullet"));
		run("click BackBtn");
		Assert.Equal("Levels", Host.loadedLevel);
	}
}
