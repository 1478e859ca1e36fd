using UnityEngine;

public class ChangeAnimation : MonoBehaviour {
	
	public string playerPref;
	public PlayAnimation playAnim;
	
	void Start () {
		// Registers this dance so Santa's LateUpdate clears its bool after a change.
		GameObject.Find("santa").GetComponent<Santa>().LoadedAnimation(playAnim.anim);
	}
	
	void OnClick()
	{
		if(PlayerPrefs.GetInt(playerPref) >= 1)  {
			GameObject.Find("santa").GetComponent<Santa>().ChangedAnimation(playAnim.anim);
			}
		else  {
			GlobalManager.ShowStore();
			}
	}
}
