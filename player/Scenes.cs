// The player's scenes, built in code in place of the engine's scene files: only the objects,
// components, names, tags, sizes and wiring that the game's scripts look up. Sprites and sounds
// are blank placeholders (a size, an empty clip). Prefabs stay under one inactive root.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>
	/// Engine loads scenes by these names and reports them as SceneName; the level and game-over
	/// tests compare against these exact strings.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("Home", Home);
		Engine.AddScene("LevelScene", LevelScene);
		Engine.AddScene("MainScene", MainScene);
		Engine.AddScene("CastleScene", CastleScene);
		Engine.AddScene("SkyScene", SkyScene);
	}

	static void Home()
	{
		// Home also builds the hero and a full camera, so BoxController holds every box prefab
		// before the Instantiate below reads one.
		GameObject prefabs = Prefabs();
		Hero(prefabs);
		GameObject camera = MainCamera(prefabs);
		HomeSceneControl home = camera.AddComponent<HomeSceneControl>();
		camera.AddComponent<SoomlaInApp>();
		GameObject canvas = Obj("Canvas");
		foreach (string name in new[] { "Play", "Record", "Shop", "Option", "Credits" }) {
			// Each button calls a HomeSceneControl method by name; for example, Play calls
			// ButtonPlayClicked.
			UIButton(name, canvas, home, "Button" + name + "Clicked");
		}
		// Test assumes its power-up box stands in the scene, shown.
		GameObject box = Object.Instantiate(camera.GetComponent<BoxController>().boxPowerUpPrefab);
		// Instantiate names the copy with a (Clone) suffix; renaming it gives the plain name
		// BoxPowerUp.
		box.name = "BoxPowerUp";
		Sprite("Test", 1.5f, 1, null, 6, 4).AddComponent<Test>().boxPowerUp = box;
	}

	static void LevelScene()
	{
		// A camera built without prefabs has only the view: no music, boxes or banner.
		LevelSceneControl control = MainCamera(null).AddComponent<LevelSceneControl>();
		GameObject canvas = Obj("Canvas");
		// Labels and methods do not match by number: Castle calls ButtonScene1Clicked, Main calls
		// ButtonScene2Clicked and Sky calls ButtonScene3Clicked.
		UIButton("Castle", canvas, control, "ButtonScene1Clicked");
		UIButton("Main", canvas, control, "ButtonScene2Clicked");
		UIButton("Sky", canvas, control, "ButtonScene3Clicked");
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		// The parent is set before localPosition so that x and y are relative to it; with no
		// parent they are a world position.
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	static GameObject Sprite(string name, float width, float height, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		GameObject go = Obj(name, parent, x, y, tag);
		// The sprite has no image; width and height go into the renderer's size, with z left at 0.
		go.AddComponent<SpriteRenderer>().size = new Vector3(width, height);
		return go;
	}

	static GameObject Prefabs()
	{
		GameObject prefabs = Obj("Prefabs");
		// Deactivating the root leaves every template under it inactive in the hierarchy, so their
		// scripts do not run until they are cloned out.
		prefabs.SetActive(false);
		return prefabs;
	}

	static Text UIText(string name, GameObject canvas) { return Obj(name, canvas).AddComponent<Text>(); }

	static void Texts(GameObject canvas, params string[] names)
	{
		foreach (string name in names) {
			UIText(name, canvas);
		}
	}

	static void UIButton(string name, GameObject canvas, Component target, string method)
	{
		// The method is bound by its name string, so each name must match the target's method
		// exactly, spelling included.
		Obj(name, canvas).AddComponent<Button>().onClick.AddPersistentListener(target, method);
	}

	static Toggle UIToggle(string name, GameObject canvas, Component target, string method)
	{
		// The toggle is returned so BoxOption can keep it in its control's fields.
		Toggle toggle = Obj(name, canvas).AddComponent<Toggle>();
		toggle.onValueChanged.AddPersistentListener(target, method);
		return toggle;
	}

	// Every scene's camera; with prefabs, also the music, the boxes and the banner.
	static GameObject MainCamera(GameObject prefabs)
	{
		GameObject camera = Obj("Main Camera", null, 0, 0, "MainCamera");
		Camera view = camera.AddComponent<Camera>();
		// Orthographic size 5 and aspect 1.6 make the view 10 high and 16 wide, so its left edge
		// is CameraX - 8, the bound the scrolling tests check.
		view.orthographicSize = 5;
		view.aspect = 1.6f;
		// LevelScene passes null and gets a bare camera; every other scene passes the root and
		// gets music, boxes and the components below.
		if (prefabs == null) {
			return camera;
		}
		camera.AddComponent<AudioSource>().clip = new AudioClip("music");
		BoxController boxes = camera.AddComponent<BoxController>();
		// Each box is built as an inactive template under the root and handed to BoxController;
		// the tests see a shown box as its name plus (Clone).
		boxes.boxCreditsPrefab = BoxCredits(prefabs);
		boxes.boxNotEnoughCoinPrefab = BoxNotEnoughCoin(prefabs);
		boxes.boxOptionPrefab = BoxOption(prefabs);
		boxes.boxPausePrefab = BoxPause(prefabs);
		boxes.boxPowerUpPrefab = BoxPowerUp(prefabs);
		boxes.boxRecordPrefab = BoxRecord(prefabs);
		boxes.boxSaveMePrefab = BoxSaveMe(prefabs);
		boxes.boxStorePrefab = BoxStore(prefabs);
		boxes.boxYouDiePrefab = BoxYouDie(prefabs);
		camera.AddComponent<GoogleAdmob>();
		return camera;
	}

	// The hero, in Home and in the game scenes.
	static void Hero(GameObject prefabs)
	{
		GameObject bullet = Sprite("Bullet", 0.5f, 0.3f, prefabs, 0, 0, "Bullet");
		bullet.AddComponent<BulletControl>();
		bullet.AddComponent<Collider2D>();
		// The bullet and the effects are templates, but the hero itself has no parent, so it is
		// live in the scene from the start.
		GameObject hero = Sprite("Hero", 1, 1.4f, null, 0, 0, "Hero");
		HeroControl control = hero.AddComponent<HeroControl>();
		control.dan = bullet;
		control.shieldEffect1 = Sprite("ShieldEffect1", 1.6f, 1.6f, prefabs);
		control.shieldEffect2 = Sprite("ShieldEffect2", 1.8f, 1.8f, prefabs);
		control.killTimeEffect = Sprite("KillTimeEffect", 2, 2, prefabs);
		control.soundBullet = new AudioClip("bullet");
		control.soundShield = new AudioClip("shield");
		control.soundEatItem = new AudioClip("eatItem");
		control.soundEatCoin = new AudioClip("eatCoin");
		control.soundDie = new AudioClip("die");
		hero.AddComponent<Rigidbody2D>();
		Animator animator = hero.AddComponent<Animator>();
		animator.AddClipEvents("status", 100, "NotAttact");
		animator.AddClipEvents("status", 101, "NotAttact");
		animator.AddClipEvents("status", 200, "GameOver");
		hero.AddComponent<AudioSource>();
		hero.AddComponent<PointEffector2D>();
		// The hero has two colliders: a solid one, and a trigger circle whose radius the magnet
		// test reads (2.7 at magnet level 4).
		hero.AddComponent<Collider2D>();
		hero.AddComponent<CircleCollider2D>().isTrigger = true;
	}

	/// <summary>
	/// Every box is 8 by 6, so keys at y -2 sit near its lower edge.
	/// </summary>
	static GameObject Box(string name, GameObject prefabs) { return Sprite(name, 8, 6, prefabs); }

	// A sprite button of a box.
	static GameObject Key(string name, GameObject box, float x) { return Sprite(name, 1.6f, 0.8f, box, x, -2); }

	static void Keys(GameObject box, params ButtonControl.ButtonType[] types)
	{
		for (int i = 0; i < types.Length; i++) {
			// A key's name is the enum name without its button prefix (buttonResume gives Resume).
			// x = 2i - n + 1 spaces n keys two units apart around 0: four keys get -3, -1, 1 and
			// 3.
			Key(types[i].ToString().Substring("button".Length), box, 2 * i - types.Length + 1).AddComponent<ButtonControl>().type = types[i];
		}
	}

	static GameObject BoxRecord(GameObject prefabs)
	{
		GameObject box = Box("BoxRecord", prefabs);
		BoxRecordControl control = box.AddComponent<BoxRecordControl>();
		GameObject canvas = Obj("Canvas", box);
		Texts(canvas, "txtBestLength", "txtTotalKills", "txtLength", "txtTotalCoins");
		UIButton("Back", canvas, control, "ButtonBackCliked");
		return box;
	}

	static GameObject BoxPowerUp(GameObject prefabs)
	{
		GameObject box = Box("BoxPowerUp", prefabs);
		BoxPowerUpControl control = box.AddComponent<BoxPowerUpControl>();
		GameObject canvas = Obj("Canvas", box);
		foreach (string item in new[] { "Health", "Bullet", "Magnet", "Shield", "KillTime", "Huge" }) {
			Texts(canvas, "txt" + item + "Level", "txt" + item + "Cost");
			UIButton("btn" + item, canvas, control, "Button" + item + "Click");
		}
		Texts(canvas, "txtTotalCoins");
		// Each key carries its own BoxPowerUpControl with a boxId, separate from the box's
		// control, which has no boxId set.
		Key("Store", box, -2).AddComponent<BoxPowerUpControl>().boxId = BoxPowerUpControl.BoxItem.buttonStore;
		Key("Back", box, 2).AddComponent<BoxPowerUpControl>().boxId = BoxPowerUpControl.BoxItem.buttonBack;
		return box;
	}

	static GameObject BoxNotEnoughCoin(GameObject prefabs)
	{
		GameObject box = Box("BoxNotEnoughCoin", prefabs);
		box.AddComponent<BoxNotEnoughCoin>();
		// In an expression the simple name BoxNotEnoughCoin finds this class's method of that
		// name, so the component type's enum is reached through global::.
		Key("Yes", box, -2).AddComponent<BoxNotEnoughCoin>().boxId = global::BoxNotEnoughCoin.BoxItem.buttonYes;
		Key("No", box, 2).AddComponent<BoxNotEnoughCoin>().boxId = global::BoxNotEnoughCoin.BoxItem.buttonNo;
		return box;
	}

	static GameObject BoxStore(GameObject prefabs)
	{
		GameObject box = Box("BoxStore", prefabs);
		BoxStoreControl control = box.AddComponent<BoxStoreControl>();
		GameObject canvas = Obj("Canvas", box);
		for (int i = 0; i < 4; i++) {
			// The four packs are bound to ButtonStore0Processing through ButtonStore3Processing.
			UIButton("Pack" + i, canvas, control, "ButtonStore" + i + "Processing");
		}
		UIButton("Back", canvas, control, "ButtonBackProcesssing");
		return box;
	}

	static GameObject BoxOption(GameObject prefabs)
	{
		GameObject box = Box("BoxOption", prefabs);
		BoxOptionControl control = box.AddComponent<BoxOptionControl>();
		GameObject canvas = Obj("Canvas", box);
		control.buttonSound = UIToggle("Sound", canvas, control, "ButtonSoundClicked");
		control.buttonMusic = UIToggle("Music", canvas, control, "ButtonMusicClicked");
		Key("Credits", box, -3).AddComponent<BoxOptionControl>().boxId = BoxOptionControl.BoxItem.buttonCredits;
		Key("Rating", box, 0).AddComponent<BoxOptionControl>().boxId = BoxOptionControl.BoxItem.buttonRating;
		Key("Back", box, 3).AddComponent<BoxOptionControl>().boxId = BoxOptionControl.BoxItem.buttonBack;
		return box;
	}

	static GameObject BoxCredits(GameObject prefabs)
	{
		GameObject box = Box("BoxCredits", prefabs);
		box.AddComponent<BoxCreditsControl>();
		Key("Back", box, 0).AddComponent<BoxCreditsControl>().boxId = BoxCreditsControl.BoxItem.buttonBack;
		return box;
	}

	static GameObject BoxPause(GameObject prefabs)
	{
		GameObject box = Box("BoxPause", prefabs);
		box.AddComponent<BoxPauseControl>();
		Keys(box, ButtonControl.ButtonType.buttonResume, ButtonControl.ButtonType.buttonOption, ButtonControl.ButtonType.buttonHome, ButtonControl.ButtonType.buttonRetry);
		return box;
	}

	static GameObject BoxSaveMe(GameObject prefabs)
	{
		GameObject box = Box("BoxSaveMe", prefabs);
		box.AddComponent<BoxSaveMeControl>();
		for (int i = 0; i < 3; i++) {
			// Three sprites named obj0 to obj2 are placed at x -2, 0 and 2.
			Sprite("obj" + i, 1, 1, box, 2 * i - 2, 0);
		}
		return box;
	}

	static GameObject BoxYouDie(GameObject prefabs)
	{
		GameObject box = Box("BoxYouDie", prefabs);
		box.AddComponent<BoxYouDieControl>();
		GameObject canvas = Obj("Canvas", box);
		Texts(canvas, "txtCoins", "txtKills", "txtLength", "txtTotalCoins");
		Keys(box, ButtonControl.ButtonType.buttonHome, ButtonControl.ButtonType.buttonRetry, ButtonControl.ButtonType.buttonShop, ButtonControl.ButtonType.buttonSaveMe);
		GameObject playAgain = Obj("PlayAgain", canvas);
		// The GameOverControl sits on the button object itself and is the listener's target; the
		// test clicks PlayAgain and expects MainScene.
		playAgain.AddComponent<Button>().onClick.AddPersistentListener(playAgain.AddComponent<GameOverControl>(), "ClickPlayAgain");
		return box;
	}
}
