/*
 * Records each frame whether the left mouse button is held, keeps the previous frame's state
 * beside it, and reports the mouse position.
 */
using UnityEngine;

public class MyInputCS : MonoBehaviour {
	
	// One entry a pointer; 0 is the mouse.
	public static bool[] g_KeyDown = new bool[1];
	public static bool[] g_KeyDownPrev = new bool[1];
	
	void Update () {
		// Copying before reading keeps last frame's state, so comparing the two arrays shows a
		// change since then.
		g_KeyDown.CopyTo(g_KeyDownPrev, 0);
		g_KeyDown[0] = Input.GetMouseButton(0);
	}
	
	/// <summary>
	/// Every index gets the mouse position.
	/// </summary>
	public static Vector3 GetInputLocation(int index)
	{
		return Input.mousePosition;
	}
}
