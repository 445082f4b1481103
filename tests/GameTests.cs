/*
 * Plays the built scenes through the Played base. Each test starts a level with Play, drives it
 * with command strings passed to Do, and uses Await to get spawned objects. It then checks the
 * hero's fields, the HUD texts, Time.timeScale, the scene name and which clones are shown. Tests
 * set hero fields such as levels, coins or effect timers directly to reach a state quickly.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The game scenes, with the rules they rest on.
public class GameTests : Played
{
	/// <summary>
	/// Invariant culture keeps a dot as the decimal sign, so 2.5 is sent as 2.5 and not as 2,5 on a
	/// machine with another locale.
	/// </summary>
	string MoveHero(float x, float y) { return Do("move Hero " + x.ToString(CultureInfo.InvariantCulture) + " " + y.ToString(CultureInfo.InvariantCulture)); }

	static float CameraX { get { return Camera.main.transform.position.x; } }

	[Fact]
	public void LevelSelectLoadsEachWorld()
	{
		foreach (string[] level in new[] { new[] { "Castle", "CastleScene" }, new[] { "Main", "MainScene" }, new[] { "Sky", "SkyScene" } }) {
			player = new Player(log);
			Play(level[0]);
			Do("wait 2");
			// Each LevelScene choice leads to its world: Castle to CastleScene, Main to MainScene,
			// Sky to SkyScene.
			Assert.Equal(level[1], Engine.SceneName);
		}
	}

	[Fact]
	public void TheHeroRunsCatchesUpAndTheHudShowsLengthLifeAndShield()
	{
		Play("Main");
		Do("wait 1");
		Assert.True(CameraX > 8);
		// The hero keeps 16/3, about 5.33 units, behind the camera's centre; precision 1 compares
		// both sides rounded to one decimal, -5.3.
		Assert.Equal(-16f / 3, Hero.transform.position.x - CameraX, 1);
		Assert.Equal(6, Hero.length);
		Assert.Equal(new[] { "6 m", "3", "2" }, new[] { Text("txtLength"), Text("txtLife"), Text("txtShield") });

		MoveHero(CameraX - 7, 0);
		Do("wait 1");
		// Placed 7 units behind, the hero closes to within 6.1 units of the camera in one second.
		Assert.True(Hero.transform.position.x - CameraX > -6.1f);

		Hero.life = -5;
		Do("wait 0");
		Assert.Equal("0", Text("txtLife"));
	}

	[Fact]
	public void TheHeroJumpsOnceMoreInTheAirAndAgainAfterLanding()
	{
		Play("Main");
		Rigidbody2D body = Hero.GetComponent<Rigidbody2D>();
		Do("hit Hero Ground4(Clone)", "tap Jump");
		// Landing first makes the jump allowed; it sets an upward speed of exactly 7, and one more
		// jump is allowed in the air.
		Assert.Equal(7, body.velocity.y);
		Assert.False(Hero.doubleJump);
		Do("tap Hero");
		Assert.True(Hero.doubleJump);

		body.velocity = Vector3.zero;
		Do("tap Jump");
		// With the double jump spent and no landing since, a jump leaves the zeroed speed at 0.
		Assert.Equal(0, body.velocity.y);
		Do("hit Hero Ground4(Clone)", "tap Jump");
		Assert.Equal(7, body.velocity.y);
	}

	[Fact]
	public void JumpingDoesNothingWhilePaused()
	{
		Play("Main");
		Do("hit Hero Ground4(Clone)", "tap Pause", "tap Jump", "tap Hero");
		Assert.Equal(0, Hero.GetComponent<Rigidbody2D>().velocity.y);
	}

	[Fact]
	public void ShootingFiresPooledBulletsOfTheRightDamageThatVanish()
	{
		Play("Main");
		Do("tap Attack");
		// Normal shots do 1 harm at scale 0.5; huge time doubles both, to 2 and 1; kill time
		// raises the harm to 1000.
		Assert.Equal(new[] { 1f, 0.5f }, new[] { Shown("Bullet(Clone)").GetComponent<BulletControl>().lifeKill, Shown("Bullet(Clone)").transform.localScale.x });
		Hero.effectorHugeTime = 3;
		Do("tap Attack");
		Assert.Equal(new[] { 2f, 1f }, new[] { Shown("Bullet(Clone)").GetComponent<BulletControl>().lifeKill, Shown("Bullet(Clone)").transform.localScale.x });
		Hero.effectorHugeTime = 0;
		Hero.effectorKillTime = 3;
		Do("tap Attack");
		Assert.Equal(1000, Shown("Bullet(Clone)").GetComponent<BulletControl>().lifeKill);

		Do("tap Attack", "tap Attack", "tap Attack");
		// Six taps leave six active pooled bullets; two seconds later none is shown.
		Assert.Equal(6, Engine.Objects.Count(go => go.name == "Bullet(Clone)" && go.activeSelf));
		Do("wait 2");
		Assert.Null(Shown("Bullet(Clone)"));
	}

	[Fact]
	public void ACoinPaysOnceAndTheMagnetGrowsWithItsLevel()
	{
		Hero.magnetLevel = 4;
		Play("Castle");
		Assert.Equal(2.7f, Hero.GetComponent<CircleCollider2D>().radius, 3);

		Await("Coin");
		Do("hit Hero Coin");
		Assert.Equal(new[] { 1, 1 }, new[] { Hero.coins, Hero.totalCoins });
		Assert.Equal("1", Text("txtCoins"));
		Hero.EffectorHugeTime();
		Do("hit Hero Coin", "hit Hero Coin");
		Assert.Equal(2, Hero.coins);
	}

	[Fact]
	public void HarmTakesTheShieldThenLifeAndDeathOpensTheSaveMeBox()
	{
		Play("Castle");
		string enemy = Await(go => go.tag == "Enemy").name;
		string trap = Await(go => go.tag == "DieItem").name;
		Do("hit Hero " + trap, "hit Hero " + trap);
		// Each trap hit takes one shield point while any remain: the shield goes from 2 to 0, life
		// stays at 3, and the shield effect is gone.
		Assert.Equal(new[] { 0, 3 }, new[] { Hero.shield, Hero.life });
		Assert.Null(Shown("ShieldEffect1(Clone)"));

		// An enemy hit takes one life (3 to 2); with no shield left, two more trap hits bring life
		// to 0, which stops time and shows SaveMe.
		Do("hit Hero " + enemy);
		Assert.Equal(2, Hero.life);
		Do("hit Hero " + trap, "hit Hero " + trap, "wait 0");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Shown("BoxSaveMe(Clone)"));
	}

	[Fact]
	public void TheShieldPassesTheOverflowOfABulletOnToLife()
	{
		Play("Castle");
		Await("EnemyBullet(Clone)");
		Shown("EnemyBullet(Clone)").GetComponent<EnemyBulletControl>().lifeKill = 4;
		Do("hit Hero EnemyBullet(Clone)");
		// Harm 4 against shield 2: the shield drops to 0 and the remaining 2 comes off life 3,
		// leaving 1.
		Assert.Equal(new[] { 0, 1 }, new[] { Hero.shield, Hero.life });
	}

	[Fact]
	public void EnemiesDoNoHarmInHugeOrKillTime()
	{
		Play("Castle");
		string enemy = Await(go => go.tag == "Enemy").name;
		Hero.effectorHugeTime = 2;
		Do("hit Hero " + enemy);
		Hero.effectorHugeTime = 0;
		Hero.effectorKillTime = 2;
		Do("hit Hero " + enemy);
		Assert.Equal(new[] { 2, 3 }, new[] { Hero.shield, Hero.life });
	}

	[Fact]
	public void BulletsHurtAndKillAnEnemyThatAttacksWhenNearAndTurnsAtMarkers()
	{
		Hero.bulletLevel = 5;
		Play("Castle");
		GameObject enemy = Await("Enemy(Clone)");
		Animator animator = enemy.GetComponent<Animator>();
		Do("wait 0");
		Assert.Equal(10, animator.GetInteger("status"));
		MoveHero(enemy.transform.position.x - 1, enemy.transform.position.y);
		// At rest the enemy's status is 10; with the hero one unit in front of it, the status
		// switches to attack state 111.
		Assert.Equal(111, animator.GetInteger("status"));
		Await("Turn");
		Do("hit Enemy(Clone) Turn");
		Assert.Equal(1, enemy.transform.localScale.x);

		Do("tap Attack", "hit Enemy(Clone) Bullet(Clone)");
		Assert.NotNull(Shown("HurtEffect(Clone)"));
		Assert.Equal(0, Hero.kills);
		Do("tap Attack", "hit Enemy(Clone) Bullet(Clone)");
		// At bullet level 5 the first hit only hurts and the second kills, paying one kill and 10
		// coins.
		Assert.Equal(new[] { 1, 10 }, new[] { Hero.kills, Hero.coins });
		Assert.False(enemy.activeSelf);
		Assert.NotNull(Shown("DeadEffect(Clone)"));
		Do("wait 0.6");
		// 0.6 s outlasts the dead effect's 0.5 s of particles.
		Assert.Null(Shown("DeadEffect(Clone)"));
	}

	[Fact]
	public void EnemyLifeIsCappedAtTen()
	{
		Play("Castle");
		Hero.length = 50;
		string enemy = Await(go => go.tag == "Enemy").name;
		for (int hit = 0; hit < 9; hit++) {
			Do("tap Attack", "hit " + enemy + " Bullet(Clone)");
		}
		// Even at length 50, nine one-point hits leave the enemy alive and the tenth kills it.
		Assert.Equal(0, Hero.kills);
		Do("tap Attack", "hit " + enemy + " Bullet(Clone)");
		Assert.Equal(1, Hero.kills);
	}

	[Fact]
	public void TheGunnerStopsAfterThreeShots()
	{
		Play("Castle");
		EnemyBanSungControl gunner = Await("Gunner(Clone)").GetComponent<EnemyBanSungControl>();
		Do("wait 3");
		// After three seconds the gunner's shot counter is 0 and exactly three enemy bullets
		// exist.
		Assert.Equal(0, gunner.numberOfDan);
		Assert.Equal(3, Engine.Objects.Count(go => go.name == "EnemyBullet(Clone)"));
	}

	[Fact]
	public void ABulletKillsTheAnimalForAKillAndFiveCoins()
	{
		Play("Castle");
		Await("Animal");
		Do("tap Attack", "hit Animal Bullet(Clone)");
		Assert.Equal(new[] { 1, 5 }, new[] { Hero.kills, Hero.coins });
		Assert.Null(Shown("Animal"));
	}

	[Fact]
	public void CrabsTurnAndFallingTrapsStopOnTheGround()
	{
		Play("Castle");
		CuaControl crab = Await("Crab(Clone)").GetComponent<CuaControl>();
		Await("Turn");
		Do("hit Crab(Clone) Turn");
		Assert.Equal(1, crab.huongdichuyen.x);

		GameObject trap = Await("FallingTrap(Clone)");
		Do("hit FallingTrap(Clone) BgDown(Clone)");
		float y = trap.transform.position.y;
		Do("wait 0.5");
		Assert.Equal(y, trap.transform.position.y);
	}

	[Fact]
	public void KillTimeReplacesTheShieldEffectAndGivesItBack()
	{
		Play("Castle");
		Await("KillItem(Clone)");
		Do("hit Hero KillItem(Clone)");
		Assert.True(Hero.isInKillTime());
		Assert.Null(Shown("KillItem(Clone)"));
		// During kill time the hero's first child is the kill-time effect; after 5 s the first
		// shield effect is back in that place.
		Assert.Equal("KillTimeEffect(Clone)", Hero.transform.GetChild(0).name);
		Do("wait 5");
		Assert.False(Hero.isInKillTime());
		Assert.Equal("ShieldEffect1(Clone)", Hero.transform.GetChild(0).name);
	}

	[Fact]
	public void HugeTimeDoublesTheHeroUntilItEnds()
	{
		Play("Castle");
		Await("HugeItem(Clone)");
		Do("hit Hero HugeItem(Clone)");
		Assert.Equal(2, Hero.transform.localScale.x);
		Do("wait 5");
		Assert.Equal(1, Hero.transform.localScale.x);
	}

	[Fact]
	public void ItemsVanishAfterFiveSeconds()
	{
		Play("Castle");
		GameObject item = Await(go => go.tag == "EatItem");
		Do("wait 4.9");
		Assert.True(item.activeSelf);
		Do("wait 0.2");
		// Items live for five seconds: still active at 4.9 s and gone by 5.1 s.
		Assert.False(item.activeSelf);
	}

	[Fact]
	public void TheCastleRecyclesItsStripsAndSpawnsFromItsPools()
	{
		Play("Castle");
		Do("wait 3");
		GameObject[] tops = Engine.Objects.Where(go => go.name == "BgTop(Clone)").ToArray();
		// A BgTop strip is 8 wide, so x + 4 is its right edge; four strips must reach past the
		// view's left edge at CameraX - 8.
		Assert.Equal(4, tops.Count(top => top.activeSelf && top.transform.position.x + 4 > CameraX - 8));
		foreach (string tag in new[] { "EatItem", "DieItem", "Enemy", "Coin" }) {
			Assert.Contains(Engine.Objects, go => go.tag == tag && go.activeInHierarchy);
		}
		Assert.NotNull(Shown("TorchStand(Clone)"));
	}

	[Fact]
	public void MainSceneLaysGroundsAheadAsItScrolls()
	{
		Play("Main");
		Do("wait 4");
		GameObject[] grounds = Engine.Objects.Where(go => go.tag == "Ground" && go.activeInHierarchy).ToArray();
		// Five grounds are laid out at once, each with its right edge still past the view's left
		// edge.
		Assert.Equal(5, grounds.Length);
		Assert.All(grounds, ground => Assert.True(ground.transform.position.x + ground.GetComponent<Renderer>().bounds.size.x / 2 > CameraX - 8));
		Assert.NotNull(Shown("Coin"));
	}

	[Fact]
	public void AReusedGroupPutsItsAnimalBack()
	{
		Play("Castle");
		GameObject group = Await("AnimalGroup(Clone)");
		Transform animal = group.transform.FindChild("Animal");
		Do("wait 1");
		Assert.Equal(3f, animal.localPosition.x, 1);
		group.SetActive(false);
		Await(go => go == group);
		// In one second the animal walks from local x 2 to 3; when the pooled group comes back,
		// the animal starts at 2 again.
		Assert.Equal(2f, animal.localPosition.x, 1);
	}

	[Fact]
	public void PauseStopsTimeAndItsBoxResumesOpensOptionsRetriesAndGoesHome()
	{
		Play("Main");
		Do("tap Pause");
		float x = CameraX;
		int length = Hero.length;
		Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { x, length }, new[] { CameraX, (float)Hero.length });
		Assert.NotNull(Shown("BoxPause(Clone)"));

		Do("tap Option");
		Assert.Null(Shown("BoxPause(Clone)"));
		Do("tap Back");
		Assert.Null(Shown("BoxOption(Clone)"));
		Do("tap Resume");
		Assert.Null(Shown("BoxPause(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(GamePlayManager.GamePause);

		Do("wait 1", "tap Pause", "tap Retry");
		Assert.Equal(new[] { 1f, 0 }, new[] { Time.timeScale, Hero.length });
		Do("tap Pause", "tap Home");
		Assert.Equal("Home", Engine.SceneName);
	}

	[Fact]
	public void FallingOffOpensSaveMeOnceThenYouDieWithTheRun()
	{
		Play("Main");
		Hero.coins = 7;
		Hero.kills = 2;
		Hero.totalCoins = 300;
		MoveHero(0, -20);
		Do("wait 1");
		// After one second a single message box is open and YouDie is not yet shown. Half a second
		// later SaveMe has gone and YouDie shows the run's coins, kills, length and total coins.
		Assert.Equal(1, BoxController.numberOfMessageBox);
		Assert.Null(Shown("BoxYouDie(Clone)"));
		Do("wait 0.5");
		Assert.Null(Shown("BoxSaveMe(Clone)"));
		Assert.Equal(new[] { "7", "2", "" + Hero.length, "300" }, new[] { Text("txtCoins"), Text("txtKills"), Text("txtLength"), Text("txtTotalCoins") });

		Do("tap Shop", "tap Back");
		Assert.Null(Shown("BoxPowerUp(Clone)"));
		Assert.NotNull(Shown("BoxYouDie(Clone)"));
		Do("tap Home");
		Assert.Equal("Home", Engine.SceneName);
	}

	[Fact]
	public void SaveMeRevivesTheHeroForMoreThanAThousandCoins()
	{
		Play("Main");
		Hero.totalCoins = 1001;
		MoveHero(0, -20);
		Do("wait 1.6", "tap SaveMe");
		// SaveMe costs 1000 coins: 1001 leaves 1, time resumes and the hero is back above y = 0.
		Assert.Equal(1, Hero.totalCoins);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Hero.transform.position.y > 0);
		Assert.Null(Shown("BoxYouDie(Clone)"));
		Assert.Equal("hidden", Banner);
	}

	[Fact]
	public void SaveMeWithTooFewCoinsOpensTheNotEnoughBox()
	{
		Play("Main");
		Hero.totalCoins = 999;
		MoveHero(0, -20);
		Do("wait 1.6", "tap SaveMe");
		// 999 coins is one short, so nothing is taken and NotEnoughCoin opens.
		Assert.Equal(999, Hero.totalCoins);
		Assert.NotNull(Shown("BoxNotEnoughCoin(Clone)"));
		Do("tap No");
		Assert.NotNull(Shown("BoxYouDie(Clone)"));
		Do("tap SaveMe", "tap Yes", "click Back");
		Assert.NotNull(Shown("BoxSaveMe(Clone)"));

		// The same box, opened again from the shop, goes back to the shop.
		Hero.totalCoins = 0;
		Do("wait 1.6", "tap Shop", "click btnHealth", "tap No");
		Assert.NotNull(Shown("BoxPowerUp(Clone)"));
	}

	[Fact]
	public void HelpersFadeOnTheFirstPlayAndHideOnLaterOnes()
	{
		Play("Main");
		SpriteRenderer helper = Shown("Helper1").GetComponent<SpriteRenderer>();
		Do("wait 1.9");
		// The helper stays opaque for about two seconds and then fades; on a retried run it is not
		// drawn at all.
		Assert.Equal(1, helper.color.a);
		Do("wait 1");
		Assert.InRange(helper.color.a, 0.1f, 0.9f);
		Do("tap Pause", "tap Retry");
		Assert.False(Shown("Helper1").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void PlayAgainLoadsTheMainScene()
	{
		Play("Sky");
		MoveHero(0, -20);
		Do("wait 1.6", "click PlayAgain");
		// PlayAgain loads MainScene even from the sky world and restores a time scale of 1.
		Assert.Equal("MainScene", Engine.SceneName);
		Assert.Equal(1, Time.timeScale);
	}
}
