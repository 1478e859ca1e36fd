using UnityEngine;

/// <summary>
/// Simple class designed to randomize the object skins in the store menu
/// </summary>
public class StoreRandomizeSkin : MonoBehaviour
{
	/// <summary>
	/// String identifier for the resources directory to grab the textures from
	/// </summary>
	public string textureFolder;
	/// <summary>
	/// The list of skins we are going to set
	/// </summary>
	public ChangeSkin[] skins;

	// The index of the skin we are at
	private int skinIndex;
	// List of textures to set the skins
	private Object[] textures;
	public bool bOverrideSkins=true;

	// Countdown to when we have to change the textures again
	private float fCountdown = 2f;

	void Awake()
	{
		// Grab all the objects with the name minecraft_rigV2 which were manually spawned in
		if(bOverrideSkins)
		{
			int i=0;

			foreach (Transform child in transform)
			{
				if (child.name == "minecraft_rigV2")
				{
					// skins must already hold at least as many slots as there are children named
					// minecraft_rigV2, or this write runs past the array.
					skins[i] = child.gameObject.GetComponent<ChangeSkin>();
					i++;
				}
			}
		}

		// Get all the resources from the given directory and add them to the texture array
		textures = Resources.LoadAll(textureFolder, typeof(Texture2D));

		// Go through and set the textures accordingly
		for (int i = 0; i < skins.Length; i++)	
		{
			// Needs at least as many textures in textureFolder as there are skins. With equal
			// counts, skinIndex ends this loop back at 0.
			skins[i].newTexure = (Texture2D)textures[i];
			// Increment the skin count so we know which index we are currently at
			skinIndex++;

			// If we run out of indices, then reset back to 0
			if(skinIndex > textures.Length-1)
				skinIndex=0;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// Countdown
		fCountdown -= Time.deltaTime;

		// Every 2 seconds, update the skins to the next one in memory
		if (fCountdown < 0)
		{
			for (int i = 0; i < skins.Length; i++)	
			{
				// Each pass moves skinIndex on by skins.Length, wrapping at textures.Length. With
				// 3 skins and 5 textures, passes start at 3, 1, then 4.
				skins[i].newTexure = (Texture2D)textures[skinIndex];
				skins[i].UpdateThis();
				// Increment the skin count so we know which index we are currently at
				skinIndex++;
				
				// If we run out of indices, then reset back to 0
				if(skinIndex > textures.Length-1)
					skinIndex=0;
			}
			
			// Restart the 2 second wait only after a swap, so leftover frame time is dropped.
			fCountdown = 2f;
		}

	}
}
