// Plays the engine's part: builds a scene as its scene file would, calls Start, then runs each step.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	public static void Main(string[] args) {
		// The first argument picks the scene: "store" builds the store, and anything else builds
		// the game. Each later argument is a step. A step with a colon, such as "mouse:0,300", is
		// a press. Any other step is a method name sent to the components on the script's own
		// GameObject. The state is printed once at the start and again after every step.
		MonoBehaviour script = args[0] == "store" ? Store() : Game();
		Print(script);
		foreach (var step in args.Skip(1)) {
			if (step.Contains(':')) Press(step); else script.gameObject.SendMessage(step);
			Print(script);
		}
	}

	public static StoreManager Store() {
		SceneManager.LoadScene("Store");
		var store = new GameObject("Store").AddComponent<StoreManager>();
		// Slots 0 to 5 are the six upgrades' prices, and slot 6 shows the egg count.
		store.PriceTexts = Enumerable.Range(0, 7).Select(i => new GameObject("Price").AddComponent<Text>()).ToArray();
		store.GreenBars = Enumerable.Range(0, 6).Select(i => new GameObject("GreenBar")).ToArray();
		// Start is sent only after every field is wired, so each script's Start sees them set.
		Frame("Start");
		return store;
	}

	// The background leaves the bottom 200 pixels, under the fire button, bare.
	public static TurrentGunController Game() {
		SceneManager.LoadScene("Game");
		new GameObject("Main Camera").AddComponent<Camera>();
		// The box spans x -3 to 3 and y -3 to 5. With the camera's 0.01 world units per pixel,
		// that covers the full 600-pixel width. Screen y 200 maps to world y -3.
		var background = new GameObject("Background").AddComponent<BoxCollider>();
		background.transform.position = new Vector3(0, 1, 10);
		background.size = new Vector3(6, 8, 1);
		var turret = new GameObject("Turret").AddComponent<TurrentGunController>();
		turret.transform.position = new Vector3(0, -3, 0);
		turret.Offset = -90;
		turret.FireLocation = new GameObject("FireLocation");
		turret.FireLocation.transform.position = new Vector3(0, -2.5f, 0);
		turret.BlueBerry = new GameObject("BlueBerry");
		turret.PauseMenu = new GameObject("PauseMenu");
		// The same TutorialManager is reachable through the returned turret, which is how Print
		// finds it.
		var tm = turret.tm = new GameObject("Tutorial").AddComponent<TutorialManager>();
		tm.Hand = new GameObject("Hand");
		tm.Hand.AddComponent<SpriteRenderer>();
		tm.Hand.SetActive(false);
		tm.Hand2 = new GameObject("Hand2");
		tm.Hand2.AddComponent<Image>();
		tm.Hand2.SetActive(false);
		tm.FireBar = new GameObject("FireBar");
		Frame("Start");
		return turret;
	}

	static void Frame(string method) {
		// Only active objects receive the message. Objects created during the loop are not in the
		// array and wait until the next frame.
		foreach (var o in GameObject.FindObjectsOfType<GameObject>()) o.SendMessage(method);
	}

	// A press held for 30 frames, a second.
	public static void Press(string step) {
		// For example, "touch:0,100" splits into touch, 0 and 100. The kind is skipped, which
		// gives the point (0,100).
		var xy = step.Split(':', ',').Skip(1).Select(float.Parse).ToArray();
		bool mouse = step.StartsWith("mouse");
		Input.mousePosition = new Vector3(xy[0], xy[1], 0);
		// Every frame advances the clock by a thirtieth of a second. Mouse down is true only on
		// the first frame. A touch step keeps the mouse flags false and supplies one touch at the
		// same point instead.
		for (int frame = 0; frame < 30; frame++) {
			Time.deltaTime = 1f / 30;
			Time.time += Time.deltaTime;
			Input.mouseHeld = mouse;
			Input.mouseDown = mouse && frame == 0;
			Input.touches = mouse ? new Touch[0] : new[] { new Touch { position = Input.mousePosition } };
			Frame("Update");
		}
		// The pointer position is kept, but nothing is held between presses.
		Input.mouseHeld = false;
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// Instantiate names its copies "BlueBerry(Clone)", so only spawned shots match, and only while
	/// they are active.
	/// </summary>
	public static GameObject[] BlueBerries() => GameObject.FindObjectsOfType<GameObject>().Where(o => o.name == "BlueBerry(Clone)").ToArray();

	static void Print(MonoBehaviour script) {
		if (script is StoreManager store) {
			var bars = store.GreenBars.Select(b => b.transform.localScale.x.ToString("0.0"));
			Console.WriteLine($"{string.Join(" | ", store.PriceTexts.Select(t => t.text))}; bars {string.Join(" ", bars)}; scene {SceneManager.GetActiveScene().name}");
			return;
		}
		var tm = ((TurrentGunController)script).tm;
		// The hint is the colour of Hand if it is shown, otherwise that of Hand2, otherwise null,
		// which prints as nothing.
		var hint = tm.Hand.activeSelf ? tm.Hand.GetComponent<SpriteRenderer>().color : tm.Hand2.activeSelf ? tm.Hand2.GetComponent<Image>().color : (Color?)null;
		var berries = BlueBerries().Select(b => $" {b.transform.position} z {b.transform.eulerAngles.z:0.0}");
		Console.WriteLine($"z {script.transform.eulerAngles.z:0.0}; blueberries{string.Concat(berries)}; Hand {tm.Hand.activeSelf}, Hand2 {tm.Hand2.activeSelf}, FireBar {tm.FireBar.activeSelf}, tutorial {tm.gameObject.activeSelf}; hint {hint}");
	}
}
