using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example program as a player would, each test on a fresh save folder.</summary>
public static class Play {
	public static string dataPath;

	public static void start() {
		dataPath = Path.Combine(Path.GetTempPath(), "artillery-test-" + Guid.NewGuid());
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		Host.Axis(0);
		Program.Start();
	}

	public static void run(params string[] commands) {
		foreach (string command in commands) Program.Command(command);
	}

	public static Profile profile { get { return MApplication.instance.profile; } }

	public static GameObject[] all(string nameOrTag) {
		var named = Host.Active().Where(g => g.name == nameOrTag).ToArray();
		return named.Length > 0 ? named : GameObject.FindGameObjectsWithTag(nameOrTag);
	}

	public static string text(string name) {
		return ((tk2dTextMesh)GameObject.Find(name).GetComponentInChildren(typeof(tk2dTextMesh))).text;
	}

	/// <summary>Presses the object where it stands on the screen.</summary>
	public static void press(GameObject g) {
		Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
		run("down " + g.name + " " + p.x + " " + p.y, "up");
	}

	public static GameObject tile(int number) {
		return all("tile(Clone)").First(t => textOf(t) == number.ToString());
	}

	static string textOf(GameObject g) {
		return ((tk2dTextMesh)g.GetComponentInChildren(typeof(tk2dTextMesh))).text;
	}

	/// <summary>From the menu into the battle of the given level (0-based), up to the first turn's aim.</summary>
	public static Game battle(int level = 0) {
		start();
		if (level > 0) profile.levels = level + 1;
		run("click PlayBtn");
		press(tile(level + 1));
		run("wait 1");
		return Camera.main.GetComponent<Game>();
	}

	public static int live(GameObject unit) {
		return int.Parse(unit.GetComponentsInChildren<tk2dTextMesh>()[0].text);
	}
}
