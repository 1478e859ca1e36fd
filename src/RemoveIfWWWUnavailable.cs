/*
 * Requests urlToCheck once at startup and destroys objToRemove when the request fails or the
 * response text lacks stringToFind.
 */
using UnityEngine;
using System.Collections;

public class RemoveIfWWWUnavailable : MonoBehaviour {
	
	public GameObject objToRemove;
	public string stringToFind;
	public string urlToCheck;
	
	IEnumerator Start () {
		WWW www = new WWW(urlToCheck);
		yield return www;
		
		if(www.error != null || !www.text.Contains(stringToFind))  {
			Destroy(objToRemove);
			}
	}
}
