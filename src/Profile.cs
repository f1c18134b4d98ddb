using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs so that it outlasts a restart. A new player has one
/// unlocked level and some gold to spend in the shop.
/// </summary>
public class Profile {
	public int gold {
		get { return PlayerPrefs.GetInt("gold", 100); }
		set { PlayerPrefs.SetInt("gold", value); }
	}
	public int levels {
		get { return PlayerPrefs.GetInt("levels", 1); }
		set { PlayerPrefs.SetInt("levels", value); }
	}
	public int bulletRpg {
		get { return PlayerPrefs.GetInt("bulletRpg"); }
		set { PlayerPrefs.SetInt("bulletRpg", value); }
	}
	public int bulletGranade {
		get { return PlayerPrefs.GetInt("bulletGranade"); }
		set { PlayerPrefs.SetInt("bulletGranade", value); }
	}
	public int bulletAvtomat {
		get { return PlayerPrefs.GetInt("bulletAvtomat"); }
		set { PlayerPrefs.SetInt("bulletAvtomat", value); }
	}
	public int bulletKalash {
		get { return PlayerPrefs.GetInt("bulletKalash"); }
		set { PlayerPrefs.SetInt("bulletKalash", value); }
	}
	public int bulletTnt {
		get { return PlayerPrefs.GetInt("bulletTnt"); }
		set { PlayerPrefs.SetInt("bulletTnt", value); }
	}
	public bool fullContent {
		get { return PlayerPrefs.GetInt("fullContent") == 1; }
		set { PlayerPrefs.SetInt("fullContent", value ? 1 : 0); }
	}

	public int getStars(int level) {
		return PlayerPrefs.GetInt("stars" + level);
	}
	public void setStars(int level, int stars) {
		PlayerPrefs.SetInt("stars" + level, stars);
	}
}
