using System.Collections;
using UnityEngine;

/// <summary>
/// Base of each scene's script, on its main camera. Start builds the scene's UI; while the scene
/// runs, the back key calls OnBackClick and a change of screen size calls OnResize.
/// </summary>
public class MScene : MonoBehaviour {
	int screenWidth, screenHeight;

	void Start () {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		InitGui ();
		StartCoroutine (watch ());
	}

	IEnumerator watch () {
		while (true) {
			yield return null;
			if (Input.GetKeyDown (KeyCode.Escape)) {
				OnBackClick ();
			}
			if (screenWidth != Screen.width || screenHeight != Screen.height) {
				screenWidth = Screen.width;
				screenHeight = Screen.height;
				OnResize ();
			}
		}
	}

	protected virtual void InitGui () {}

	protected virtual void OnBackClick () {}

	protected virtual void OnResize () {}

	public MButton getButton (string name) {
		return GameObject.Find (name).GetComponent<MButton> ();
	}

	/// <summary>Puts every UI component of the scene that has no layer yet on the "ui" sorting layer.</summary>
	protected void distribToLayer () {
		foreach (MUIComponent component in FindObjectsOfType (typeof(MUIComponent))) {
			if (component.renderer != null && component.renderer.sortingLayerName == "Default") {
				component.renderer.sortingLayerName = "ui";
			}
		}
	}
}
