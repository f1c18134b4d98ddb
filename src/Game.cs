/*
 * Runs one match as alternating turns between units tagged "Player" and "Enemy". On start it shows
 * the chosen map and wires the HUD buttons, then after a short delay it zooms the camera and
 * starts the first player turn. activePlayer and activeEnemy choose the next unit of a side in
 * round-robin order, pan to it, reroll the wind and start a 30-second turn timer. activeNextWorm
 * hands the turn to the other side after 4 seconds, and Update forces the handover when the timer
 * runs out. timerFlag keeps a turn from starting while one is running, and checkWin ends the match
 * through Complete, which scores stars and saves progress.
 */
using UnityEngine;

public class Game : MScene {
	
	public GameObject pause;
	public GameObject finish;
	public GameObject shop;
	
	BoxCollider2D[] colliders;
	public static GameObject selectWorm;
	
	
	Timer timer;
	public GameObject[] backs;
	public int windSpeed;
	int indexSelectPlayer;
	int indexSelectEnemy;
	public GameObject[] windAS;
	/// <summary>
	/// Set at each turn start and consumed once by Update, so the wind is rerolled once per turn.
	/// </summary>
	bool flagWind;
	int timeToFinish;
	public float startTime;
	public tk2dTextMesh labelTimer;
	public GameObject[] gunsBtn;
	/// <summary>
	/// Tag of the unit whose turn it was; it picks the next side even after that unit has been
	/// destroyed.
	/// </summary>
	string tagLastWorm;
	//podlojki
	public MButton cameraBtn;
	public GameObject podlojkaCamera;
	public MButton gunPodlojkaBtn;
	public GameObject podlojkaGuns;
    //
    int maxPlayer;
    /// <summary>
    /// True while a turn timer runs. myInit clears it before the first turn so that activePlayer
    /// may start.
    /// </summary>
    public bool timerFlag = true;

    //********LEVELS*********
    public GameObject[] maps;


    protected override void InitGui (){
		backs[0].SetActive(true);
        // Pausing sets timeScale to 0, and the value carries across scene loads, so it is reset
        // here.
        Time.timeScale = 1;
        pause.SetActive (false);
		base.InitGui ();
        
        initButton();



        distribToLayer ();
        
		myInit ();
        // The units counted in lateInit are spawned in TerrainRandomScript.Start, and the 0.1 s
        // delay lets that run first.
        Invoke("lateInit", 0.1f);

//------------LEVELS
        maps[MApplication.instance.currentLevel].active = true;


	}
	void lateInit(){
		GameObject.Find("UICamera").transform.position = new Vector3(-100,-100,GameObject.Find("UICamera").transform.position.z);
        podlojkaGuns.SetActive(false);
        podlojkaCamera.SetActive(false);
        activePlayer();
        Camera.main.orthographicSize=3;

        pause.transform.localPosition=finish.transform.localPosition =new Vector3(0f,0f,finish.transform.localPosition.z);
        maxPlayer = GameObject.FindGameObjectsWithTag("Player").Length;
	}
	void initButton(){
		
		getButton ("PauseBtn").onDown = delegate(MButton target) {};
		getButton ("jumpButton").onDown = delegate(MButton target) {
			selectWorm.GetComponent<PlayerScript>().jump();
		};
		getButton ("PauseBtn").onClick = delegate(MButton target) {	
			
			// With timeScale 0, Time.time stops, so the turn countdown in Update freezes too.
			Time.timeScale=0f;
			pause.SetActive(true);
				
			// MHandler input is off during the pause; MPause's Resume turns it back on only during
			// a running Player turn.
			GameObject.Find("MHandler").GetComponent<BoxCollider2D>().enabled=false;
		};
        cameraBtn.onClick=delegate(MButton target) {
            if(podlojkaCamera.active){
                podlojkaCamera.SetActive(false);
            }else{
                podlojkaCamera.SetActive(true);
            }
        };
        gunPodlojkaBtn.onClick=delegate(MButton target) {
            if(podlojkaGuns.active){
                podlojkaGuns.SetActive(false);
            }else{
                podlojkaGuns.SetActive(true);}
        };
	}
    
	/// <summary>
	/// On a win the passed stars are replaced by the survivor-based score; on a loss they are shown
	/// as given.
	/// </summary>
	public void Complete (bool complete, int stars){
		
		MFinish mFinish = finish.GetComponent("MFinish") as MFinish; 
		
		tk2dTextMesh textLabel = mFinish.label;
     
        
        if (GameObject.Find("AdmobVNTISInterstitialObject") != null)
        {
            GameObject.Find("AdmobVNTISInterstitialObject").GetComponent<AdmobVNTIS_Interstitial>().showInterstitial();
        }

        if (complete)
        {
            // More than 3 starting units gives one star per survivor, capped at 3. Exactly 2 gives
            // 3-(2-survivors): 2 survivors give 3, 1 survivor gives 2. Any other count gives 3.
            if (maxPlayer > 3)
            {
                stars = GameObject.FindGameObjectsWithTag("Player").Length;
            }
            else if (maxPlayer == 2)
            {
                stars = 3 - (2 - GameObject.FindGameObjectsWithTag("Player").Length);
            }
            else
            {
                stars = 3;
            }
            if (stars > 3)
            {
                stars = 3;
            }
        }

        textLabel.text = Localization.getText (complete ? "win" : "lose");
        mFinish.showStars(stars,complete);
		finish.SetActive (true);
		
		// The pause button is hidden and stops taking clicks, so the finish panel can't be paused
		// over.
		getButton ("PauseBtn").alpha = 0f;
		getButton ("PauseBtn").collider2D.enabled=false;
		if (complete) {
			MApplication.instance.profile.setStars(MApplication.instance.currentLevel, stars);
			// levels is the number of unlocked levels and never drops, so replaying an earlier level
			// keeps later ones open. Index currentLevel+1 becomes selectable because Levels opens a
			// tile only when its index is below this value.
			MApplication.instance.profile.levels = Mathf.Max(MApplication.instance.profile.levels, MApplication.instance.currentLevel + 2);
		}
	}
	
	protected void myInit () {
        timerFlag = false;
		colliders = GetComponents<BoxCollider2D>();
	}
	void initWindSpeed(){
		// The int overload of Random.Range excludes its upper bound, so the wind is an integer
		// from -5 to 5.
		windSpeed=Random.Range(-5,6);
		GameObject.Find("windAS").GetComponent<Animator>().SetInteger("windStr",windSpeed);
	}
	public void activePlayer(){
        if (!timerFlag) {

            // The jump button only works on player turns; activeEnemy disables it.
            GameObject.Find("jumpButton").collider2D.enabled = true;
            flagWind = true;
            timeToFinish = 30;
            startTime = Time.time;
            timerFlag = true;
            GameObject.Find("MHandler").GetComponent<BoxCollider2D>().enabled = false;
			for(int i=0; i<gunsBtn.Length;i++){
				gunsBtn[i].GetComponent<BoxCollider2D>().enabled=true;
			}
           
            GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

            // When the match has ended, timerFlag is cleared so Update hides the timer label and
            // no expiry hands over the turn.
            if (checkWin()) {
                timerFlag = false;
                return;
            }


            // Wrapped before use because units may have died since the last turn and shortened
            // players.
            if (indexSelectPlayer >= players.Length)
            {
                indexSelectPlayer = 0;
            }
            if (selectWorm != null)
                selectWorm.GetComponent<EnemyScript>().deactivateWorm();

            selectWorm = players[indexSelectPlayer];
            Vector3 pos = selectWorm.transform.position;
            // Game sits on the main camera (MPause looks it up there), so moving this transform to
            // the unit, keeping its own z, pans the view.
            pos.z = transform.position.z;
            transform.position = pos;
            selectWorm.GetComponent<PlayerScript>().activateWorm();

            // Advances the round robin: with 3 players, index 2 becomes 3 and wraps to 0.
            indexSelectPlayer++;

            if (indexSelectPlayer >= players.Length)
            {
                indexSelectPlayer = 0;
            }
        
        }
	}	
	/// <summary>
	/// Enemy counterpart of activePlayer, with the same guard, timer reset and round-robin index,
	/// but with the jump button disabled.
	/// </summary>
	public void activeEnemy(){
        if (!timerFlag)
        {

            GameObject.Find("jumpButton").collider2D.enabled = false;
            flagWind = true;
            timeToFinish = 30;
            startTime = Time.time;
            timerFlag = true;
            GameObject.Find("MHandler").GetComponent<BoxCollider2D>().enabled = false;
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");



            if (checkWin()) {
                timerFlag = false;
                return;
            }
            if (indexSelectEnemy >= enemies.Length)
            {
                indexSelectEnemy = 0;
            }
            if (selectWorm != null)
                selectWorm.GetComponent<PlayerScript>().deactivateWorm();
            
            selectWorm = enemies[indexSelectEnemy];
            Vector3 pos = selectWorm.transform.position;
            pos.z = transform.position.z;
            transform.position = pos;


            selectWorm.GetComponent<EnemyScript>().activateWorm();
            indexSelectEnemy++;
            if (indexSelectEnemy >= enemies.Length)
            {
                indexSelectEnemy = 0;
            }
        }
	}
	
	/// <summary>
	/// Players are checked first, so if both sides are empty the match counts as lost.
	/// </summary>
	bool checkWin(){
		GameObject[] arrayP = GameObject.FindGameObjectsWithTag("Player");	
		if(arrayP.Length <= 0){
			Complete(false,0);
			return true;
		}
		GameObject[] arrayE = GameObject.FindGameObjectsWithTag("Enemy");	
		if(arrayE.Length <= 0){
			Complete(true,arrayE.Length);	
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Ends the current turn. The scheduled activate call starts the next turn only if timerFlag is
	/// false by then; otherwise the timer in Update hands over when it expires.
	/// </summary>
	public void activeNextWorm(){
        if(selectWorm != null)
            tagLastWorm=selectWorm.tag;
		

		if(tagLastWorm=="Player"){
            if (selectWorm != null)
                selectWorm.GetComponent<PlayerScript>().deactivateWorm();
            Invoke ("activeEnemy", 4f);
		}else{
            if (selectWorm != null)
                selectWorm.GetComponent<EnemyScript>().deactivateWorm();
            Invoke ("activePlayer", 4f);
		}
	}
	
	/// <summary>
	/// Escape closes an open pause, leaves to the menu from the finish panel, and otherwise pauses
	/// the game like the pause button does.
	/// </summary>
	private void HandleBackbutton()	{
		if(pause.activeSelf){

			Time.timeScale = 1;
			pause.SetActive (false);
			getButton ("PauseBtn").alpha = 1;
		}else if(finish.activeSelf){
			
			Application.LoadLevel("Menu");
			
		}else{
			
			Time.timeScale=0f;
			pause.SetActive(true);
			getButton("PauseBtn").alpha =0f;
			
			GameObject.Find("MHandler").GetComponent<BoxCollider2D>().enabled=false;
			
		}
	}

    public static void screenShoote() {
        // The screenshot goes to persistentDataPath under a random number from 0 to 11110.
        string path = Application.persistentDataPath + "/screen" + Random.Range(0, 11111).ToString() + ".png";
        Debug.Log(path);
           Application.CaptureScreenshot(path);
        }
	
	protected void Update () {
		
		if (Input.GetKeyDown (KeyCode.Escape))	{
			HandleBackbutton();
		}
        if (Input.GetKeyDown(KeyCode.Space))
        {
            screenShoote();
        }
        // Turn logic runs only while the game isn't paused.
        if (Time.timeScale != 0)
        {
            // GameObject.Find returns only active objects, so weapon4 is disabled and faded to
            // half alpha only while the weapon panel is open and no air strikes remain.
            if(PlayerScript.aviaStrikeCount<=0 && GameObject.Find("podlojkaOrujie")!=null){
                if( GameObject.Find("podlojkaOrujie").active){
                GameObject.Find("weapon4").collider2D.enabled=false;
                Color color=GameObject.Find("weapon4").renderer.material.color;
                GameObject.Find("weapon4").renderer.material.color = new Color(color.r,color.g,color.b,0.5f);
                }
            }
            if (flagWind) {

                initWindSpeed();
                flagWind=false;}
            if (timerFlag)
            {
                labelTimer.gameObject.SetActive(true);
                // Kept while the unit lives, so the turn still passes to the other side if it dies.
                if (selectWorm != null)
                    tagLastWorm = selectWorm.tag;
                // The cast truncates: 30 - 12.7 seconds elapsed shows 17, and any value just below
                // zero still shows 0.
                int secondsLeft = (int)(timeToFinish - (Time.time - startTime));
                // On expiry the other side's turn starts at once, with no 4-second delay.
                if (timeToFinish - (Time.time - startTime) < 0)
                {
                    timerFlag = false;
                    if (tagLastWorm == "Player")
                    {
                        activeEnemy();
                    }
                    else
                    {
                        activePlayer();
                    }
                }
                labelTimer.text = secondsLeft.ToString();

            }
            else
            {
                labelTimer.gameObject.SetActive(false);
            }

        }
	}
}
