/*
 * Captures one PNG for each dance. Start builds the same chain of half-size textures, reads the
 * name of every Texture2D in Resources "Dances", and registers each name with the Santa component
 * on the "santa" object. NextChild then switches the character to the first dance. Each
 * Shift+press captures the screen after rendering, halves it, saves it under the name of the dance
 * on screen and advances; after the last dance, LateUpdate destroys this object.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class SaveScreenshot1 : MonoBehaviour {
	
	bool bDie;
	
	Texture2D thumbnail; 
	string[] childNames;
	bool bTakeSS = false;
	
	List<Texture2D> thumbs = new List<Texture2D>();
	
	public float rotateY;
	public float rotateCameraY = -30;
	public float rotateCameraX;
	public float rotateCameraZ;
	/// <summary>
	/// Index of the next dance to show; NextChild increments it after switching, so the dance on
	/// screen is childNames[index - 1].
	/// </summary>
	int index = 0;
	// Use this for initialization
	void Start () {
		
	    thumbnail= new Texture2D(Screen.width, Screen.height, TextureFormat.RGBA32, false);
		int width =thumbnail.width, height = thumbnail.height;
		while(width * 0.5f > 128 && height * 0.5f > 128)  {
			thumbs.Add(new Texture2D((int)(width * 0.5f), (int)(height * 0.5f)));
			width /= 2;
			height /= 2;
			}
		
		GameObject go = GameObject.Find("santa");
		Object[] tempObjects 			= Resources.LoadAll("Dances", typeof(Texture2D));	
		childNames 				= new string[tempObjects.Length];
		for (int i = 0; i < childNames.Length; i++)
		{	
			childNames[i] = tempObjects[i].name;	
			go.GetComponent<Santa>().LoadedAnimation(tempObjects[i].name);
		}		
		
		NextChild();
	}
	
	void OnPostRender()
	{
	    if (Camera.current == camera && bTakeSS)  {
			bTakeSS = false;
			
			thumbnail.ReadPixels(new Rect(0,0,Screen.width,Screen.height), 0, 0);
			thumbnail.Apply();
			
			Texture2D tex = thumbnail;
			for(int k = 0 ; k < thumbs.Count ; k ++)  {
				Texture2D thumb = thumbs[k];
				for(int i = 0; i < thumb.width; i ++){
				for(int j = 0; j < thumb.height; j ++){
						thumb.SetPixel(i,j,tex.GetPixelBilinear((float)(i * 2) / tex.width,(float)(j * 2) / tex.height)); 
				        }
				    }
				thumb.Apply();
				
				tex = thumb;
				}
			
	    	// Encode texture into PNG
	     	byte[] bytes = tex.EncodeToPNG();
			// index is one past the dance on screen, because NextChild incremented it after
			// switching.
			string file = childNames[index - 1];
			
			File.WriteAllBytes(@"/Users/devuser/Resources/"+ file + ".png" , bytes);
			
			//NextChild
			if(index > childNames.Length - 1)  {
				bDie = true;
				}
			else  {
				NextChild();
				}
			}
		}
	
	void LateUpdate()
	{
        if (bDie) {
			Destroy(gameObject);
			}
		}
	
	void Update () {
		if(MyInputCS.g_KeyDown[0] && !MyInputCS.g_KeyDownPrev[0] && Input.GetKey(KeyCode.LeftShift))  {
			bTakeSS = true;
			}
		}
	
	void NextChild()
	{
		// Stops once every dance has been shown, or at once when the folder holds none.
		if(index >= childNames.Length)  {
			bDie = true;
			return;
			}
		
		GameObject go = GameObject.Find("santa");
		// Santa ignores a name equal to its current one, so a dance that matches its starting name
		// does not switch the animation.
		go.GetComponent<Santa>().ChangedAnimation(childNames[index]);
		index ++;
		}
	
	}
