using UnityEngine;

/// <summary>
/// One for the run: the saved profile, the level being played, and the screen and world areas
/// that the main camera shows.
/// </summary>
public class MApplication {
	static MApplication _instance;
	public static MApplication instance {
		get {
			if (_instance == null) _instance = new MApplication();
			return _instance;
		}
	}

	public Profile profile = new Profile();
	public int currentLevel;

	/// <summary>The screen in pixels.</summary>
	public Rect viewArea {
		get { return new Rect(0, 0, Screen.width, Screen.height); }
	}

	/// <summary>The world rectangle that the main camera sees.</summary>
	public Rect worldViewArea {
		get {
			Vector3 min = Camera.main.ScreenToWorldPoint(new Vector3(0, 0));
			Vector3 max = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
			return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		}
	}

	/// <summary>Screen pixels per sprite pixel at scale 1 (sprites have 100 pixels a unit).</summary>
	public float scaleFactor {
		get { return Screen.height / (2 * Camera.main.orthographicSize * 100f); }
	}
}
