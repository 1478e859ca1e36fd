/*
 * Applies a skin texture: at Start it paints this object's own renderers with it, and a click sets
 * it on the shared character material if the PlayerPrefs key is at least 1, else opens the store.
 */
using UnityEngine;

public class ChangeSkin : MonoBehaviour {
	
	public Texture2D newTexure;
	public string playerPref;
	public Material characterMat;
	
	void Start () {
		UpdateThis();
	}
	
	// Shows the skin on this object's own renderers.
	public void UpdateThis()
	{
		foreach(Renderer r in GetComponentsInChildren<Renderer>())  {
			// Going through material gives each renderer its own copy, so the shared character
			// material is left unchanged here.
			r.material.mainTexture = newTexure;
			}
	}
	
	void OnClick()
	{
		if(PlayerPrefs.GetInt(playerPref) >= 1)  {
			characterMat.mainTexture = newTexure;
			}
		else  {
			GlobalManager.ShowStore();
			}
	}
}
