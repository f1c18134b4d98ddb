using UnityEngine;

/// <summary>
/// An enemy unit. On its turn it fires the free gun at the nearest Player unit, aimed so that the
/// shot lands near it.
/// </summary>
public class EnemyScript : MonoBehaviour {
	public GameObject labelLive;
	public GameObject bullet;
	const float flightTime = 2.5f;
	int live;
	bool activate;

	void Start () {
		live = 100;
		labelLive.GetComponent<tk2dTextMesh> ().text = live.ToString ();
	}

	public void damage (int dmg) {
		live -= dmg;
		Vector3 s = transform.position;
		s.y += 1.2f;
		GameObject labelDmg = Instantiate (Resources.Load ("Components/LabelDmg")) as GameObject;
		labelDmg.transform.position = s;
		labelDmg.GetComponent<tk2dTextMesh> ().text = dmg.ToString ();
		labelDmg.rigidbody2D.velocity = new Vector2 (0, 1);
		Destroy (labelDmg, 1.5f);
		labelLive.GetComponent<tk2dTextMesh> ().text = live.ToString ();
		if (live <= 0) {
			Destroy (gameObject);
		}
	}

	public void activateWorm () {
		activate = true;
		GameObject selectArrow = GameObject.Find ("selectArrow");
		selectArrow.GetComponent<Animator> ().SetBool ("show", true);
		Vector3 spos = transform.position;
		spos.y += 1.5f;
		selectArrow.transform.position = spos;
		Invoke ("shoot", 1f);
	}

	public void deactivateWorm () {
		activate = false;
	}

	/// <summary>
	/// The velocity that carries the shot from its start to the target in flightTime under gravity.
	/// </summary>
	void shoot () {
		if (!activate) return;
		GameObject target = null;
		foreach (GameObject p in GameObject.FindGameObjectsWithTag ("Player")) {
			if (target == null || Vector3.Distance (p.transform.position, transform.position) < Vector3.Distance (target.transform.position, transform.position)) {
				target = p;
			}
		}
		if (target == null) return;
		GameObject.Find ("selectArrow").GetComponent<Animator> ().SetBool ("show", false);
		Camera.main.GetComponent<Game> ().timerFlag = false;
		Vector3 start = transform.position;
		start.y += 1f;
		Vector3 d = target.transform.position - start;
		GameObject shot = Instantiate (bullet, start, Quaternion.identity) as GameObject;
		shot.GetComponent<Rigidbody2D> ().velocity = new Vector2 (d.x / flightTime, d.y / flightTime + 0.5f * 9.81f * flightTime);
		shot.GetComponent<BulletScript> ().index = 2;
	}
}
