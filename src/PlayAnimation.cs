/*
 * Plays the named state on this object's Animator at Start and whenever UpdateThis is called.
 */
using UnityEngine;

public class PlayAnimation : MonoBehaviour {
	
	public string anim;
	
	void Start () {
		UpdateThis();
	}
	
	public void UpdateThis()
	{
		GetComponent<Animator>().Play(anim);
	}
}
