/*
 * Digs into a 2D terrain by pushing vertices down around a brush point, then refreshes the mesh
 * and its collider.
 */
using UnityEngine;

public class MyTestScrip : MonoBehaviour {
	TerrainEditor2D _myTerrainEditor2D;
	public float BrushHardness = 2f;

	void Start () {
		_myTerrainEditor2D = GetComponent<TerrainEditor2D>();
		_myTerrainEditor2D.enabled=true;
	}
	public void editMesh(Vector3 pos, float brushSize)
	{
		// Runs twenty passes. The distance is measured again on each pass, so a vertex already
		// pushed down moves less the next time.
		for(int a=0;a<20;a++){
			
			Vector3[] vertPos = _myTerrainEditor2D.GetVertsPos();
			
			for (int i=0;i<vertPos.Length;i+=2) {
				if (Vector2.Distance(vertPos[i], pos) <= brushSize) {
					float dist=brushSize-Vector2.Distance(vertPos[i], pos);
					// Only even-index vertices move. With brushSize 1, distance 0.25 and hardness
					// 2, a vertex drops 1.5, then y is kept between 0.1 and Height.
					vertPos[i]-=new Vector3(0,dist*BrushHardness);
					if(vertPos[i].y<0.1)vertPos[i].y=0.1f;
					if(vertPos[i].y>_myTerrainEditor2D.Height)vertPos[i].y=_myTerrainEditor2D.Height;
					

				}
			}
			_myTerrainEditor2D.EditMesh(vertPos);
			_myTerrainEditor2D.UpdateCollider();
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
