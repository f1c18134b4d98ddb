/*
 * Pause panel: dims its background and wires Menu, Resume and Replay by object name, each setting
 * timeScale back to 1 first because the game is frozen while the panel shows.
 */
using UnityEngine;

public class MPause : MonoBehaviour {

	public MButton pause;
	public tk2dTextMesh textLabel;
	public GameObject back;
	
	void Start () {		
		var sprite =back.GetComponent(typeof(MSprite)) as MSprite;
		
		sprite.alpha = 0.5f;
		GameObject.Find("MenuButton").GetComponent<MButton> ().onDown = delegate(MButton target) {};
		GameObject.Find("MenuButton").GetComponent<MButton> ().onClick = delegate(MButton target) {
				Time.timeScale = 1;
				Application.LoadLevel("Menu");
		};
		GameObject.Find("Resume").GetComponent<MButton> ().onDown = delegate(MButton target) {};
		GameObject.Find("Resume").GetComponent<MButton> ().onClick = delegate(MButton target) {
				Time.timeScale = 1;
			// Game disables MHandler when pausing; input comes back only if the selected unit is a
			// Player and its turn timer is running.
			if(Game.selectWorm.tag=="Player" && Camera.main.GetComponent<Game>().timerFlag){
				GameObject.Find("MHandler").GetComponent<BoxCollider2D>().enabled=true;
			}
			this.gameObject.SetActive(false);
			GameObject.Find("PauseBtn").GetComponent<MButton>().alpha=1;
		};
			
		GameObject.Find("Replay").GetComponent<MButton> ().onClick = delegate(MButton target) {};
		// Replaces the empty handler assigned just above.
		GameObject.Find("Replay").GetComponent<MButton> ().onClick = delegate(MButton target) {
				Time.timeScale = 1;
				Application.LoadLevel("Game");
		};

		textLabel.GetComponent<tk2dTextMesh>().text = Localization.getText("pause");
	}	
}
