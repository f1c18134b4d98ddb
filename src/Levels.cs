/*
 * Builds a level-select grid of raws by cols tiles from a template, laid out in worldViewArea
 * below a strip kept for the back button. Tiles whose index is below profile.levels show their
 * stars and open the Game scene with that index as currentLevel; the rest are disabled. OnResize
 * moves the same tiles when the view changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class Levels : MScene {
	
	public GameObject tile;
	
	public int cols = 4;
	public int raws = 4;
	
	/// <summary>
	/// Tiles in row-major order, so a tile's list index is its level index; the click handler and
	/// OnResize rely on this.
	/// </summary>
	List<GameObject> btns;
	
	protected override void InitGui () {
		base.InitGui ();
		getButton ("BackBtn").onClick = delegate(MButton target) {
            Application.LoadLevel ("Menu");
		};
		getButton ("ShopBtn").onClick = delegate(MButton target) {
			Application.LoadLevel ("Shop");
		};
		getButton ("BackBtn").onDown = delegate(MButton target) {};		
		showBtns();
        Game.screenShoote();
	}
	private void showBtns(){
		
		btns = new List<GameObject>();
		
		// Keeps a strip 1.1 times the back button's height at the top.
		float offY = getButton("BackBtn").height * 1.1f;
		float dx = MApplication.instance.worldViewArea.width / cols;
		float dy = (MApplication.instance.worldViewArea.height - offY) / raws;
		
		for (int i = 0; i < raws; i ++) {

			for (int j = 0; j < cols; j++) {
				float x = MApplication.instance.worldViewArea.x + dx * (j + 0.5f);
				// For example, with height 10, offY 1 and 4 rows, dy is 2.25 and row 0 centres at
				// yMax - 1 - 1.125 + 0.1.
				float y = MApplication.instance.worldViewArea.yMax - offY - dy * (i + 0.5f) + 0.1f;
								
				GameObject btn = Instantiate(tile, new Vector3(x, y, 0f), Quaternion.identity) as GameObject;
			
				MLevelButton mButton = btn.GetComponent(typeof(MLevelButton)) as MLevelButton;
				// Level index for row i, column j: with 4 columns, row 1 column 2 is level 6 and
				// is labelled 7.
				int star = MApplication.instance.profile.getStars(i * cols + j);
				int lvl = MApplication.instance.profile.levels;
				if (i * cols + j < lvl) {
                    Debug.Log(star);
					mButton.SetStars(star);
					mButton.onClick = delegate(MButton target) {
						
						// i and j are shared by every delegate made in the loop, so the level is
						// found by the tile's place in btns.
						MApplication.instance.currentLevel = btns.IndexOf(target.gameObject) ; 
                        Application.LoadLevel("Game");
					};
					mButton.onDown = delegate(MButton target) {};
				} else {
					mButton.enable = false;
				}
				tk2dTextMesh label = btn.GetComponentInChildren(typeof(tk2dTextMesh)) as tk2dTextMesh; 
				label.text = (i * cols + j + 1).ToString();
				btns.Add(btn);				
			}
		}
		// The template is destroyed after cloning, so showBtns can run only once per scene.
		Destroy (tile);
	}
	
	protected override void OnResize () {
		base.OnResize ();
		
		float offY = getButton("BackBtn").height * 1.1f;
		float dx = MApplication.instance.worldViewArea.width / cols;
		float dy = (MApplication.instance.worldViewArea.height - offY) / raws;
		

		
		for (int i = 0; i < raws; i ++) {
			for (int j = 0; j < cols; j++) {
				GameObject btn = btns[i * cols + j];
				MButton mButton = btn.GetComponent(typeof(MButton)) as MButton; 
				
				mButton.x = MApplication.instance.worldViewArea.x + dx * (j + 0.5f) ;
				mButton.y = MApplication.instance.worldViewArea.yMax - offY - dy * (i + 0.5f);
				
			}
		}
	}protected override void OnBackClick () {
		
		base.OnBackClick ();
		Application.LoadLevel ("Menu");
	}
}
