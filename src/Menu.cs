/*
 * Main menu: wires Settings and Play, marks fullContent true in the profile, and creates the music
 * object when none exists.
 */
using UnityEngine;

public class Menu : MScene {

	public GameObject shop;
	public GameObject music;

	protected override void InitGui () {
		
		base.InitGui ();
		getButton ("SettingsBtn").onClick = delegate(MButton target) {
			Application.LoadLevel ("Settings");			
		};
		getButton ("SettingsBtn").onDown = delegate (MButton target) {};
		
		getButton ("PlayBtn").onClick = delegate(MButton target) {
			Application.LoadLevel ("Levels");
		};
		getButton ("PlayBtn").onDown = delegate (MButton target) {};	
		MApplication.instance.profile.fullContent=true;
		
		// Named "Music" so later visits find it and don't make another.
		if(GameObject.Find("Music")==null){
			GameObject musicTemp = Instantiate(music,new Vector3(0,0,-10),new Quaternion(0,0,0,0)) as GameObject;
			musicTemp.name = "Music";
		}
		distribToLayer ();
	}

	protected override void OnBackClick () {
		base.OnBackClick ();
		Application.Quit();
	}
}
