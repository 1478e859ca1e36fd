using UnityEngine;

//animates multiple kids simultaneously every x number of seconds
public class StoreRandomizeAnimation : MonoBehaviour {
	
	public bool		bOverrideAnimations = true;		//children will try to dance on their own and it will overlap a lot
	
	public string	textureFolder;
	public	PlayAnimation[] anims;
	
	Object[]		texs;
	int				animIndex = 0;
	
	float			fCountdown = 5;
	
	void Awake () {
		if(bOverrideAnimations)  {
			int i = 0;
			foreach(Transform trans in transform)  {
				// Collects PlayAnimation from direct children with this exact name; anims must be
				// long enough for them all.
				if(trans.name == "minecraft_rigV2")  {
					anims[i] = trans.gameObject.GetComponent<PlayAnimation>();
					i ++;
					}
				}
			}
		
		texs = Resources.LoadAll(textureFolder, typeof(Texture2D));
		
		for(int i = 0 ; i < anims.Length ; i ++)  {
			// Initial assignment uses texs[i], so there must be at least as many textures as
			// animated children.
			anims[i].anim = texs[i].name;
			animIndex ++;
			if(animIndex > texs.Length - 1)  {
				animIndex = 0;
				}
			}
		
		}
	
	void Update () {
		fCountdown -= Time.deltaTime;
		if(fCountdown < 0)  {
			// Every five seconds each child gets the next texture name in turn, wrapping to the
			// start, so neighbours dance different animations.
			for(int i = 0 ; i < anims.Length ; i ++)  {
				anims[i].anim = texs[animIndex].name;
				anims[i].UpdateThis();
				
				animIndex ++;
				if(animIndex > texs.Length - 1)  {
					animIndex = 0;
					}
				}
			
			fCountdown = 5;
			}
		}
}
