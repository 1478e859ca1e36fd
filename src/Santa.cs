/*
 * Drives the character's Animator through bool parameters named after animations. ChangedAnimation
 * sets the bool for a new name and raises the reset flag. From then on, LateUpdate clears every
 * bool registered through LoadedAnimation each frame. LateUpdate also always puts the local
 * position back to its starting value.
 */
using UnityEngine;
using System.Collections.Generic;

public class Santa : MonoBehaviour {
	
	Vector3 originalPosition;
	bool reset;
	List<string> boolNames = new List<string>();
	string currentAnimName = "club1";
	// Use this for initialization
	void Start () {
		originalPosition = gameObject.transform.localPosition;
	}
	
	public void ChangedAnimation(string animationName)
	{
		// Repeating the current name does nothing, so the starting name "club1" is never set
		// through this method.
		if(currentAnimName == animationName)  {
			return;
			}
		
		Animator myAnimator = GetComponent<Animator>();
		
		reset = true;
		myAnimator.SetBool(animationName, true);		
		currentAnimName = animationName;
	}
	
	public void LoadedAnimation(string animName)
	{
		boolNames.Add(animName);
	}
	
	void LateUpdate()
	{
		gameObject.transform.localPosition = originalPosition;
		if(reset)  {
			Animator myAnimator = GetComponent<Animator>();
			foreach(string s in boolNames)  {
				myAnimator.SetBool(s, false);					
				}
			}
		
	}
}
