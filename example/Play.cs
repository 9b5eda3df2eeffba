// The typed actions of shared/HOST.md, one a line: the host's part between the player and GameScene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns each typed line into input and frames on the scene it was given, and answers with a short
/// message or an empty string.
/// </summary>
public sealed class Play {
	public readonly GameScene scene;
	/// <summary>
	/// Taken from Screen's size when the static field is initialized. Every tap and drag starts
	/// from this point.
	/// </summary>
	static readonly Vector3 Centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

	public Play(GameScene scene) { this.scene = scene; }

	// A fresh run: GameScene loaded (inspector values changed by setup, if any) and its first frame
	// played; a seed makes the run repeatable.
	public static Play Start(int? seed = null, Action<GameScene> setup = null) {
		// Statics are reset before InitState, so the reset does not undo the seed.
		Host.FreshRun(typeof(Refs).Assembly);
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
		var play = new Play(GameScene.Load());
		// setup runs after Load, when Awake and OnEnable have already run, but before the first
		// Frame, so changed values are in place before any Start or Update.
		setup?.Invoke(play.scene);
		Host.Frame();
		return play;
	}

	// Performs one action; returns what the host has to say about it ("" when nothing).
	public string Do(string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		// Only a fourth word becomes an argument, and later words are dropped. It stays a string
		// for Host.Send to convert.
		object arg = words.Length > 3 ? words[3] : null;
		switch (words[0]) {
			case "tap":
				// The press lasts one frame. The release is only seen on the next frame that runs.
				Host.Press(Centre);
				Host.Frame();
				Host.Release();
				return "";
			case "drag":
				float dx = float.Parse(words[1], CultureInfo.InvariantCulture);
				Host.Press(Centre);
				Host.Frame();
				// The pointer moves dx/10 each frame. For example, drag 3 moves 0.3 per frame and
				// ends 3 right of the centre after ten frames.
				for (int i = 1; i <= 10; i++) {
					Host.Move(Centre + new Vector3(dx * i / 10, 0, 0));
					Host.Frame();
				}
				Host.Release();
				Host.Frame();
				return "";
			case "wait":
				// Host.Run rounds seconds to whole frames: wait 1 runs 60 frames.
				Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				return "";
			case "click":
				// The first active object by that name that has a Button, in scene order.
				GameObject button = Host.FindAll(words[1]).FirstOrDefault(g => g.activeInHierarchy && g.GetComponent<Button>() != null);
				if (button == null) return words[1] + " is not shown";
				if (!button.GetComponent<Button>().interactable) return words[1] + " is not interactable";
				GameObject target = scene.clickTargets.TryGetValue(button, out GameObject t) ? t : button;
				return Send(target, words[2], arg);
			case "event":
				GameObject go = Host.Find(words[1], true);
				return go == null ? words[1] + " is not shown" : Send(go, words[2], arg);
			case "state":
				Animator animator = Host.Find(words[1], true)?.GetComponentInChildren<Animator>();
				if (animator == null) return words[1] + " is not shown";
				// Play is called inside the frame, after any Start and before Update.
				Host.Frame(() => animator.Play(words[2]));
				return "";
			case "touch":
				GameObject mine = Host.Find(words[1], true);
				if (mine == null) return words[1] + " is not shown";
				// Of the active objects with that name, the one nearest to mine is used.
				GameObject other = Host.FindAll(words[2]).Where(g => g.activeInHierarchy)
					.OrderBy(g => (g.transform.position - mine.transform.position).magnitude).FirstOrDefault();
				if (other == null) return words[2] + " is not shown";
				bool contact = false;
				Host.Frame(() => contact = Host.Touch(mine, other));
				return contact ? "" : "no contact";
			case "show":
				return Show();
		}
		return "unknown action: " + words[0];
	}

	static string Send(GameObject go, string method, object arg) {
		int receivers = 0;
		// The send runs inside a frame, after Start and before Update. The reply names the object
		// only when no script on it has the method.
		Host.Frame(() => receivers = arg == null ? Host.Send(go, method) : Host.Send(go, method, arg));
		return receivers == 0 ? "no script on " + go.name + " has " + method : "";
	}

	string Show() {
		Refs refs = scene.refs;
		Transform canvas = refs.MainMenu.transform.parent;
		var shown = Enumerable.Range(0, canvas.childCount).Select(i => canvas.GetChild(i).gameObject)
			.Concat(new[] { refs.Gifts, refs.PrizeMachine, refs.CharSelect, refs.Elevator })
			.Where(g => g.activeInHierarchy).Select(g => g.name);
		// The selected index is shown plus one so it matches the char names, which start at char1.
		Transform driller = GameObject.FindGameObjectWithTag("P1").transform;
		var lines = new List<string> {
			"menus: " + string.Join(", ", shown),
			string.Format(CultureInfo.InvariantCulture, "score {0}, best {1}, gems {2}, selected char{3}, camera y {4:F2}, driller {5}",
				Refs.score, PlayerPrefs.GetInt("best"), PlayerPrefs.GetInt("gems"), PlayerPrefs.GetInt("selected") + 1, Camera.main.transform.position.y, driller.position),
			"texts: " + string.Join(" | ", canvas.GetComponentsInChildren<Text>()
				.Where(t => t.enabled && t.text != "").Select(t => t.name + " \"" + t.text + "\"")),
		};
		// Calls are cleared after each show, so each show lists only what was logged since the
		// previous one.
		lines.AddRange(Host.Calls.Select(c => "  " + c));
		Host.Calls.Clear();
		return string.Join(Environment.NewLine, lines);
	}
}
