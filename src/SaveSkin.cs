/*
 * When the button is unlocked, a click saves the character material's texture as a PNG in
 * persistent storage and opens an Android email composer with the file attached. While the lock
 * object is active, a click opens the store instead. Start hides the lock, and Purchased hides it
 * again and unsubscribes once the "AdRemoval" key is reported.
 */
using UnityEngine;
using System.IO;

public class SaveSkin : MonoBehaviour {
	
	public Material characterMat;
	public GameObject lockObject;
	void OnClick()
	{
		// A null lockObject also leads to the store branch rather than the save.
		if(lockObject != null && !lockObject.activeSelf)  {
			// convert texture into PNG, save it on application persistent data url
				string fileName = "savedSkin.png";
				string dataPath = Application.persistentDataPath + "/";
				
				// This cast requires the material's main texture to be a Texture2D.
				byte[] pngData =
					((Texture2D)(characterMat.mainTexture)).EncodeToPNG();
				
				// save png on device
				FileStream fs = new System.IO.FileStream(dataPath   + fileName, FileMode.Create);
				BinaryWriter binary = new BinaryWriter(fs);
				binary.Write(pngData);
				fs.Close();
				
				EtceteraAndroid.showEmailComposer ("", "Skin from DanceViewer", "", false, dataPath + fileName);
			}
		else  {
			GlobalManager.ShowStore();
			}
		}
	
	void Start () {
		lockObject.SetActive(false);
	}
	
	void Purchased(string prefID)  {
		if(prefID == "AdRemoval")  {
			if(lockObject != null)  {
				lockObject.SetActive(false);
				}
			PurchaseBooster.storeCallbacksWithPlayerPref -= Purchased;
			}
		}
	}
