using UnityEngine;

public static class RendererExtensions {
	/// <summary>
	/// Whether the renderer's position is inside what the camera sees.
	/// </summary>
	public static bool IsVisibleFrom (this Renderer renderer, Camera camera) {
		Vector3 p = camera.WorldToScreenPoint (renderer.transform.position);
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}
}
