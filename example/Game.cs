// The start: does the engine's part for the scripts. It builds their three scenes in code, with blank
// placeholders for art, and plays them from input lines "FRAMES ITEM, ITEM, ...".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Begin picks the level by index into the builders passed to PlayerLoop.Start, in the order menu
/// 0, cut scene 1, main 2.
/// </summary>
public static class Game {
	/// <summary>
	/// Frames played since the last Begin, counted across Step calls; only frames that ran are
	/// added.
	/// </summary>
	static int frames;

	public static void Main() {
		Begin(0);
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine()) != null) {
			Step(line);
		}
	}

	/// <summary>
	/// Resets the count before PlayerLoop.Start clears the world, so t starts at zero for each
	/// level.
	/// </summary>
	public static void Begin(int level) {
		frames = 0;
		PlayerLoop.Start(level, MenuScene, CutScene, MainScene);
	}

	// Runs the frames that one input line asks for, then prints what the game shows.
	public static void Step(string line) {
		// Splits into at most two parts, so a key with a space survives: "60 left shift" gives 60
		// frames with "left shift" held.
		var words = line.Trim().Split(' ', 2);
		var keys = new List<string>();
		var axes = new Dictionary<string, float>();
		string hover = null, click = null, button = null;
		// Items are split on commas and trimmed. A prefix picks click, hover or button, an = makes
		// an axis parsed with the invariant culture, and anything else is a held key. "6
		// Horizontal=1, d" sets Horizontal to 1 and holds d for six frames.
		foreach (var item in words.Length > 1 ? words[1].Split(',').Select(i => i.Trim()) : []) {
			if (item.StartsWith("click ")) click = item[6..];
			else if (item.StartsWith("hover ")) hover = item[6..];
			else if (item.StartsWith("button ")) button = item[7..];
			else if (item.Contains('=')) axes[item.Split('=')[0]] = float.Parse(item.Split('=')[1], CultureInfo.InvariantCulture);
			else keys.Add(item);
		}
		// The count is parsed on every pass, and the loop stops as soon as a frame sets quit.
		for (int i = 0; i < int.Parse(words[0]) && !PlayerLoop.quit; i++, frames++) {
			// Hover is repeated each frame so the object stays hovered; click and button go only
			// into the first frame, so "5 click Play" presses once.
			PlayerLoop.Frame(keys, axes, GameObject.Find(hover), i == 0 ? GameObject.Find(click) : null, i == 0 ? button : null);
		}
		if (PlayerLoop.quit) {
			Console.WriteLine("quit");
			return;
		}
		// Time is frames over 60, to match the stub's fixed deltaTime: 90 frames print t=1.50.
		Console.WriteLine($"t={frames / 60f:0.00} level={Application.loadedLevel}");
		// Holds only what OnGUI drew in the last frame, because PlayerLoop clears the boxes before
		// each OnGUI.
		foreach (var text in PlayerLoop.boxes) {
			Console.WriteLine("  box " + text);
		}
		foreach (var g in PlayerLoop.Live()) {
			var c = g.GetComponent<core>();
			// Only an object that has a renderer, disabled, is marked; with no renderer the
			// comparison is false.
			var hidden = g.renderer?.enabled == false ? " hidden" : "";
			Console.WriteLine("  " + g.name + " " + g.transform.position + hidden + (c == null ? "" : $" stage={c.stage} totalDensity={c.totalDensity:0.##} barratio={c.barratio:0.##}"));
		}
	}

	/// <summary>
	/// The GameObject constructor makes the object live, so scripts added here get Awake at once.
	/// </summary>
	static GameObject Make(string name, float x, float y, float scaleX = 1, float scaleY = 1) {
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		g.transform.localScale = new Vector3(scaleX, scaleY, 1);
		return g;
	}

	static void MenuScene() {
		Make("SceneHandler", 0, 0).AddComponent<SceneHandler>().showHandler = true;
		Make("Play", 0, 5).AddComponent<menuBehavior>().levelID = 1;
		Make("Quit", 0, -5).AddComponent<menuBehavior>().levelID = 500;
		var well = Make("GravityWell", 0, 0, 4, 4);
		well.tag = "gravity";
		well.AddComponent<gravitas>();
		well.AddComponent<Collider>().isTrigger = true;
		// A prefab is not live, so its components get no Awake, Start or physics; the spawner's
		// clones copy its Rigidbody and Collider.
		var cube = PlayerLoop.Prefab("Cube");
		cube.AddComponent<Rigidbody>();
		cube.AddComponent<Collider>();
		Make("CubeSpawner", 1, 0).AddComponent<spawncube>().cubey = cube;
	}

	static void CutScene() {
		Make("Story", 0, -10).AddComponent<moveUp>();
		Make("Planet", 10, 0).AddComponent<nudgerotate>().nudge = new Vector3(0, 0.5f, 0);
		Player("Astronaut1", "play1", 1, -10, null);
		Make("CueBall", -8, 0).AddComponent<Renderer>().gameObject.AddComponent<visualcueball>();
		Make("Start", 0, -5).AddComponent<menuBehavior>().levelID = 2;
	}

	static void MainScene() {
		var win = Make("WinCondition", 0, 0).AddComponent<WinConScript>();
		win.play1Wins = PlayerLoop.Prefab("Player1Wins");
		win.play2Wins = PlayerLoop.Prefab("Player2Wins");
		win.winQuote = PlayerLoop.Prefab("WinQuote");
		win.menuButton = PlayerLoop.Prefab("MenuButton");
		win.menuButton.AddComponent<menuBehavior>().levelID = 0;
		var cores = new[] { Player("core", "play1", 1, -10, win.gameObject), Player("core2", "play2", 2, 10, win.gameObject) };
		for (int id = 1; id <= 2; id++) {
			var meteor = PlayerLoop.Prefab(id == 1 ? "Meteor" : "Meteor2");
			meteor.AddComponent<Rigidbody>();
			meteor.AddComponent<Collider>();
			meteor.AddComponent<Renderer>();
			meteor.AddComponent<particles>().showTheD = true;
			var spawner = Make("Spawner" + id, 0, 0).AddComponent<movespawner>();
			spawner.radiusdistance = 20;
			spawner.degreestart = id == 1 ? 0 : 6;
			spawner.type1 = meteor;
			var bar = Make("Bar" + id, id == 1 ? -40 : 40, 35);
			bar.AddComponent<Renderer>();
			var progress = bar.AddComponent<progressbar>();
			progress.dependent = cores[id - 1];
			// One texture per stage: the tests expect texarray[stage - 1] on the bar's material.
			progress.texarray = [new Texture(), new Texture(), new Texture(), new Texture()];
		}
		// Four solid colliders bound a field 140 wide and 80 high around the origin.
		Make("LeftWall", -70, 0, 1, 80).AddComponent<Collider>();
		Make("RightWall", 70, 0, 1, 80).AddComponent<Collider>();
		Make("TopWall", 0, 40, 140, 1).AddComponent<Collider>();
		Make("BottomWall", 0, -40, 140, 1).AddComponent<Collider>();
	}

	// A core as MainScene has it: the scripts, the pulse prefab, the charge marker and the event horizon.
	static GameObject Player(string name, string tag, int playerID, float x, GameObject winCondition) {
		var player = Make(name, x, 0);
		player.tag = tag;
		player.AddComponent<Renderer>();
		player.AddComponent<Collider>();
		player.AddComponent<AudioSource>();
		// A trigger ten times the core's size, parented so that the Transform stub moves it along
		// with the core.
		var horizon = Make("eventhorizon", x, 0, 10, 10);
		horizon.transform.parent = player.transform;
		horizon.AddComponent<Collider>().isTrigger = true;
		var c = player.AddComponent<core>();
		c.horizon = horizon;
		c.mePlaya = player;
		c.winCondition = winCondition;
		c.explosion = new AudioClip { name = "explosion" };
		var pulse = PlayerLoop.Prefab("Pulse" + playerID);
		pulse.AddComponent<Renderer>();
		pulse.AddComponent<Collider>().isTrigger = true;
		pulse.AddComponent<pulsevelocity>();
		pulse.AddComponent<PulseBehavior>().pulseID = playerID;
		var controls = player.AddComponent<AstroControls>();
		controls.playerID = playerID;
		controls.pulse0 = Make("Charge" + playerID, 0, 0);
		// Both fields share one prefab, so clones are named Pulse1(Clone) or Pulse2(Clone).
		controls.pulse1 = controls.pulse12 = pulse;
		controls.transparentBlue = new Material { color = Color.blue };
		return player;
	}
}
