/*
 * Turns a press, drag and release on the aim collider into a shot for the selected worm. A press
 * records the screen start point, hides the selection arrow and stops the timer. Each drag call
 * derives an angle and a 0.1–1 strength from the offset between the start and current mouse, turns
 * the worm and gun to face it, and places the direction arrow. The release doubles the strength,
 * fires a bullet and disables the handler and gun buttons. With an air-strike selection pending,
 * the release instead drops rain objects at the cursor and hands the turn to the next worm.
 */
using UnityEngine;

public class MouseHendler : MonoBehaviour
{

	public float deltaY = 0;

	private Vector3 mouseStartPosition;
	private MSprite dirrectArrow;
	public GameObject bulletTMP;
	private GameObject aimLine;
	/// <summary>
	/// Radians from Atan2(x, y) of start minus current mouse, so it points opposite the drag: 0 is
	/// up, positive leans right. Sin gives the x part and Cos the y part wherever it is used.
	/// </summary>
	private float angle;
	/// <summary>
	/// Stays in 0.1–1 while dragging; doubled on release before firing.
	/// </summary>
	private float strength;

	private Vector3 tmpMousePos = Vector3.zero;

	public bool								flagWormMove 				= false;
	public bool								flagMouseDown 				= false;
	private GameObject						cameraMove;

	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
	
	void OnMouseDown()
	{
		// Presses are ignored while MHandler's collider is off, which it is after each shot or air
		// strike.
		if (GameObject.Find ("MHandler").GetComponent<BoxCollider2D> ().enabled) {
			// With an air strike pending, flagMouseDown stays false, so the drag does nothing and
			// OnMouseUp handles the strike.
			if (PlayerScript.flagSelectAviaStrike) {
				GameObject.Find ("selectArrow").GetComponent<Animator> ().SetBool ("show", false);
				Camera.main.GetComponent<Game> ().timerFlag = false;
				return;
			}
			if (!flagWormMove) {
				// Recenters the camera on an off-screen worm, keeping the camera's z.
				if (!Game.selectWorm.renderer.IsVisibleFrom (Camera.main)) {
					Camera.main.transform.position = new Vector3 (Game.selectWorm.transform.position.x, Game.selectWorm.transform.position.y, Camera.main.transform.position.z);
				}
				Game.selectWorm.GetComponent<PlayerScript> ().selectGun (Game.selectWorm.GetComponent<PlayerScript> ().indexGun);
				GameObject.Find ("selectArrow").GetComponent<Animator> ().SetBool ("show", false);
				Camera.main.GetComponent<Game> ().timerFlag = false;
				mouseStartPosition = Input.mousePosition;
				dirrectArrow = GameObject.Find ("DirrectArrow").GetComponent<MSprite> ();
				flagMouseDown = true;
			}
		}
	}

	/// <summary>
	/// Destroys any previous line first so at most one aim line object exists; both points are
	/// forced to z = -3.
	/// </summary>
	private void drawLine(Vector3 FirstPoint, Vector3 LastPoint) {
		if (aimLine != null) {
			Destroy(aimLine);
		}
		aimLine = new GameObject();
		LineRenderer LR = aimLine.AddComponent<LineRenderer>();
		LR.useWorldSpace = true;
		Color col = new Color(1.0f, 1.0f, 1.0f);
		LR.SetColors(col, col);
		LR.SetVertexCount(2);
		FirstPoint.z = -3;
		LastPoint.z = -3;
		
		LR.SetPosition(0, FirstPoint);
		LR.SetPosition(1, LastPoint);
		LR.sortingLayerName = "ui";
		LR.sortingOrder = 3;
		LR.SetWidth(0.1f, 0.1f);
	}

	void OnMouseDrag()
	{
		if (flagMouseDown) {
			angle = Mathf.Atan2(mouseStartPosition.x - Input.mousePosition.x, mouseStartPosition.y - Input.mousePosition.y);
			Vector3 pos = Game.selectWorm.GetComponent<PlayerScript>().transform.position;
			float degrees = angle * 180 / Mathf.PI;
			// Positive degrees mean aiming right, negative mean left; exactly 0 or ±180 leaves the
			// facing unchanged.
			if (degrees > 0 && degrees < 180) {
				Game.selectWorm.GetComponent<PlayerScript>().skelet.GetComponent<MSprite>().scaleX = Game.selectWorm.GetComponent<PlayerScript>().baseScale;
				Game.selectWorm.GetComponent<PlayerScript>().guns.rotation = -angle * 180 / Mathf.PI - 90;
				Game.selectWorm.GetComponent<PlayerScript>().guns.scaleX = -1;
				Game.selectWorm.GetComponent<PlayerScript>().guns.scaleY = -1;
			} if (degrees < 0 && degrees > -180) {
				Game.selectWorm.GetComponent<PlayerScript>().skelet.GetComponent<MSprite>().scaleX = -Game.selectWorm.GetComponent<PlayerScript>().baseScale;
				Game.selectWorm.GetComponent<PlayerScript>().guns.rotation = -(-angle * 180 / Mathf.PI - 90);
				Game.selectWorm.GetComponent<PlayerScript>().guns.scaleX = 1;
				Game.selectWorm.GetComponent<PlayerScript>().guns.scaleY = 1;
			}

			dirrectArrow.rotation = -angle * 180 / Mathf.PI + 90;

			// Pixel distance over 200, capped at 1: a 100 px drag gives 0.5, 300 px gives 1, and
			// 10 px gives 0.05, raised to 0.1 below.
			if (Vector3.Distance(mouseStartPosition, Input.mousePosition) / 200 > 1) {
				strength = 1;
			} else {
				strength = Vector3.Distance(mouseStartPosition, Input.mousePosition) / 200;
			}

			if (strength < 0.1f) {
				strength = 0.1f;
			}
		
			dirrectArrow.GetComponent<MSlider> ().value = strength;
			// Places the arrow along the aim, 1 + 2 × scaleX units from the worm; scaleX 0.5 puts
			// it 2 units out.
			pos.x += (1 + dirrectArrow.scaleX * 2) * Mathf.Sin (angle);
			pos.y += (1 + dirrectArrow.scaleX * 2) * Mathf.Cos (angle);
			dirrectArrow.transform.position = pos;

			if (pos.y + dirrectArrow.width / 2 * Mathf.Cos (angle) > MApplication.instance.worldViewArea.height / 2) {
			}
			// The arrow scale check only runs when the mouse moved since the previous drag call.
			if (tmpMousePos != Input.mousePosition) {
				GameObject.Find ("pointForScaleArrow").GetComponent<arrowScale> ().check ();
				tmpMousePos = Input.mousePosition;
			}
		}
	}

	void OnMouseUp()
	{
		if (PlayerScript.flagSelectAviaStrike) {
			PlayerScript.flagSelectAviaStrike = false;
			createAviaStrike();
		}
		if (flagMouseDown) {
			// Doubling gives 0.2–2, so createBullet's factor of 15 yields launch speeds of 3 to
			// 30.
			strength *= 2;
			attack ();
			flagMouseDown = false;
			if (aimLine != null) {
				Destroy (aimLine);
			}
			// The arrow is parked far away rather than hidden.
			dirrectArrow.transform.position = new Vector3(100,100, 100);
			GameObject.Find ("MHandler").GetComponent<BoxCollider2D> ().enabled = false ;
			foreach (GameObject btn in Camera.main.GetComponent<Game>().gunsBtn) {
				btn.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
	}

	/// <summary>
	/// The bullet is created before the guns are deactivated, then the selected character's
	/// animator returns to state 0.
	/// </summary>
	public void attack(){
		GunsScript gunsScript = Game.selectWorm.GetComponent<PlayerScript>().guns.gameObject.GetComponent<GunsScript>();
		createBullet ();
		gunsScript.deactivateGuns ();
		Game.selectWorm.GetComponent<PlayerScript>().arrPers[SelectPers.indexSelectPers].GetComponent<Animator>().SetInteger("state", 0);
	}

	private void createAviaStrike(){
		// Ten rain objects start at y 50 above the cursor, each 0.4 further right and 0.3 higher
		// than the last.
		PlayerScript.aviaStrikeCount--;
		GameObject rainObject = Resources.Load<GameObject> ("Components/RainPart");
		for (int i = 0; i < 10; i++) {
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pos.y = 50 + i * 0.3f;
			pos.x += i * 0.4f;
			Instantiate (rainObject,pos,new Quaternion(0,0,0,0));
		}
		Vector3 t = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		t.z = Camera.main.transform.position.z;
		Camera.main.transform.position = t;
		foreach (GameObject btn in GameObject.FindGameObjectsWithTag("ButtonGuns")) {
			btn.GetComponent<BoxCollider2D>().enabled = false;
		}
		GameObject.Find ("MHandler").GetComponent<BoxCollider2D> ().enabled = false;
		if (aimLine != null) {
			Destroy (aimLine);
		}
		Camera.main.GetComponent<Game> ().activeNextWorm ();
	}

	/// <summary>
	/// Multiplies the shared strength field itself by 100, then launches at strength × 10 from the
	/// worm's position; bullet index 2, destroyed after 5 seconds.
	/// </summary>
	private void minigunShoot(){
		if (Game.selectWorm != null) {
			Vector3 pos = Game.selectWorm.GetComponent<PlayerScript>().transform.position;
			var bullet = Instantiate(bulletTMP, pos, new Quaternion(0,0,0,0)) as GameObject;
			strength *= 100;
			bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(strength * 10 * Mathf.Sin(angle), strength * 10 * Mathf.Cos(angle));
			bullet.GetComponent<BulletScript>().index = 2;
			Destroy(bullet, 5);
		}
	}

	/// <summary>
	/// Spawns at the worm's createBulletPos, and the bullet index copies the worm's current gun
	/// index.
	/// </summary>
	private void createBullet(){
		GameObject.Find ("MHandler").GetComponent<BoxCollider2D> ().enabled = false;
		Vector3 pos = Game.selectWorm.GetComponent<PlayerScript>().createBulletPos.transform.position;
		var bullet = Instantiate(bulletTMP, pos, new Quaternion(0,0,0,0)) as GameObject;
		bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(strength * 15 * Mathf.Sin(angle), strength * 15 * Mathf.Cos(angle));
		bullet.GetComponent<BulletScript>().index = Game.selectWorm.GetComponent<PlayerScript>().indexGun;
	}
}
