/*
 * Passes a click on to a PurchaseBooster as a PurchaseClick message; when none is assigned, it
 * uses the PurchaseBooster on the same object.
 */
using UnityEngine;

public class PurchaseAnimation : MonoBehaviour {
	
	public PurchaseBooster purchaseScript;
	// Use this for initialization
	void Start ()
	{
		if(purchaseScript == null)  {
			purchaseScript = GetComponent<PurchaseBooster>();
		}
	}
	
	
	void Clicked()
	{
		purchaseScript.SendMessage("PurchaseClick");
	}
}
