using UnityEngine;

/// <summary>
/// The weapon in a unit's hands, on its guns sprite: frame 1 is empty hands, frame n + 2 weapon n.
/// </summary>
public class GunsScript : MonoBehaviour {
	public void selectGun (int number) {
		GetComponent<MAnimatedSprite> ().gotoAndStop (number + 2);
	}

	public void deactivateGuns () {
		GetComponent<MAnimatedSprite> ().gotoAndStop (1);
	}
}
