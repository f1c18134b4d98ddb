/*
 * Clicking this object moves the scroll content 1.35 units along x.
 */
using UnityEngine;

public class RightBtn : MonoBehaviour {
	
	public GameObject scrollContent;

	void Start () {}

	
	void Update () {}

	void OnMouseDown(){
		ScrollViewContent scrollViewContent = scrollContent.GetComponent<ScrollViewContent>();
		scrollViewContent.Translate(new Vector3(1.35f,0f,0f));
	}
}
