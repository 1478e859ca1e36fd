using UnityEngine;

public class RemoveIfWWWUnavailable : MonoBehaviour {
	
	public GameObject objToRemove;
	public string stringToFind;
	public string urlToCheck;
}
