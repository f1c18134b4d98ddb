/*
 * Generates random 2D terrain sized by the current level, places the right-side water at its edge,
 * then spawns units above the edge-collider points, a player and an enemy in turn every 20 points.
 */
using UnityEngine;

public class TerrainRandomScript : MonoBehaviour {
	
	public GameObject worm;
	public GameObject enemy;
	public GameObject rightWaterTerrain;
	
	// Use this for initialization
	void Start () {
		TerrainEditor2D terr = GetComponent<TerrainEditor2D>();
		
		// Level 0 gives width 60 with 10 hills; level 2 gives 100 with 20.
		terr.Width = 60 + MApplication.instance.currentLevel * 20;
		terr.Height = 50;
		terr.RndAmplitude = 3.5f;
		terr.RndHeight = 35f;
		terr.RndHillsCount = 10 + MApplication.instance.currentLevel * 5;
		terr.TextureSize = terr.Width/2;
		terr.FixSides = true;
		terr.LeftFixedPoint = 25;
		terr.CapTextureTiling = terr.Width;
		terr.RightFixedPoint = 15f;
		terr.CreateTerrain();
		terr.RandomizeTerrain();

		gameObject.transform.position = new Vector3(0, 0, gameObject.transform.position.z);

		// The water sits at x = Width and y = 15 - 25 = -10.
		rightWaterTerrain.transform.position = new Vector3(terr.Width, terr.RightFixedPoint - 25, rightWaterTerrain.transform.position.z);
		int i=0;
		
		// The collider is rebuilt before its points are read, so spawns follow the new surface.
		terr.UpdateCollider();
		collider2D.enabled=true;
		Vector2[] points=GetComponent<EdgeCollider2D>().points;
		// Skips the first point and the last 20. With 100 points the loop runs j from 1 to 79,
		// giving players at 20 and 60 and an enemy at 40.
		for(int j=1; j<points.Length-20;j++){
			Vector2 point=points[j];
			Vector3 pos = new Vector3( point.x+transform.position.x,point.y+transform.position.y,-1);
			i++;
			if(i == 20){
				// Spawns 2 units above the surface point.
				pos.y+=2;
				Instantiate(worm,pos,Quaternion.identity);
			}
			if(i == 40){
				pos.y+=2;
				Instantiate(enemy,pos,Quaternion.identity);
				i=0;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionStay2D(Collision2D coll){

	}
	
	void OnCollisionExit2D(Collision2D coll){
	}
}
