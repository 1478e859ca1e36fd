using UnityEngine;

public class Randomize : MonoBehaviour {
	
	public PartsScroll scrollview;
	// Use this for initialization
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only a fresh press this frame counts: down now and not down in the previous frame.
		if(gameObject.active)  {
			if(MyInputCS.g_KeyDown[0] && !MyInputCS.g_KeyDownPrev[0])  {
				
				if(guiTexture.HitTest(MyInputCS.GetInputLocation(0)))   {
					scrollview.RandomizeSelected();
					}
				}
			}
	}
}
