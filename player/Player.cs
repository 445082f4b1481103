// The stand-in host (the engine's part, not the engine): it registers the scenes, loads Home, then
// takes one command a line from standard input, runs one frame step after each and prints a short
// state. Commands: wait S, tap NAME, click NAME, hit NAME OTHER, move NAME X Y, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
	readonly TextWriter output;
	bool ended;

	public Player(TextWriter output)
	{
		this.output = output;
		Engine.Reset();
		Engine.Log = output.WriteLine;
		Scenes.Register();
		Engine.LoadScene(0);
		Step();
		PrintState();
	}

	public static void Main()
	{
		Player player = new Player(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null && player.Execute(line)) {
		}
		player.Quit();
	}

	// Unloads the scene (the hero saves); the program then ends.
	public void Quit()
	{
		if (!ended) {
			ended = true;
			Engine.Quit();
		}
	}

	// Runs one command; false once the program is to end.
	public bool Execute(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return true;
		}
		if (words[0] == "quit") {
			Quit();
			return false;
		}
		string problem = Run(words);
		if (problem != null) {
			output.WriteLine(problem);
			return true;
		}
		Step();
		PrintState();
		return true;
	}

	// One frame step. Where it ends with a scene loaded, that scene's first frame runs too, as the
	// engine shows a scene only after it (the camera is another one once a scene has loaded).
	static void Step()
	{
		Camera camera = Camera.main;
		Engine.Step();
		if (!ReferenceEquals(camera, Camera.main)) {
			Engine.Step();
		}
	}

	// Carries out the command; a line that says what is wrong when nothing was done.
	string Run(string[] words)
	{
		float x, y;
		GameObject target = null, other = null;
		if (words.Length > 1 && Array.IndexOf(new[] { "tap", "click", "hit", "move" }, words[0]) >= 0) {
			target = Named(words[1], words[0] == "click");
			if (target == null) {
				return "no active object named " + words[1] + (words[0] == "click" ? " with a button or toggle" : "");
			}
		}
		switch (words[0] + " " + words.Length) {
		case "wait 2":
			if (!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) || x < 0) {
				return "usage: wait SECONDS";
			}
			for (int i = (int)Math.Round(x / Engine.FrameTime); i > 0; i--) {
				Engine.Step();
			}
			return null;
		case "tap 2":
			target.SendMessage("OnMouseDown");
			target.SendMessage("OnMouseUp");
			return null;
		case "click 2":
			Button button = target.GetComponent<Button>();
			Toggle toggle = target.GetComponent<Toggle>();
			if (button != null && button.enabled) {
				button.onClick.Invoke();
			} else if (toggle != null && toggle.enabled) {
				toggle.isOn = !toggle.isOn;
				toggle.onValueChanged.Invoke();
			} else {
				return words[1] + " is not enabled";
			}
			return null;
		case "hit 3":
			other = Named(words[2], false);
			if (other == null) {
				return "no active object named " + words[2];
			}
			return Contact(target, other);
		case "move 4":
			if (!float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
				return "usage: move NAME X Y";
			}
			target.transform.position = new Vector3(x, y);
			return null;
		}
		return "unknown command: " + string.Join(" ", words) + " (wait S, tap NAME, click NAME, hit NAME OTHER, move NAME X Y, quit)";
	}

	// The newest active object of that name: the one on top.
	public static GameObject Named(string name, bool clickable)
	{
		for (int i = Engine.Objects.Count - 1; i >= 0; i--) {
			GameObject go = Engine.Objects[i];
			if (go.name == name && go.activeInHierarchy && (!clickable || go.GetComponent<Button>() != null || go.GetComponent<Toggle>() != null)) {
				return go;
			}
		}
		return null;
	}

	// Triggers when either one's first collider is a trigger, else collisions; to each of the two.
	static string Contact(GameObject a, GameObject b)
	{
		Collider2D colliderA = a.GetComponent<Collider2D>(), colliderB = b.GetComponent<Collider2D>();
		if (colliderA == null || colliderB == null) {
			return (colliderA == null ? a.name : b.name) + " has no collider";
		}
		if (colliderA.isTrigger || colliderB.isTrigger) {
			a.SendMessage("OnTriggerEnter2D", colliderB);
			b.SendMessage("OnTriggerEnter2D", colliderA);
		} else {
			a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
			b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
		}
		return null;
	}

	void PrintState()
	{
		Camera camera = Camera.main;
		AudioSource music = camera == null ? null : camera.GetComponent<AudioSource>();
		output.WriteLine(Engine.SceneName + " | timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture)
			+ " | banner " + GoogleMobileAds.Api.BannerView.State + " | music " + (music != null && music.isPlaying ? "on" : "off"));
		List<string> seen = new List<string>();
		Dictionary<string, int> counts = new Dictionary<string, int>();
		List<string> texts = new List<string>();
		foreach (GameObject go in Engine.Objects) {
			if (!go.activeInHierarchy) {
				continue;
			}
			Text text = go.GetComponent<Text>();
			if (text != null) {
				texts.Add(go.name + "=" + text.text);
			}
			if (OnScreen(go, camera)) {
				SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
				string name = sprite != null && sprite.color.a < 1 ? go.name + " (alpha " + sprite.color.a.ToString("0.##", CultureInfo.InvariantCulture) + ")" : go.name;
				if (!counts.ContainsKey(name)) {
					seen.Add(name);
					counts[name] = 0;
				}
				counts[name]++;
			}
		}
		output.WriteLine("  on screen: " + string.Join(", ", seen.ConvertAll(n => counts[n] > 1 ? n + " x" + counts[n] : n)));
		if (texts.Count > 0) {
			output.WriteLine("  texts: " + string.Join(", ", texts));
		}
	}

	// A UI button or toggle, or an enabled sprite within the camera's view.
	static bool OnScreen(GameObject go, Camera camera)
	{
		if (go.GetComponent<Button>() != null || go.GetComponent<Toggle>() != null) {
			return true;
		}
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer == null || !renderer.enabled || camera == null) {
			return false;
		}
		Bounds bounds = renderer.bounds;
		Vector3 view = camera.transform.position;
		return Math.Abs(bounds.center.x - view.x) < camera.orthographicSize * camera.aspect + bounds.size.x / 2
			&& Math.Abs(bounds.center.y - view.y) < camera.orthographicSize + bounds.size.y / 2;
	}
}
