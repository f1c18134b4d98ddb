// Stand-in for the third-party 2D terrain asset: a strip of columns 0.5 units apart, each a
// surface vertex followed by its bottom vertex, with random hills and an edge collider on top.
using UnityEngine;

public class TerrainEditor2D : MonoBehaviour {
	public float Width = 60, Height = 50;
	public float RndAmplitude, RndHeight;
	public int RndHillsCount;
	public float TextureSize, CapTextureTiling;
	public bool FixSides;
	public float LeftFixedPoint, RightFixedPoint;
	Vector3[] verts = new Vector3[0];

	public void CreateTerrain() {
		int columns = (int)(Width * 2) + 1;
		verts = new Vector3[columns * 2];
		for (int i = 0; i < columns; i++) {
			verts[i * 2] = new Vector3(i * 0.5f, RndHeight);
			verts[i * 2 + 1] = new Vector3(i * 0.5f, 0);
		}
	}

	/// <summary>Hills RndAmplitude high around RndHeight; fixed sides slope to their heights over the outer 5 units.</summary>
	public void RandomizeTerrain() {
		float phase = Random.Range(0f, 2 * Mathf.PI);
		for (int i = 0; i < verts.Length; i += 2) {
			float x = verts[i].x;
			float y = RndHeight + RndAmplitude * 0.5f * Mathf.Sin(phase + 2 * Mathf.PI * RndHillsCount * x / Width);
			if (FixSides) {
				float left = Mathf.Min(1, x / 5), right = Mathf.Min(1, (Width - x) / 5);
				y = LeftFixedPoint + (y - LeftFixedPoint) * left;
				y = RightFixedPoint + (y - RightFixedPoint) * right;
			}
			verts[i].y = Mathf.Min(Height, Mathf.Max(0.1f, y));
		}
	}

	public Vector3[] GetVertsPos() {
		return (Vector3[])verts.Clone();
	}

	public void EditMesh(Vector3[] positions) {
		verts = positions;
	}

	public void UpdateCollider() {
		var points = new Vector2[verts.Length / 2];
		for (int i = 0; i < points.Length; i++) points[i] = verts[i * 2];
		GetComponent<EdgeCollider2D>().points = points;
	}
}
