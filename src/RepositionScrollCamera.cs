/*
 * On click, re-enables the scroll camera's spring and sets its target x to offsetX.
 */
using UnityEngine;

public class RepositionScrollCamera : MonoBehaviour {
	
	public float offsetX;
	public SpringPosition scrollviewCamera;
	
	void Clicked()
	{
		scrollviewCamera.enabled = true;
		scrollviewCamera.target.x = offsetX;
	}
}
