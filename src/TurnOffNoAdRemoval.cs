/*
 * Hides its object unless the stored AdRemoval value is positive, then reactivates it when
 * GlobalManager raises adremoved.
 */
using UnityEngine;

public class TurnOffNoAdRemoval : MonoBehaviour
{
	void Awake()
	{
		if (PlayerPrefs.GetInt("AdRemoval") <= 0)
		{
			// Make this object inactive
			gameObject.SetActive(false);	
		}
		GlobalManager.adremoved += AdRemoved;
	}
	        
	void AdRemoved()
	{
		gameObject.SetActive(true);	
	}
}
