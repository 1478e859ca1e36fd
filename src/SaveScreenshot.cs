/*
 * Renders each chosen part of truckRoot on its own and saves a downscaled PNG of it. Start builds
 * a chain of half-size textures and moves the truck 600 units along z. It then collects the
 * targets and forces every material's alpha to 1, and NextChild shows the first target and frames
 * the camera on it. Each Shift+press flags a capture; OnPostRender reads the screen, halves it
 * down the chain, writes the file and advances. When the targets run out, bDie makes LateUpdate
 * hide the truck and destroy this object.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class SaveScreenshot : MonoBehaviour {
	
	public Transform truckRoot;
	Transform targetTransform;
	public string truckPartToSS;
	public string outFolder;
	
	bool bDie;
	private Transform thisTransform;
	
	Texture2D thumbnail; 
	bool bTakeSS = false;
	
	//Rotate details
	List<Transform> childrenTargets = new List<Transform>();
	/// <summary>
	/// Each entry is half the size of the one before it; the last entry is the image that gets
	/// saved.
	/// </summary>
	List<Texture2D> thumbs = new List<Texture2D>();

	public float rotateY;
	public float rotateCameraY = -30;
	public float rotateCameraX;
	public float rotateCameraZ;
	// Use this for initialization
	void Start () {

	    // Full-screen RGBA buffer that ReadPixels fills.
	    thumbnail= new Texture2D(Screen.width, Screen.height, TextureFormat.RGBA32, false);
		int width =thumbnail.width, height = thumbnail.height;
		// Halving stops once either side would be 128 or less: from 1024x768 the loop adds 512x384
		// and 256x192, and 128x96 fails the test.
		while(width * 0.5f > 128 && height * 0.5f > 128)  {
			thumbs.Add(new Texture2D((int)(width * 0.5f), (int)(height * 0.5f)));
			width /= 2;
			height /= 2;
			}
		
		
		thisTransform = transform;
		
		truckRoot.gameObject.SetActiveRecursively(false);
		truckRoot.position = new Vector3(truckRoot.position.x, truckRoot.position.y, truckRoot.position.z + 600);
		
		bool foundTruckPart = false;
		foreach(Transform ch in truckRoot)  {			
			foreach(Transform ch2 in ch)  {	
				// With no part named, every grandchild of truckRoot becomes a target except the
				// four named groups.
				if(truckPartToSS == string.Empty)  {
					if(ch2.name != "Bumpers" && ch2.name != "Lights" && ch2.name != "tires" && ch2.name != "WheelCollider")
						childrenTargets.Add(ch2);
					}
				else  {
					// With a part named, only the children of the first grandchild with that name
					// become targets, and both loops stop there.
					if(ch2.name == truckPartToSS)  {
						foreach(Transform ch3 in ch2)  {
							childrenTargets.Add(ch3);
							}
						foundTruckPart = true;
						break;						
						}
					}
				}
			
			if(foundTruckPart)  {
				break;
				}
			}
		
		Renderer[] renderers = truckRoot.gameObject.GetComponentsInChildren<Renderer>(true);
		for(int i = 0 ; i < renderers.Length ; i ++) {
			for(int j = 0 ; j < renderers[i].sharedMaterials.Length ; j ++) {
				if(renderers[i].sharedMaterials[j])  {
					// Rewrites each shared material's colour with alpha set to 1 and the RGB kept;
					// shared materials are the assets themselves, so every user of them sees the
					// change.
					renderers[i].sharedMaterials[j].color = new Color(renderers[i].sharedMaterials[j].color.r,renderers[i].sharedMaterials[j].color.g,renderers[i].sharedMaterials[j].color.b,1f);
					}
				}
			}
		
		// Shows and frames the first target before any capture can happen.
		NextChild();
		
	}
	
	void OnPostRender()
	{
	    // Runs only for this object's camera and only after a capture request, so the pixels are
	    // read after the frame has rendered.
	    if (Camera.current == camera && bTakeSS)  {
			bTakeSS = false;
			
			thumbnail.ReadPixels(new Rect(0,0,Screen.width,Screen.height), 0, 0);
			thumbnail.Apply();
			
			Texture2D tex = thumbnail;
			
			for(int k = 0 ; k < thumbs.Count ; k ++)  {
				Texture2D thumb = thumbs[k];
				for(int i = 0; i < thumb.width; i ++){
				    for(int j = 0; j < thumb.height; j ++){
						// Each thumb pixel samples the previous texture at twice its own
						// coordinate, normalised by that texture's size, so thumbs[k] is a
						// bilinear half of thumbs[k-1], or of the screen capture when k is 0.
						thumb.SetPixel(i,j,tex.GetPixelBilinear((float)(i * 2) / tex.width,(float)(j * 2) / tex.height)); 
				        }
				    }
				thumb.Apply();
				
				// The next halving reads from this result; with an empty chain, the full
				// screenshot is saved.
				tex = thumb;
				}
			
	    	// Encode texture into PNG
	     	byte[] bytes = tex.EncodeToPNG();
			string file = string.Empty;
			
			// With no part set, the file takes the target's parent name; otherwise it takes the
			// target's own name.
			if(truckPartToSS == string.Empty)  {
				file += targetTransform.parent.name;
				}
			else  {
				file += targetTransform.name;
				}
			
			File.WriteAllBytes(@"/Users/devuser/Resources/" + outFolder + file + ".png" , bytes);
			
			//NextChild
			if(childrenTargets.Count <= 0)  {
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
			truckRoot.gameObject.SetActiveRecursively(false);
			Destroy(gameObject);
			}
		}
	
	void Update () {
		// True on the frame input slot 0 goes down while left Shift is held.
		if(MyInputCS.g_KeyDown[0] && !MyInputCS.g_KeyDownPrev[0] && Input.GetKey(KeyCode.LeftShift))  {
			bTakeSS = true;
			}
		}
	
	void NextChild()
	{
		if(targetTransform != null)  {
			targetTransform.gameObject.SetActiveRecursively(false);
			}
		
		// Takes targets in order from the front of the list; with none found, the tool stops.
		if(childrenTargets.Count <= 0)  {
			bDie = true;
			return;
			}
		targetTransform = childrenTargets[0];
		childrenTargets.RemoveAt(0);
		
		// Hides the whole truck, then activates only the target, so the shot contains the target
		// alone.
		truckRoot.gameObject.SetActiveRecursively(false);
		targetTransform.gameObject.SetActiveRecursively(true);
		
		// Resets the camera to the truck's position, facing opposite to the truck's forward,
		// before the per-shot rotations are applied.
		thisTransform.position = truckRoot.position;
		thisTransform.forward = -truckRoot.forward;
		
		// Starting values of ±10000 act as empty bounds; with no renderer under the target they
		// stay as they are, giving a centre of zero and a size of 20000.
		Vector3 boundsMax = new Vector3(-10000, -10000, -10000);
		Vector3 boundsMin = new Vector3(10000, 10000, 10000);
		
		List<Transform> tempList = new List<Transform>();
		
		tempList.Add(targetTransform);
		// Breadth-first walk over the target and all its descendants, merging each renderer's
		// world bounds into one box.
		while(tempList.Count > 0)  {
			Transform ch = tempList[0];
			tempList.RemoveAt(0);
			if(ch.renderer != null)  {
				Bounds tempBounds = ch.renderer.bounds;
				Vector3 bMax = tempBounds.max;
				Vector3 bMin = tempBounds.min;
				if(boundsMax.x < bMax.x)
					boundsMax.x = bMax.x;
				if(boundsMax.y < bMax.y)
					boundsMax.y = bMax.y;
				if(boundsMax.z < bMax.z)
					boundsMax.z = bMax.z;
					
				if(boundsMin.x > bMin.x)
					boundsMin.x = bMin.x;
				if(boundsMin.y > bMin.y)
					boundsMin.y = bMin.y;
				if(boundsMin.z > bMin.z)
					boundsMin.z = bMin.z;					
				}
				foreach(Transform trans in ch)  {
					tempList.Add(trans);
					}
			}
		
		
		Vector3 average = (boundsMax + boundsMin) * 0.5f;
		// The framing distance uses the largest extent: bounds of 2 by 1 by 4 give 4.
		float biggestMagnitude = Mathf.Abs(boundsMax.x - boundsMin.x);
		if(Mathf.Abs(boundsMax.y - boundsMin.y) > biggestMagnitude)  {
			biggestMagnitude = Mathf.Abs(boundsMax.y - boundsMin.y);
			}
		if(Mathf.Abs(boundsMax.z - boundsMin.z) > biggestMagnitude)  {
			biggestMagnitude = Mathf.Abs(boundsMax.z - boundsMin.z);
			}
		
		// Orbits the camera around the centre by the Y angle, then Z, then X; rotations don't
		// commute, so changing the order changes the view.
		transform.RotateAround(average, Vector3.up, rotateCameraY);
		transform.RotateAround(average, Vector3.forward, rotateCameraZ);
		transform.RotateAround(average, Vector3.right, rotateCameraX);
		
		// Moves the camera back along its own forward by the largest extent, so it looks at the
		// centre from that distance; an extent of 4 puts it 4 units away.
		transform.position = average - transform.forward * biggestMagnitude * 1;
		}
	
}
