/*
 * Holds the store object in a static field so any script can open it, and turns a PurchaseBooster
 * report for the AdRemoval key into the adremoved event.
 */
using UnityEngine;
using System;

public class GlobalManager : MonoBehaviour {
	
	public GameObject store;
	static GameObject s_store;
	
	public static event Action adremoved;
	
	void Awake()
	{
		s_store = store;
		PurchaseBooster.storeCallbacksWithPlayerPref += Purchased;
	}
	
	void OnDestroy()
	{
		PurchaseBooster.storeCallbacksWithPlayerPref -= Purchased;
	}
	
	public static void ShowStore()
	{
		// Needs Awake to have run first; before that s_store is null.
		s_store.SetActive(true);
	}
	
	void Purchased(string prefID)  {
		if(prefID == "AdRemoval" && adremoved != null)  {
			adremoved();
			}
		}
}
