/*
 * Controls one worm: tilt or keyboard movement that rolls the body, jumping, weapon choice, damage
 * and a self-destructing blast. Game hands over turns through activateWorm and deactivateWorm.
 * This worm passes the turn on through Game.activeNextWorm when it blows itself up or falls out of
 * the level. The static air-strike flag is shared by every worm, and each FixedUpdate reads it to
 * scale the weapon4 button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerScript: MonoBehaviour {

	[SerializeField]
	float distanceMove = 0.5f;
	private float speedX;
	private float speedY;
	private float cameraSpeedY;
	private MAnimatedSprite Mas;
	private MSlider enemyHPBar;
	public GameObject labelLive;

	public MButton rightMoveBtn;
	public MButton leftMoveBtn;

	public GameObject labelDmg;
	public GameObject[] arrPers;
	float startx;
	bool activate;
	public MAnimatedSprite guns;
	private int live;
	public int indexGun;
	bool flagInit;
	bool flagjump = true;
	private int state;
	bool flagDmg = true;
	public float baseScale;
	GameObject pers;
	public ParticleSystem suicideBoom1;
	/// <summary>
	/// This field is static, so when one worm selects the air strike, it is marked for all worms.
	/// </summary>
	public static bool flagSelectAviaStrike;
	private int stateNow = 1;
	public static int aviaStrikeCount = 1;
	public GameObject skelet;
	public GameObject guiContainer;
	public GameObject createBulletPos;
	// Use this for initialization
	void Start () {
		Vector3 pos = gameObject.transform.position;
		startx = pos.x;
		Mas = gameObject.GetComponent <MAnimatedSprite>();
		live= 100;
		labelLive.GetComponent<tk2dTextMesh>().text = live.ToString();
		flagInit=false;
		// baseScale is the facing-right scale; FixedUpdate flips its sign on x to face left.
		baseScale=skelet.transform.localScale.x;
		// Only the character chosen by SelectPers.indexSelectPers is shown, and it is animated
		// through pers.
		arrPers[SelectPers.indexSelectPers].active=true;
		pers=arrPers[SelectPers.indexSelectPers];
		aviaStrikeCount=1;
	}

	public void damage(int dmg)
	{
		state=2;
		flagDmg=false;
		live-=dmg;
		Vector3 s = transform.position;
		s.y+=1.2f;
		// The floating damage number spawns 1.2 units above the worm, drifts up at 1 unit per
		// second and is removed after 1.5 s.
		labelDmg = Instantiate(Resources.Load("Components/LabelDmg")) as GameObject;
		labelDmg.transform.position = s;
		labelDmg.GetComponent<tk2dTextMesh>().text=dmg.ToString();
		labelDmg.rigidbody2D.velocity=new Vector2(0,1);
		Destroy(labelDmg,1.5f);
		labelLive.GetComponent<tk2dTextMesh>().text=live.ToString();
		StartCoroutine(activeDmgFlag());
		if(live<=0)
		{
			Destroy(gameObject);
		}
	}
	void checkDamage(float range,int dmg)
	{
		// Hits every Player and Enemy object strictly inside range of this worm's position, which
		// includes this object itself if it carries either tag.
		foreach(GameObject p in GameObject.FindGameObjectsWithTag("Player"))
		{
			if(Vector3.Distance(p.transform.position,transform.position)<range)
			{
				p.GetComponent<PlayerScript>().damage(dmg);
			}
		}
		foreach(GameObject p in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			if(Vector3.Distance(p.transform.position,transform.position)<range)
			{
				p.GetComponent<EnemyScript>().damage(dmg);
			}
		}
	}
	public void suicide()
	{
		pers.active=false;
		// The blast and its child effects are put on sorting layer 3, order 3, and each child
		// particle system is started too.
		ParticleSystem s = Instantiate(suicideBoom1,transform.position,new Quaternion(0,0,0,0)) as ParticleSystem;
		s.renderer.sortingOrder =3;
		s.renderer.sortingLayerID=3;
		s.Play();
		for(int i=0;i<s.transform.GetChildCount();i++)
		{
			if(s.transform.GetChild(i).renderer!=null)
			{
				s.transform.GetChild(i).renderer.sortingLayerID=3;
				s.transform.GetChild(i).renderer.sortingOrder=3;
			}
			if(s.transform.GetChild(i).GetComponent<ParticleSystem>()!=null)
			{
				s.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
			}
		}
		// Deals 50 damage within 2.5 units, then the turn passes on and the worm is removed.
		checkDamage(2.5f,50);
		Camera.main.GetComponent<Game>().activeNextWorm();
		GameObject.Find("selectArrow").GetComponent<Animator>().SetBool("show",false);
		Camera.main.GetComponent<Game>().timerFlag=false;
		Destroy(gameObject);
	}

	IEnumerator activeDmgFlag()
	{
		yield return new WaitForSeconds(1);
		flagDmg=true;
		GameObject[] arrPlayerWorm = GameObject.FindGameObjectsWithTag("Player");
		// If no Player-tagged worms remain one second after a hit, the level is reported lost with
		// a count of 0.
		if(arrPlayerWorm.Length<=0)
		{
			Camera.main.GetComponent<Game>().Complete(false,arrPlayerWorm.Length);
		}
	}

	public void selectGun(int number)
	{
		indexGun = number;
		flagSelectAviaStrike=false;
		switch (number) {
			// 7 arms the air strike, 6 blows the worm up, and any other number goes to GunsScript
			// with animator state 2.
			case 7:
				aviaShoot();
				pers.GetComponent<Animator>().SetInteger("state",0);
				guns.gotoAndStop(1);
				break;
			case 6:
				suicide();
				break;
			default:
				guns.GetComponent<GunsScript>().selectGun(number);
				pers.GetComponent<Animator>().SetInteger("state",2);
				break;
		}
	}

	void aviaShoot ()
	{
		flagSelectAviaStrike=true;
	}

	public void jump()
	{
		if(flagjump)
		{
			pers.GetComponent<Animator>().SetInteger("state",3);
			// The horizontal push follows facing through the sign of skelet's x scale, so with
			// baseScale 1 facing left it is (-60, 300). A new jump is allowed only after
			// activateJump waits 2 s.
			rigidbody2D.AddForce(new Vector2(60*skelet.transform.localScale.x,300));
			flagjump=false;
			StartCoroutine(activateJump());

		}
	}
	void fakeSelectGun()
	{
		Game.selectWorm.GetComponent<PlayerScript>().selectGun(2);
		GameObject mhu = GameObject.Find("MHandler");
		mhu.GetComponent<BoxCollider2D>().enabled=true;
	}
	public void activateWorm()
	{
		activate=true;
		// Gun 2 is selected on Game.selectWorm after 0.1 s rather than at once, and MHandler's
		// collider is enabled at the same moment.
		Invoke("fakeSelectGun",0.1f);
		GameObject selectArrow = GameObject.Find("selectArrow");
		GameObject.Find("selectArrow").GetComponent<Animator>().SetBool("show",true);
		Vector3 spos = Game.selectWorm.transform.position;
		spos.y+=1.5f;
		// The arrow starts 1.5 units above the selected worm. FixedUpdate then keeps it 2 units
		// above this worm while it is active, and it hides after 5 s.
		selectArrow.transform.position =spos;
		StartCoroutine(hideSelectArrow());
	}

	IEnumerator hideSelectArrow() {
		yield return new WaitForSeconds(5);
		GameObject.Find("selectArrow").GetComponent<Animator>().SetBool("show",false);
	}
	IEnumerator activateJump()
	{
		yield return new WaitForSeconds(2);
		flagjump=true;
		pers.GetComponent<Animator>().SetInteger("state",0);
	}
	public void deactivateWorm()
	{
		activate = false;
		guns.gotoAndStop(0);
		rigidbody2D.angularVelocity=0;
		pers.GetComponent<Animator>().SetInteger("state",0);
		rigidbody2D.velocity=new Vector2(0,0);
		state=0;
	}

	void returnStateAfterDmg()
	{

		state=0;

	}

	void FixedUpdate () {
		// The body rolls through angularVelocity, so the skeleton and GUI container are reset to
		// rotation 0 each step to stay upright.
		skelet.GetComponent<MSprite>().rotation=0;
		guiContainer.GetComponent<MSprite>().rotation=0;


		// Falling below y -3.6 removes the worm. If it held the turn, the game timer stops and the
		// next worm is activated first.
		if (transform.position.y<-3.6f) {
			Debug.Log(activate);
			if(activate){
				Debug.Log("aaa");
				Camera.main.GetComponent<Game>().timerFlag=false;
				Camera.main.GetComponent<Game>().activeNextWorm();
			}
			Destroy(gameObject);
		}
		if (GameObject.Find ("podlojkaOrujie") != null) {
			if (GameObject.Find ("podlojkaOrujie").active) {
				float scaleN;
				if (flagSelectAviaStrike) {

					MButton mbutton = GameObject.Find ("weapon4").GetComponent <MButton> ();
					scaleN = 0.7f;
					GameObject.Find ("weapon4").GetComponent <MButton> ().scaleY=scaleN;
					mbutton.scaleX=scaleN;

				} else {
					MButton mbutton = GameObject.Find ("weapon4").GetComponent <MButton> ();
					scaleN = 1f;
					GameObject.Find ("weapon4").GetComponent <MButton> ().scaleY=scaleN;
					mbutton.scaleX=scaleN;

					
				}
			}
		}
		if(!flagInit)
		{
			flagInit=true;
		}
		
		
		if (activate) {
			Vector3 s = gameObject.transform.position;
			GameObject.Find("selectArrow").transform.position=new Vector3(s.x,s.y+2,s.z);
			
			// Tilt wins when it is above 0.3. Keyboard Horizontal is tried only when tilt gave 0,
			// with the same 0.3 dead zone. Neither counts while MHandler reports a mouse press.
			if(Mathf.Abs(Input.acceleration.x)>0.3f &&!GameObject.Find("MHandler").GetComponent<MouseHendler>().flagMouseDown )
			{
				speedX = Input.acceleration.x;
			}else
			{
				speedX = 0;
			}
			if(speedX==0)
			{
				if(Mathf.Abs(Input.GetAxis("Horizontal"))>0.3f && (!GameObject.Find("MHandler").GetComponent<MouseHendler>().flagMouseDown) && speedX==0 )
				{
					speedX = Input.GetAxis("Horizontal");
				}else
				{
					speedX = 0;
				}
			}





			if(speedX!=0)
			{
				if(flagjump)
				{
					pers.GetComponent<Animator>().SetInteger("state",1);
				}
				state=1;
				guns.gotoAndStop(0);
				Vector3 posc= transform.position;
				posc.z=Camera.main.transform.position.z;
				Camera.main.transform.position=posc;
				int direction =1;
				if(speedX<0)direction=-1;

				// Rolling drives movement: speedX 0.5 gives direction 1 and angularVelocity -150,
				// a clockwise spin.
				rigidbody2D.angularVelocity=-direction*150;
				
			}
			if(speedX==0)
			{

				// Standing still resets the animator to idle unless it is in state 2 or a jump is
				// running.
				if(flagjump && pers.GetComponent<Animator>().GetInteger("state")!=2)
				{
					pers.GetComponent<Animator>().SetInteger("state",0);
				}
				state=0;
				rigidbody2D.angularVelocity=0;
			}
			if(speedX<0)
			{
				skelet.transform.localScale =new Vector3(-baseScale,baseScale);
			}

			if(speedX>0)
			{
				skelet.transform.localScale =new Vector3(baseScale,baseScale);
			}

			if(Mathf.Abs(rigidbody2D.velocity.x)>0.1f || Mathf.Abs(rigidbody2D.velocity.y)>0.1f)
			{
				GameObject.Find("MHandler").GetComponent<MouseHendler>().flagWormMove=true;
			}else
			{
				GameObject.Find("MHandler").GetComponent<MouseHendler>().flagWormMove=false;
			}
		}else
		{
			// Worms without the turn lose 0.1% of their x velocity each physics step.
			rigidbody2D.velocity=new Vector2(rigidbody2D.velocity.x*0.999f,rigidbody2D.velocity.y);
		}
	}

}
