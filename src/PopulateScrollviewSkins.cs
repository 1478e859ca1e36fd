/*
 * Builds a scroll list of skin entries at startup, one for each Texture2D in each Resources folder
 * in textureFolders. For each entry, Populate puts the texture's name on the label and gives the
 * texture and its folder to the ChangeSkin script, then clones templateItem under the same parent.
 * The table is repositioned and the template destroyed once all entries exist.
 */
using UnityEngine;

public class PopulateScrollviewSkins: MonoBehaviour 
{
	public string[]		textureFolders;
	
	public GameObject	templateItem;
	
	public UILabel		templateText;
	public ChangeSkin	templateSkinScript;
	
	public UITable				table;
	
	public string	freeSkinsFolder;
	
    // Use this for initialization
    
	void Start () 
    {
		int index			= 0;
		int total 			= 0;
		
		PlayerPrefs.SetInt(freeSkinsFolder, 1);

		foreach(string str in textureFolders)
		{
			Object[] tempObjects 	= Resources.LoadAll(str, typeof(Texture2D));	
			
			foreach(Object ob in tempObjects)
			{
				Populate(index, ob, str,  total * 0.15f);
				total ++;	
			}
			
			index ++;
		}			

		
		table.repositionNow = true;
		
		Destroy (templateItem);
	}
	void Populate(int index, Object ob, string s, float waitTime)
	{
		templateText.text 			= ob.name;
		
		// This cast holds because LoadAll was asked only for Texture2D assets.
		templateSkinScript.newTexure = (Texture2D)ob;
		templateSkinScript.playerPref = s;
		
		GameObject go 			= (GameObject)Instantiate(templateItem);
		go.transform.parent 		= templateItem.transform.parent;
		
		go.transform.localPosition	= templateItem.transform.localPosition;
		go.transform.localScale		= templateItem.transform.localScale;
		// The folder index prefixes the name, so the same texture name in two folders gives two
		// distinct object names.
		go.name						= string.Empty + index + ob.name;
		
		go.SetActive(true);
	}
}
