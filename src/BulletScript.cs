using UnityEngine;

/// <summary>
/// A shot of weapon index. It spends one round of its weapon; on its first contact with the
/// terrain it carves a crater, hurts every unit in range and passes the turn. Leaving the map
/// below -3.6 passes the turn too.
/// </summary>
public class BulletScript : MonoBehaviour {
	public int index;
	// By weapon: 0 RPG, 1 grenade, 2 pistol, 3 avtomat, 4 kalash, 5 TNT.
	static readonly float[] ranges = { 2f, 2f, 1f, 1f, 1.2f, 3f };
	static readonly int[] damages = { 40, 35, 15, 20, 25, 60 };
	bool flagDmg = true;

	void Start () {
		Profile profile = MApplication.instance.profile;
		switch (index) {
			case 0: profile.bulletRpg--; break;
			case 1: profile.bulletGranade--; break;
			case 3: profile.bulletAvtomat--; break;
			case 4: profile.bulletKalash--; break;
			case 5: profile.bulletTnt--; break;
		}
	}

	void FixedUpdate () {
		if (flagDmg && transform.position.y < -3.6f) {
			flagDmg = false;
			finish ();
		}
	}

	void OnCollisionEnter2D (Collision2D coll) {
		if (!flagDmg) return;
		flagDmg = false;
		float range = ranges[index];
		GameObject.Find ("terrain").GetComponent<MyTestScrip> ().editMesh (transform.position, range);
		foreach (GameObject p in GameObject.FindGameObjectsWithTag ("Player")) {
			if (Vector3.Distance (p.transform.position, transform.position) < range) {
				p.GetComponent<PlayerScript> ().damage (damages[index]);
			}
		}
		foreach (GameObject p in GameObject.FindGameObjectsWithTag ("Enemy")) {
			if (Vector3.Distance (p.transform.position, transform.position) < range) {
				p.GetComponent<EnemyScript> ().damage (damages[index]);
			}
		}
		finish ();
	}

	void finish () {
		Destroy (gameObject);
		Camera.main.GetComponent<Game> ().activeNextWorm ();
	}
}
