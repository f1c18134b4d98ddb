using UnityEngine;

/// <summary>
/// An effect: play() plays its particle systems.
/// </summary>
public class CFX_MyScript : MonoBehaviour {
	public void play () {
		foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem> ()) {
			p.Play ();
		}
	}
}
