/*
 * Builds a scroll list of animation entries at startup from the Texture2D assets found in each
 * Resources folder listed in textureFolders. For each texture name, Populate writes the name and
 * its folder into the referenced PlayAnimation, label and ChangeAnimation components, then clones
 * templateItem under the template's parent. Once every clone exists, the table is told to
 * reposition and the template is destroyed.
 */
using UnityEngine;

public class PopulateScrollviewAnimations: MonoBehaviour 
{
	public string[]		textureFolders;
	string[]			animations;
	
	public GameObject	templateItem;
	
	public 	ChangeAnimation	templateChangeAnimScript;
	public 	PlayAnimation	playAnim;
	public	UILabel			templateText;
	public	UITable				table;
	
	public string	freeAnimFolder;
	
    // Use this for initialization
    void Start () 
    {
		// Sets the PlayerPrefs key named by freeAnimFolder to 1 every time this starts.
		PlayerPrefs.SetInt(freeAnimFolder, 1);
		
		int index			= 0;
		int total 			= 0;
		foreach(string str in textureFolders)
		{
			Object[] tempObjects 	= Resources.LoadAll(str, typeof(Texture2D));	
			
			// Reallocated for each folder, so after Start it holds only the last folder's names.
			animations 	= new string[tempObjects.Length];
			
			//Collect Animations directory
			for (int i = 0; i < animations.Length; i++)
			{
				animations[i] = tempObjects[i].name;
			}
	
			foreach(string s in animations)
			{
				// total counts entries across all folders, so the third entry overall gets 2 *
				// 0.15 = 0.3.
				Populate(index, s, str,  total * 0.15f);
				total ++;
			}
			
			index ++;
		}		
		
		table.repositionNow = true;
				
		// Removed only after the loop, because every Populate call clones it.
		Destroy (templateItem);
	}
	void Populate(int index, string s, string folder, float waitTime)
	{
		playAnim.anim = s;
		templateText.text = s;
		
		templateChangeAnimScript.playerPref = folder;
		
		GameObject go 			= (GameObject)Instantiate(templateItem);
		
		go.transform.parent 		= templateItem.transform.parent;
		go.transform.localPosition	= templateItem.transform.localPosition;
		go.transform.localScale		= templateItem.transform.localScale;
		// The name is the folder index followed by the texture name; for example, index 0 and
		// "walk" give "0walk".
		go.name						= string.Empty + index + s;
		
		go.SetActive(true);
	}
}
