// The player's game scenes (MainScene, CastleScene, SkyScene), built in code like the others: the
// camera with GamePlayManager and the scene's map script, the hero, the on-screen buttons, and the
// prefabs that the map script spawns from.
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Only ground prefabs and coin groups go to CameraControl2; the dead and hurt effects are
	/// built here solely for the animal in the second coin group.
	/// </summary>
	static void MainScene()
	{
		GameObject camera;
		GameObject prefabs = GameScene(out camera);
		CameraControl2 map = camera.AddComponent<CameraControl2>();
		// createNewGround picks one of up to six free grounds while five are laid out.
		map.prefabGrounds = new GameObject[10];
		for (int i = 0; i < map.prefabGrounds.Length; i++) {
			// Ground i is 4 + i wide and 2 high, so widths run from 4 to 13. The Ground tag and a
			// solid collider are what the hero lands on; the tests hit Ground4(Clone), the 8-wide
			// one.
			map.prefabGrounds[i] = Body(Sprite("Ground" + i, 4 + i, 2, prefabs, 0, 0, "Ground"));
		}
		map.prefabCoinGroups = CoinGroups(prefabs, Effects(prefabs));
	}

	static void CastleScene()
	{
		GameObject camera;
		GameObject prefabs = GameScene(out camera);
		// Both effects are built once and handed to the enemies and to the coin groups, so every
		// spawner refers to the same dead and hurt prefabs.
		GameObject[] effects = Effects(prefabs);
		MapControl map = camera.AddComponent<MapControl>();
		// BgTop is 8 wide and has no collider; the recycling test takes x + 4 as each strip's
		// right edge.
		map.prefabBgTop = Sprite("BgTop", 8, 1, prefabs);
		map.prefabBgDown = Body(Sprite("BgDown", 20, 1.5f, prefabs, 0, 0, "Ground"));
		map.prefabBeDuoc = new[] { Sprite("TorchStand", 1, 2, prefabs), Sprite("TorchStand", 1, 2, prefabs) };
		map.prefabItems = Items(prefabs);
		map.prefabTraps = Traps(prefabs);
		map.prefabEnemy = Enemies(prefabs, effects);
		map.prefabCoinGroups = CoinGroups(prefabs, effects);
	}

	static void SkyScene()
	{
		GameObject camera;
		GameObject prefabs = GameScene(out camera);
		GameObject[] effects = Effects(prefabs);
		SkyMapControl map = camera.AddComponent<SkyMapControl>();
		map.prefabBgDown = Body(Sprite("BgDown", 20, 1.5f, prefabs, 0, 0, "Ground"));
		map.prefabItems = Items(prefabs);
		map.prefabTraps = Traps(prefabs);
		map.prefabEnemy = Enemies(prefabs, effects);
		map.prefabCoinGroups = CoinGroups(prefabs, effects);
	}

	// What every game scene holds; the on-screen buttons and helpers follow the camera.
	static GameObject GameScene(out GameObject camera)
	{
		// Prefabs comes first so the hero and the camera can put their templates under the
		// inactive root. The camera goes out to the caller, which adds its own map script to it.
		GameObject prefabs = Prefabs();
		Hero(prefabs);
		camera = MainCamera(prefabs);
		GamePlayManager manager = camera.AddComponent<GamePlayManager>();
		// The canvas has no parent, so the HUD texts sit outside the camera, while the sprite
		// buttons below are its children and move with it.
		GameObject canvas = Obj("Canvas");
		manager.txtCoins = UIText("txtCoins", canvas);
		manager.txtLegth = UIText("txtLength", canvas);
		manager.txtShield = UIText("txtShield", canvas);
		manager.txtLife = UIText("txtLife", canvas);
		Sprite("Jump", 1.5f, 1.5f, camera).AddComponent<ButtonJump>();
		Sprite("Attack", 1.5f, 1.5f, camera).AddComponent<ButtonAttact>();
		// In the camera's 16 by 10 view, (7, 4) is one unit in from the top-right corner.
		Sprite("Pause", 1, 1, camera, 7, 4).AddComponent<ButtonControl>().type = ButtonControl.ButtonType.buttonPause;
		GameObject helper = Obj("Helper", camera);
		DisplayHelper display = helper.AddComponent<DisplayHelper>();
		display.helper1 = Sprite("Helper1", 4, 2, helper, -4, 0);
		display.helper2 = Sprite("Helper2", 4, 2, helper, 4, 0);
		return prefabs;
	}

	static GameObject Body(GameObject go)
	{
		go.AddComponent<Collider2D>();
		return go;
	}

	static GameObject Trigger(GameObject go)
	{
		go.AddComponent<Collider2D>().isTrigger = true;
		return go;
	}

	// The dead and hurt effects, which remove themselves once their particles stop.
	static GameObject[] Effects(GameObject prefabs)
	{
		GameObject[] effects = { Sprite("DeadEffect", 1, 1, prefabs), Sprite("HurtEffect", 1, 1, prefabs) };
		foreach (GameObject effect in effects) {
			// Half a second of particles; a test waits 0.6 s and then expects the dead effect to
			// be gone.
			effect.AddComponent<ParticleSystem>().duration = 0.5f;
			effect.AddComponent<DeadEff>();
		}
		return effects;
	}

	static GameObject[] Items(GameObject prefabs)
	{
		// Items are triggers tagged EatItem, so contact with them is reported without a solid
		// collision.
		GameObject huge = Trigger(Sprite("HugeItem", 0.8f, 0.8f, prefabs, 0, 0, "EatItem"));
		huge.AddComponent<ItemHugeTimeControl>();
		GameObject kill = Trigger(Sprite("KillItem", 0.8f, 0.8f, prefabs, 0, 0, "EatItem"));
		kill.AddComponent<ItemKillTimeControl>();
		return new[] { huge, kill };
	}

	// Trap 0 spins; the others fall, or walk as a crab.
	static GameObject[] Traps(GameObject prefabs)
	{
		GameObject spinner = Body(Sprite("Spinner", 1.5f, 1.5f, prefabs, 0, 0, "DieItem"));
		spinner.AddComponent<ObjectControl>();
		GameObject falling = Body(Sprite("FallingTrap", 1, 1, prefabs, 0, 0, "DieItem"));
		// huongdichuyen sets each trap's starting direction: down for the falling trap, left for
		// the crab, which a Turn marker flips to x = 1 in the tests.
		falling.AddComponent<Trap2Control>().huongdichuyen = Vector3.down;
		GameObject crab = Body(Sprite("Crab", 1, 0.6f, prefabs, 0, 0, "DieItem"));
		crab.AddComponent<CuaControl>().huongdichuyen = Vector3.left;
		return new[] { spinner, falling, crab };
	}

	static GameObject[] Enemies(GameObject prefabs, GameObject[] effects)
	{
		EnemyControl enemy = Enemy<EnemyControl>("Enemy", prefabs, effects, "NotAttact");
		enemy.speed = 1;
		EnemyBanSungControl gunner = Enemy<EnemyBanSungControl>("Gunner", prefabs, effects, "CreateDan", "NotAttact");
		// The gunner's bullet prefab sits under the inactive root; it does one point of harm
		// unless a test raises lifeKill.
		gunner.dan = Body(Sprite("EnemyBullet", 0.4f, 0.2f, prefabs, 0, 0, "Bullet"));
		gunner.dan.AddComponent<EnemyBulletControl>().lifeKill = 1;
		return new[] { enemy.gameObject, gunner.gameObject };
	}

	// An enemy facing left; its attack clips send the given messages.
	static T Enemy<T>(string name, GameObject prefabs, GameObject[] effects, params string[] attackEvents) where T : EnemyControl, new()
	{
		GameObject go = Body(Sprite(name, 1.2f, 1.6f, prefabs, 0, 0, "Enemy"));
		go.transform.localScale = new Vector3(-1, 1, 1);
		go.AddComponent<AudioSource>();
		Animator animator = go.AddComponent<Animator>();
		// Status 20 ends in DestroyObject. The attack states 110 and 111 fire every given message,
		// so the gunner sends CreateDan as well as NotAttact.
		animator.AddClipEvents("status", 20, "DestroyObject");
		animator.AddClipEvents("status", 110, attackEvents);
		animator.AddClipEvents("status", 111, attackEvents);
		T control = go.AddComponent<T>();
		control.deafEff = effects[0];
		control.hurtEff = effects[1];
		control.die = new AudioClip("enemyDie");
		return control;
	}

	// Coin groups; the second also holds an animal walking between two turn markers.
	static GameObject[] CoinGroups(GameObject prefabs, GameObject[] effects)
	{
		GameObject coins = Obj("CoinGroup", prefabs);
		GameObject animals = Obj("AnimalGroup", prefabs);
		foreach (GameObject group in new[] { coins, animals }) {
			group.AddComponent<ChildObjectControl>();
			for (int i = 0; i < 5; i++) {
				// Each group gets five coins at local x 0 to 4, one unit up; each coin is a
				// trigger tagged Coin.
				Trigger(Sprite("Coin", 0.5f, 0.5f, group, i, 1, "Coin")).AddComponent<CoinControl>();
			}
		}
		// The collider-only Turn markers at x -1 and 5 bracket the animal, which starts at x 2,
		// one unit down; a reused group is expected to put it back at 2.
		Body(Obj("Turn", animals, -1, -1, "ChuyenHuong"));
		GameObject animal = Body(Sprite("Animal", 1, 0.8f, animals, 2, -1, "animal"));
		Body(Obj("Turn", animals, 5, -1, "ChuyenHuong"));
		animal.AddComponent<AudioSource>();
		animal.AddComponent<Animator>().AddClipEvents("status", 10, "DestroyObject");
		AnimalControl control = animal.AddComponent<AnimalControl>();
		control.deafEff = effects[0];
		control.hurtEff = effects[1];
		control.die = new AudioClip("animalDie");
		return new[] { coins, animals };
	}
}
