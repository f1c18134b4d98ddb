/*
 * Static fields share the chosen character index, damage and health.
 */
using UnityEngine;

public class SelectPers : MButton {
	public static int indexSelectPers = 0;
	public static float dmg = 0;
	public static float hp = 0;
}
