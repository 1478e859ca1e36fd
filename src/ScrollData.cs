/*
 * Copies the object's name into animationName on Awake, so renaming the object later does not
 * change it.
 */
using UnityEngine;

public class ScrollData : MonoBehaviour {
	
	public string animationName;
	
	void Awake()
	{
		animationName = gameObject.name;
	}
}
