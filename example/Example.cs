// The example does Unity's part for the game: it builds each scene's objects with the values the
// editor would give them (placeholders: no art, no geometry), runs the stand-in engine's fixed steps,
// and feeds it keys and touches read from standard input, printing a line of state after each line.
// A line is one step, or N steps when it holds a whole number N; a key named on it is pressed on its
// first step and held to its last; `touch NAME` keeps the player touching the first live object of
// that name, `touch NAME OTHER` two named objects, for the line's steps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example {
	/// <summary>
	/// Play loads index 0; LoadScene by name looks the name up here, and a name not listed gives
	/// -1, so nothing loads.
	/// </summary>
	static readonly string[] scenes = { "Intro Scene", "All Levels", "Win Scene" };
	/// <summary>
	/// Level L starts at y 450 + (L - 1) * 1242: level 2 at 1692 and level 9 at 10386, the heights
	/// the tests read.
	/// </summary>
	const float LevelHeight = 1242f;

	public static void Main() {
		Start();
		for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
	}

	// A new play, as Play in the editor: statics start fresh and the first scene is loaded.
	public static void Start() {
		// Play destroys every object of an earlier play, so a static still holding the old
		// GlobalControl would outlive its object; the tests start many plays in one process.
		GlobalControl.Instance = null;
		Engine.Play(scenes, Build);
	}

	/// <summary>
	/// First in creation order among live objects, or null; with six Fire objects, Fire means the
	/// earliest still live.
	/// </summary>
	public static GameObject Find(string name) => Engine.Live.FirstOrDefault(o => o.name == name);

	public static string Run(string line) {
		int steps = 1;
		var keys = new List<KeyCode>();
		var names = new List<string>();
		// Each word is tried as a count, then as a case-sensitive key name, then kept as a name:
		// "touch Platform DownArrow 14" is 14 steps of DownArrow touching Platform. A later count
		// replaces an earlier one, and zero or less runs no step but still returns the state.
		foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			if (int.TryParse(word, out int n)) steps = n;
			else if (Enum.TryParse(word, out KeyCode key)) keys.Add(key);
			else if (word != "touch") names.Add(word);
		}
		var pair = names.Count == 1 ? (Find("Player"), Find(names[0]))
			: names.Count == 2 ? (Find(names[0]), Find(names[1])) : (null, null);
		// A name with no live object drops the contact instead of failing.
		var contacts = pair.Item1 != null && pair.Item2 != null ? new[] { pair } : new (GameObject, GameObject)[0];
		// The pair is looked up once per line; if one side is destroyed midway, Engine stops
		// counting it as touching.
		for (int i = 0; i < steps; i++) Engine.Step(i == 0 ? keys : new List<KeyCode>(), keys, contacts);
		return State();
	}

	/// <summary>
	/// Runs on every load after Engine has destroyed the objects not kept by DontDestroyOnLoad, so
	/// each scene starts from these objects plus the survivors.
	/// </summary>
	static void Build(string scene) {
		var camera = Make("Main Camera", "Untagged", 0f, 368.8f);
		camera.AddComponent<Camera>();
		camera.AddComponent<GlobalControl>().colorChoices = new Color[4];
		// 1242 / 32 = 38.8125 per step, divided by the 0.02 s step, is 1940.625 per second.
		Make("Main").AddComponent<Main>().cameraSpeed = 1940.625f; // a level's 1242 in 32 steps
		Make("Buttons").AddComponent<Button>().green = new bool[4];
		var player = Make("Player");
		player.AddComponent<SpriteRenderer>();
		var character = player.AddComponent<Character>();
		character.charStart = Enumerable.Range(0, 13).Select(i => new Vector3(-600f, 450f + i * LevelHeight, 0f)).ToArray();
		Make("Platform").layer = 9;
		if (scene == "Intro Scene") Make("Button4", "Button4").AddComponent<Renderer>();
		if (scene != "All Levels") return;

		for (int level = 3; level <= 13; level++) {
			// Four spawns 160 apart, going down from the level's start; level 3 gets y 2934, 2774,
			// 2614 and 2454.
			var spawns = Enumerable.Range(0, 4).Select(i => new Vector3(-400f, 450f + (level - 1) * LevelHeight - i * 160f, 0f));
			typeof(Character).GetField("L" + level + "FireEnemySpawns").SetValue(character, spawns.ToArray());
		}
		// A template: not live, so Find and the enemies count ignore it until copies are
		// instantiated.
		character.fireEnemy = new GameObject("FireEnemy", true);
		character.fireEnemy.AddComponent<Collider>();
		character.fireEnemy.AddComponent<FireEnemy>();
		character.bombExplosions = Enumerable.Range(1, 5).Select(i => new GameObject("Explosion" + i, true)).ToArray();
		// Names run RedL<level>-<index>; State lists only the current level's, and the hyphen
		// keeps level 1's prefix off RedL10 to RedL13.
		character.redLaserL6 = Lasers(6, 1)[0];
		character.redLasersL7 = Lasers(7, 4);
		character.redLasersL8 = Lasers(8, 3);
		character.redLaserL10 = Lasers(10, 2);
		character.redLasersL11 = Lasers(11, 5);
		character.redLasersL12 = Lasers(12, 4);
		character.redLasersL13 = Lasers(13, 4);
		character.L1text = Tutorial("L1text");
		character.L2text = Tutorial("L2text");
		character.L3text = Tutorial("L3text");
		character.L4TopText = Tutorial("L4TopText");
		character.L4BottomText = Tutorial("L4BottomText");
		character.L6text = Tutorial("L6text");

		for (int i = 1; i <= 4; i++) Make("Button" + i, "Button" + i).AddComponent<Renderer>();
		// Six of each; once one water is taken or one fire put out, Find hands the next touch to
		// the following copy.
		for (int i = 0; i < 6; i++) {
			foreach (var water in new[] { "WaterUp", "WaterDown", "WaterBoth" }) Make(water, water);
			Make("Fire", "Fire").AddComponent<Fire>();
		}
		foreach (var side in new[] { "Left", "Middle", "Right" }) Make("greenLazer" + side, "LaserGreen");
		Make("Wall").layer = 8;

		var panel = Make("Panel").AddComponent<PanelControl>();
		panel.levelText = Make("LevelText").AddComponent<Text>();
		panel.MoveUpText = Make("MoveUpText").AddComponent<Text>();
		panel.MoveDownText = Make("MoveDownText").AddComponent<Text>();
		panel.bombNumberText = Make("BombNumberText", "Untagged", 300f).AddComponent<Text>();
		panel.bombImage = Make("BombImage");
	}

	/// <summary>
	/// Every object gets a Collider, since Engine passes the other object's Collider to the trigger
	/// messages.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", float x = 0f, float y = 0f) {
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, 0f);
		o.AddComponent<Collider>();
		return o;
	}

	static GameObject[] Lasers(int level, int count) =>
		Enumerable.Range(0, count).Select(i => Make("RedL" + level + "-" + i, "LaserRed")).ToArray();

	static GameObject Tutorial(string name) {
		var o = Make(name);
		o.AddComponent<TextMesh>();
		return o;
	}

	static string State() {
		var global = GlobalControl.Instance;
		var character = Find("Player").GetComponent<Character>();
		var at = character.transform.position;
		string water = character.hasWaterUp ? "up" : character.hasWaterDown ? "down" : character.hasWaterBoth ? "both" : "none";
		var hud = new List<string>();
		// Only All Levels builds LevelText, so the hud stays empty on the intro and win scenes.
		var level = Find("LevelText");
		if (level != null) {
			hud.Add(level.GetComponent<Text>().text);
			var bomb = Find("BombNumberText");
			if (Find("BombImage").activeSelf) hud.Add("bombs " + bomb.GetComponent<Text>().text + " at x " + Number(bomb.transform.position.x));
			foreach (var name in new[] { "MoveUpText", "MoveDownText" }) {
				var text = Find(name).GetComponent<Text>();
				hud.Add(text.text + " (" + ColourName(text.color) + ")");
			}
		}
		var texts = Engine.Live.Select(o => (o.name, mesh: o.GetComponent<TextMesh>())).Where(t => t.mesh != null && t.mesh.text != "")
			.Select(t => t.name + ": " + t.mesh.text.Replace('\n', ' '));
		string lasers = "RedL" + global.currentLevel + "-";
		var green = Find("Buttons").GetComponent<Button>().green;
		return string.Join("; ",
			SceneManager.GetActiveScene().name,
			"level " + global.currentLevel,
			"floor " + character.currentFloor,
			"x " + Number(at.x) + " y " + Number(at.y),
			"colour " + ColourName(character.GetComponent<SpriteRenderer>().color) + (character.dying ? " dying" : ""),
			"water " + water,
			"fires " + character.fireDestroyedCount,
			"bombs " + global.bombNumberValue,
			"camera " + Number(Camera.main.transform.position.y),
			"hud [" + string.Join(" | ", hud) + "]",
			"texts [" + string.Join(" | ", texts) + "]",
			"green [" + string.Join(" ", Enumerable.Range(0, 4).Where(i => green[i]).Select(i => "Button" + (i + 1))) + "]",
			"lasers [" + string.Join(" ", Engine.Live.Where(o => o.name.StartsWith(lasers)).Select(o => o.name)) + "]",
			"enemies " + Engine.Live.Count(o => o.name == "FireEnemy"));
	}

	/// <summary>
	/// Up to two decimals with a dot in any culture: 283.864 gives 283.86, and -600 gives -600.
	/// </summary>
	static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

	static string ColourName(Color colour) {
		var names = new[] { ("yellow", Color.yellow), ("gray", Color.gray), ("magenta", Color.magenta),
			("black", Color.black), ("green", Color.green), ("red", Color.red) };
		// With no exact match, FirstOrDefault returns the default tuple, whose name is null, hence
		// "none".
		return names.FirstOrDefault(n => n.Item2 == colour).Item1 ?? "none";
	}
}
