// The host's part: starts at the Menu scene and runs one frame after each command read from
// standard input (see README for the commands).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		Start();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	public static void Start() {
		// Both fields are static and outlive an earlier run in the same process: a leftover quit
		// would end the loop at once, and a timeScale of 0 would keep Frame from running
		// FixedUpdate and physics.
		Host.quit = false;
		Time.timeScale = 1f;
		Host.LoadLevel("Menu");
	}

	/// <summary>
	/// Uses the invariant culture, so that "0.5" parses the same under any system locale.
	/// </summary>
	static float number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>Carries out one command, then runs one frame.</summary>
	public static void Command(string line) {
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// A blank line runs no frame.
		if (w.Length == 0) return;
		switch (w[0]) {
			case "click":
				if (!Host.Click(w[1])) Console.WriteLine("nothing to press: " + w[1]);
				break;
			case "down":
				if (!Host.MouseDown(w[1], new Vector3(number(w[2]), number(w[3])))) Console.WriteLine("nothing to press: " + w[1]);
				break;
			case "drag": Host.MouseDrag(new Vector3(number(w[1]), number(w[2]))); break;
			case "up": Host.MouseUp(); break;
			case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			case "axis": Host.Axis(number(w[1])); break;
			case "wait":
				// Rounds the seconds to a count of 0.02 s frames and runs all but one of them
				// here, because the frame after the switch makes the last one. For example, wait 1
				// gives 50 frames in all, while wait 0 still gets that one frame.
				for (int i = (int)Math.Round(number(w[1]) / Host.FixedStep); i > 1 && !Host.quit; i--) Host.Frame();
				break;
			case "resize": Screen.width = (int)number(w[1]); Screen.height = (int)number(w[2]); break;
			case "show": show(w[1]); break;
			case "profile": profile(); break;
			// An unknown command returns before the frame, so time does not move.
			default: Console.WriteLine("unknown command: " + w[0]); return;
		}
		// If the command's own handlers set Host.quit, no frame follows.
		if (!Host.quit) Host.Frame();
	}

	static void show(string name) {
		var found = Host.Active().Where(g => g.name == name).ToList();
		// Names are tried first, and tags only when no active object has that name.
		if (found.Count == 0) found = Host.Active().Where(g => g.tag == name).ToList();
		foreach (var g in found) {
			var texts = g.GetComponentsInChildren<tk2dTextMesh>().Select(t => "\"" + t.text + "\"");
			Console.WriteLine(g.name + " active=" + g.activeInHierarchy + " " + g.transform.position + " " + string.Join(" ", texts));
		}
	}

	static void profile() {
		Profile p = MApplication.instance.profile;
		// Gives the stars of levels 0 to 15 in order, joined by commas.
		var stars = Enumerable.Range(0, 16).Select(p.getStars);
		Console.WriteLine("gold=" + p.gold + " levels=" + p.levels + " rpg=" + p.bulletRpg + " granade=" + p.bulletGranade
			+ " avtomat=" + p.bulletAvtomat + " kalash=" + p.bulletKalash + " tnt=" + p.bulletTnt + " stars=" + string.Join(",", stars));
	}
}
