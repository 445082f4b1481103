using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// A test that drives the player through its own command handling.
public abstract class Played : Fresh
{
	protected readonly StringWriter log = new StringWriter();
	protected Player player;

	protected Played() { player = new Player(log); }

	// Runs the commands and returns what they printed.
	protected string Do(params string[] commands)
	{
		int start = log.GetStringBuilder().Length;
		foreach (string command in commands) {
			player.Execute(command);
		}
		return log.ToString().Substring(start);
	}

	protected static HeroControl Hero { get { return HeroControl.heroInstall.GetComponent<HeroControl>(); } }

	protected static bool MusicOn { get { return Camera.main.GetComponent<AudioSource>().isPlaying; } }

	protected static string Banner { get { return GoogleMobileAds.Api.BannerView.State; } }

	// The newest active object of that name, or null.
	protected static GameObject Shown(string name) { return Player.Named(name, false); }

	protected static string Text(string name) { return Shown(name).GetComponent<Text>().text; }

	// From Home to the game scene behind the level-select button, with its scripts started.
	protected void Play(string level) { Do("click Play", "click " + level); }

	// Steps until an active object matches, as the map scripts spawn them, and one step more so
	// that its scripts have started.
	protected GameObject Await(Func<GameObject, bool> match)
	{
		for (int step = 0; step < 60 * 60; step++) {
			Engine.Step();
			for (int i = Engine.Objects.Count - 1; i >= 0; i--) {
				if (Engine.Objects[i].activeInHierarchy && match(Engine.Objects[i])) {
					Engine.Step();
					return Engine.Objects[i];
				}
			}
		}
		throw new InvalidOperationException("nothing matched in 60 s");
	}

	protected GameObject Await(string name) { return Await(go => go.name == name); }
}
