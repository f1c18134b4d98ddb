/*
 * Shows the level-end popup: Start wires its buttons to scene loads, showStars sets how many stars
 * to award, and Update fills them one per second through shared counters before freezing game
 * time.
 */
using UnityEngine;

public class MFinish : MonoBehaviour {
	public tk2dTextMesh label;
	public GameObject back;
	public MButton menuBtn;
	public MButton resumeBtn;
	public MButton replayBtn;
	public GameObject[] stars;
	public GameObject[] starsFill;

	private int countStar;
	private int setStarNumber;
	private float timer;

	
	// Use this for initialization
	void Start () {
		menuBtn.onClick=(MButton m)=>
		{

		};
		menuBtn.onClick=(MButton m)=>
		{
			Application.LoadLevel("Menu");
		};
		resumeBtn.onDown=(MButton m)=>
		{
			
		};
		resumeBtn.onClick=(MButton m)=>
		{
			Application.LoadLevel("Levels");
		};
		replayBtn.onDown=(MButton m)=>
		{
			
		};
		replayBtn.onClick=(MButton m)=>
		{
			Application.LoadLevel("Game");
		};

		back.renderer.sortingLayerName="popup";
		menuBtn.renderer.sortingLayerName="popup";
		resumeBtn.renderer.sortingLayerName="popup";
		replayBtn.renderer.sortingLayerName="popup";

		// The backdrop is drawn at full scale and half transparent over the scene.
		MSprite s = back.GetComponent(typeof(MSprite)) as MSprite;
		s.scaleX=s.scaleY =1f;
		s.alpha=0.5f;


	}

	public void showStars(int count,bool complete)
	{
		if(complete)
		{
			Time.timeScale=1;
		Debug.Log("aa");
		countStar=count;
		// Clamped to 0–3, so Update fills at most three slots, starting from index 0.
		if(countStar>3)countStar=3;
		if(countStar<0)countStar=0;
		}else
		{
			foreach(GameObject g in stars)
			{
				g.SetActive(false);
			}
		}
	}


	// Update is called once per frame
	void Update () {
		if(countStar>0)
		{
			// Each time a second accumulates, one more star fills. For count 2 from timer 0, slot
			// 0 fills at 1 s and slot 1 at 2 s, and the else branch freezes time one second later.
			timer+=Time.deltaTime;
		if(timer>=1)
		{
			timer=0;
			countStar--;

				if(starsFill[setStarNumber]!=null)
				{
					starsFill[setStarNumber].SetActive(true);
				}
				stars[setStarNumber].transform.GetChild(0).GetComponent<CFX_MyScript>().play();
				setStarNumber++;
			
		}
		}else
		{
			timer+=Time.deltaTime;
			if(timer>=1)
			{
			// With timeScale 0, deltaTime is 0, so timer stops growing and the freeze holds until
			// OnDestroy or showStars resets it.
			Time.timeScale=0;
			}

		}

	}

	void OnDestroy ()
	{
		// The freeze above outlasts a scene load, so leaving the finish screen lifts it.
		Time.timeScale = 1;
	}

}
