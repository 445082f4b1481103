/*
 * Drives the Home scene with Do commands, whose returned log text reports each click or tap, and
 * checks which boxes are shown, the scene name, the banner state and the static fields of Hero and
 * GameManager. A box is found by its clone name, so null means it was closed or never opened.
 * Where a static setting must hold from the start, a new Player is built after it is set.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

// Home and its boxes.
public class HomeTests : Played
{
	[Fact]
	public void HomeButtonsOpenOneBoxAtATimeAndPlayLoadsTheLevelSelect()
	{
		Do("click Record");
		Assert.True(MusicOn);
		Assert.NotNull(Shown("BoxRecord(Clone)"));

		// While the Record box is open, these four Home buttons must do nothing: no box opens, no
		// URL is opened and the scene stays Home.
		string ignored = Do("click Shop", "click Option", "click Credits", "click Play");
		Assert.Null(Shown("BoxPowerUp(Clone)"));
		Assert.Null(Shown("BoxOption(Clone)"));
		Assert.DoesNotContain("OpenURL", ignored);
		Assert.Equal("Home", Engine.SceneName);

		// Back closes Record, so Option can open, and Credits then opens the market page.
		Do("click Back", "click Option");
		Assert.NotNull(Shown("BoxOption(Clone)"));
		Do("tap Back");
		Assert.Contains("OpenURL market://details?id=", Do("click Credits"));
		Do("click Play");
		Assert.Equal("LevelScene", Engine.SceneName);
	}

	[Fact]
	public void HomeStartsSilentWhenMusicIsOff()
	{
		GameManager.playMusic = false;
		// The Player is rebuilt after playMusic is cleared, so Home starts with that setting.
		player = new Player(log);
		Assert.False(MusicOn);
	}

	[Fact]
	public void ShopSellsTheNextLevelUntilMax()
	{
		// Labels show the next level and its cost. Health level 3 shows 4/5 for 6000. The second
		// purchase, 4 to 5, costs 10000, so 25000 - 6000 - 10000 = 9000. Huge starts at 1 and
		// shows 2/5 for 1500.
		Hero.totalCoins = 25000;
		Hero.healthLevel = 3;
		Do("click Shop");
		Assert.Equal(new[] { "4/5", "6000", "2/5", "1500" }, new[] { Text("txtHealthLevel"), Text("txtHealthCost"), Text("txtHugeLevel"), Text("txtHugeCost") });

		Do("click btnHealth", "click btnHealth");
		Assert.Equal(5, Hero.healthLevel);
		Assert.Equal(9000, Hero.totalCoins);
		Assert.Equal(new[] { "MAX", "MAX", "9000" }, new[] { Text("txtHealthLevel"), Text("txtHealthCost"), Text("txtTotalCoins") });

		// At the maximum level the button is disabled, so a further click only logs that.
		Assert.Contains("btnHealth is not enabled", Do("click btnHealth"));
		Do("click btnHuge");
		Assert.Equal(new[] { 5, 2, 7500 }, new[] { Hero.healthLevel, Hero.hugeLevel, Hero.totalCoins });
	}

	[Fact]
	public void ShortCoinsOpenTheNotEnoughBoxAndHomeWorksAgainAfterNoAndBack()
	{
		// With no coins set, the buy fails: the level stays 1 and the not-enough box replaces the
		// shop.
		Do("click Shop", "click btnHealth");
		Assert.Null(Shown("BoxPowerUp(Clone)"));
		Assert.NotNull(Shown("BoxNotEnoughCoin(Clone)"));
		Assert.Equal(1, Hero.healthLevel);

		// No closes the warning and brings the shop back. Back then leaves Home usable again.
		Do("tap No");
		Assert.Null(Shown("BoxNotEnoughCoin(Clone)"));
		Assert.NotNull(Shown("BoxPowerUp(Clone)"));

		Do("tap Back", "click Record");
		Assert.NotNull(Shown("BoxRecord(Clone)"));
	}

	[Fact]
	public void NotEnoughCoinsYesOpensTheStoreWhoseBackReturnsToTheShop()
	{
		Do("click Shop", "click btnMagnet", "tap Yes");
		Assert.NotNull(Shown("BoxStore(Clone)"));
		Do("click Back");
		Assert.Null(Shown("BoxStore(Clone)"));
		Assert.NotNull(Shown("BoxPowerUp(Clone)"));
	}

	[Fact]
	public void StorePurchasesAreUnpaidUnlessTheMarketPays()
	{
		Do("click Shop", "tap Store");
		// Four currency packs are listed.
		Assert.Equal(4, SoomlaInApp.listCurrencyPack.Count);

		// Until the market pays, a purchase changes neither coins nor noAds.
		Assert.Contains("not paid", Do("click Pack0"));
		Assert.Equal(0, Hero.totalCoins);
		Assert.False(GameManager.noAds);

		StoreInventory.MarketPays = true;
		Do("click Pack1");
		Assert.Equal(65000, Hero.totalCoins);
		Assert.True(GameManager.noAds);

		// The purchase set noAds, so the banner stays hidden even with Record open.
		Do("click Back", "tap Back", "click Record");
		Assert.Equal("hidden", Banner);
	}

	[Fact]
	public void AStorePurchaseBeforeTheStoreIsReadyIsLogged()
	{
		Do("click Shop", "tap Store");
		// Resetting the store makes it not ready, and a purchase then only logs.
		SoomlaStore.Reset();
		Assert.Contains("SOOMLA DEBUG", Do("click Pack2"));
	}

	[Fact]
	public void OptionsSetSoundAndMusicAndOpenCreditsAndRating()
	{
		Do("click Option", "click Music");
		Assert.False(GameManager.playMusic);
		Assert.False(MusicOn);
		Do("click Music", "click Sound");
		Assert.True(MusicOn);
		Assert.False(GameManager.playSound);
		Assert.Contains("OpenURL market://details?id=", Do("tap Rating"));

		Do("tap Credits");
		Assert.Null(Shown("BoxOption(Clone)"));
		Assert.NotNull(Shown("BoxCredits(Clone)"));
		Do("tap Back");
		Assert.Null(Shown("BoxCredits(Clone)"));
		// Closing the last box leaves the open-box count at zero.
		Assert.Equal(0, BoxController.numberOfMessageBox);
	}

	[Fact]
	public void RecordsShowBestLengthTotalsAndLength()
	{
		Hero.bestLength = 321;
		Hero.totalKills = 12;
		Hero.totalCoins = 4567;
		Do("click Record");
		Assert.Equal(new[] { "321", "12", "0", "4567" }, new[] { Text("txtBestLength"), Text("txtTotalKills"), Text("txtLength"), Text("txtTotalCoins") });
		Do("click Back");
		Assert.Null(Shown("BoxRecord(Clone)"));
	}

	[Fact]
	public void TheBannerShowsWhileABoxIsOpenAndNeverWithNoAds()
	{
		Assert.Equal("hidden", Banner);
		Do("click Record");
		Assert.Equal("shown", Banner);
		Do("click Back");
		Assert.Equal("hidden", Banner);

		GameManager.noAds = true;
		// noAds must be set before the Player is built, for the banner to be none rather than
		// hidden.
		player = new Player(log);
		Do("click Record");
		Assert.Equal("none", Banner);
	}

	[Fact]
	public void TestTapsHideAndShowItsBox()
	{
		Do("tap Test");
		// Without the clone suffix, this looks up the scene's own BoxPowerUp, which each Test tap
		// toggles.
		Assert.Null(Shown("BoxPowerUp"));
		Do("tap Test");
		Assert.NotNull(Shown("BoxPowerUp"));
	}
}
