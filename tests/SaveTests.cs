/*
 * Checks the save round trip: a quit stores hero progress and GameManager settings, and a new
 * Player reads them back. Bests and totals survive, while the run's counters start over. A save
 * with another header string is ignored, so the defaults remain.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Progress saved when the hero is destroyed and read back when a hero starts.
public class SaveTests : Played
{
	[Fact]
	public void ADestroyedHeroIsBackWithItsRecordsTotalsLevelsAndSettings()
	{
		Hero.length = 150;
		Hero.bestLength = 120;
		Hero.kills = 3;
		Hero.totalKills = 7;
		Hero.coins = 40;
		Hero.totalCoins = 2500;
		Hero.healthLevel = 3;
		Hero.bulletLevel = 2;
		Hero.magnetLevel = 4;
		Hero.shieldLevel = 5;
		Hero.killTimeLevel = 2;
		Hero.hugeLevel = 3;
		GameManager.playMusic = false;
		GameManager.noAds = true;
		Do("quit");
		// The settings are flipped after the quit, so only the load can restore them.
		GameManager.playMusic = true;
		GameManager.noAds = false;

		player = new Player(log);

		// The best length is the larger of 150 and 120. Total kills is 7 + 3 = 10. Total coins
		// stay at 2500, without the run's 40.
		Assert.Equal(new[] { 150, 10, 2500 }, new[] { Hero.bestLength, Hero.totalKills, Hero.totalCoins });
		Assert.Equal(new[] { 3, 2, 4, 5, 2, 3 }, new[] { Hero.healthLevel, Hero.bulletLevel, Hero.magnetLevel, Hero.shieldLevel, Hero.killTimeLevel, Hero.hugeLevel });
		Assert.Equal(new[] { 0, 0, 0, 7 }, new[] { Hero.length, Hero.kills, Hero.coins, Hero.life });
		Assert.False(GameManager.playMusic);
		Assert.True(GameManager.noAds);
	}

	[Fact]
	public void ASaveWithAnotherHeaderLeavesTheDefaults()
	{
		// The file is written with a header string followed by thirteen ints.
		using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(folder, "DataFile2.dat")))) {
			writer.Write("HeroData0");
			for (int i = 0; i < 13; i++) {
				writer.Write(9);
			}
		}
		player = new Player(log);

		Assert.Equal(new[] { 0, 0 }, new[] { Hero.bestLength, Hero.totalCoins });
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, new[] { Hero.healthLevel, Hero.bulletLevel, Hero.magnetLevel, Hero.shieldLevel, Hero.killTimeLevel, Hero.hugeLevel });
	}
}
