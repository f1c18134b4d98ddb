/*
 * Projectile that explodes on its first collision: it plays its animation and effect, carves the
 * terrain, damages nearby units and removes itself after 0.5 s.
 */
using UnityEngine;

public class RainPartController : MonoBehaviour {
	public CFX_MyScript boom;
	/// <summary>
	/// Cleared on the first hit, so further collisions before destruction do no more damage.
	/// </summary>
	bool flagDmg=true;
	// Use this for initialization
	void Start () {

		Vector3 pos = transform.position;
		pos.z=0;
		transform.position = pos;
	}

	void OnCollisionEnter2D(Collision2D coll){
		GetComponent<Animator>().SetBool("boomFlag",true);
		rigidbody2D.isKinematic=true;
		checkDamage(1.5f,15);
		boom.play();
		Destroy(gameObject,0.5f);
	}

	void checkDamage(float range,int dmg){
		if(flagDmg){
			flagDmg=false;
			GameObject.Find("terrain").GetComponent<MyTestScrip>().editMesh(transform.position,range);
			foreach (GameObject unit in GameObject.FindGameObjectsWithTag("Player")) 
			{
				// Units strictly closer than range take damage; the distance includes z.
				if(Vector3.Distance(unit.transform.position,gameObject.transform.position)<range){
					unit.GetComponent<PlayerScript>().damage(dmg);
				}
			}
			foreach (GameObject unit in GameObject.FindGameObjectsWithTag("Enemy")) 
			{
				if(Vector3.Distance(unit.transform.position,gameObject.transform.position)<range){
					unit.GetComponent<EnemyScript>().damage(dmg);
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
