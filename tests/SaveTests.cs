using System.IO;
using UnityEngine;
using Xunit;

// J17: progress saved on destroy and read back on start.
public class SaveTests : Fresh
{
	static HeroControl StartHero()
	{
		Engine.Reset();
		Engine.AddScene("Hero", () => {
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			GameObject dan = new GameObject("Bullet");
			dan.SetActive(false);
			dan.AddComponent<BulletControl>();
			GameObject hero = new GameObject("Hero");
			hero.AddComponent<SpriteRenderer>();
			hero.AddComponent<Rigidbody2D>();
			hero.AddComponent<Animator>();
			hero.AddComponent<AudioSource>();
			hero.AddComponent<PointEffector2D>();
			hero.AddComponent<CircleCollider2D>().isTrigger = true;
			HeroControl control = hero.AddComponent<HeroControl>();
			control.dan = dan;
			control.shieldEffect1 = control.shieldEffect2 = new GameObject("Shield");
		});
		Engine.LoadScene(0);
		Engine.Step();
		return HeroControl.heroInstall.GetComponent<HeroControl>();
	}

	[Fact]
	public void ADestroyedHeroIsBackWithItsRecordsTotalsLevelsAndSettings()
	{
		HeroControl hero = StartHero();
		hero.length = 150;
		hero.bestLength = 120;
		hero.kills = 3;
		hero.totalKills = 7;
		hero.coins = 40;
		hero.totalCoins = 2500;
		hero.healthLevel = 3;
		hero.bulletLevel = 2;
		hero.magnetLevel = 4;
		hero.shieldLevel = 5;
		hero.killTimeLevel = 2;
		hero.hugeLevel = 3;
		GameManager.playMusic = false;
		GameManager.noAds = true;
		Engine.Quit();
		GameManager.playMusic = true;
		GameManager.noAds = false;

		hero = StartHero();

		Assert.Equal(new[] { 150, 10, 2500 }, new[] { hero.bestLength, hero.totalKills, hero.totalCoins });
		Assert.Equal(new[] { 3, 2, 4, 5, 2, 3 }, new[] { hero.healthLevel, hero.bulletLevel, hero.magnetLevel, hero.shieldLevel, hero.killTimeLevel, hero.hugeLevel });
		Assert.Equal(new[] { 0, 0, 0 }, new[] { hero.length, hero.kills, hero.coins });
		Assert.Equal(7, hero.life);
		Assert.False(GameManager.playMusic);
		Assert.True(GameManager.noAds);
	}

	[Fact]
	public void ASaveWithAnotherHeaderLeavesTheDefaults()
	{
		using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(folder, "DataFile2.dat")))) {
			writer.Write("HeroData0");
			for (int i = 0; i < 13; i++) {
				writer.Write(9);
			}
		}

		HeroControl hero = StartHero();

		Assert.Equal(new[] { 0, 0 }, new[] { hero.bestLength, hero.totalCoins });
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, new[] { hero.healthLevel, hero.bulletLevel, hero.magnetLevel, hero.shieldLevel, hero.killTimeLevel, hero.hugeLevel });
	}
}
