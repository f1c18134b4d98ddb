/*
 * Lets a weapon button choose a gun for the selected worm when the profile still has ammunition
 * for that index. Start sets fullContent to true and sets up the click handler. After a gun is
 * chosen, the handler turns the MHandler collider back on and hides the podlojkaOrujie panel if it
 * exists. Update fades and disables buttons that are locked while fullContent is false.
 */
using UnityEngine;

public class SelectGun : MonoBehaviour
{
	public bool locked = false;
	public int index = 0;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		MApplication.instance.profile.fullContent = true;
		gameObject.GetComponent<MButton> ().onClick = delegate(MButton a)
		{
			// Index 2 and any index above 5 skip the ammunition check and select the gun directly.
			switch (index)
			{
				case 0 :
				if (MApplication.instance.profile.bulletRpg <= 0)
					return;
					break;
				case 1 :
					if (MApplication.instance.profile.bulletGranade <= 0)
						return;
					break;
						case 3 :
						if (MApplication.instance.profile.bulletAvtomat <= 0)
					return;
						break;
						case 4 :
						if (MApplication.instance.profile.bulletKalash <= 0)
					return;
						break;
						case 5 :
						if (MApplication.instance.profile.bulletTnt <= 0)
					return;
						break;
						}

				Game.selectWorm.GetComponent<PlayerScript> ().selectGun (index);
				GameObject.Find("MHandler").GetComponent<BoxCollider2D>().enabled = true;
				if (GameObject.Find("podlojkaOrujie") != null){
					GameObject.Find("podlojkaOrujie").active = false;
				}
			};
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		if (!MApplication.instance.profile.fullContent && locked)
		{
			Color color = renderer.material.color;
			// An alpha of 0.5 makes the button half transparent, and turning off its collider
			// stops clicks.
			renderer.material.color = new Color (color.r, color.g, color.b, 0.5f);
			collider2D.enabled = false;
		}
	}
}
