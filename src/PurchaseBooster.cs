/*
 * Runs one in-app purchase button through the Unibiller billing events. Awake starts billing once
 * for all instances and hooks this instance's handlers, which OnDestroy removes. A one-time item
 * that is already owned shows its purchased image and removes the component. PurchaseClick starts
 * a purchase or a restore unless the PlayerPrefs key is already set or any instance is
 * mid-purchase. A failure, a cancel, a restore or a matching success clears that shared flag and
 * stops the spinner; only a matching success adds value to the key, calls the callback and
 * notifies listeners.
 */
using UnityEngine;
using System;

public class PurchaseBooster : MonoBehaviour {
	
	public string inAppString;
	public string playerPref;
	public int value;
	
	public GameObject callbackObj;
	public string callbackFunc;
	
	public TweenAlpha spinnerTween;
	public TweenAlpha purchasedImage;
	private static bool bSupported;	
	public bool oneTimePurchase;
	public bool bRestore;
	public bool bUnlockAll;
	
	public string[] unlockAllPrefs;

	/// <summary>
	/// This is static, so only one purchase runs at a time across every instance; PurchaseClick
	/// sets it and UnRegister clears it.
	/// </summary>
	static bool bPurchasing = false;

	public static event Action<string> storeCallbacksWithPlayerPref;

	/// <summary>
	/// This is static, so Unibiller.Initialise runs only for the first instance to wake.
	/// </summary>
	static bool bInit = false;


	void Awake()
	{				
		if(!bInit) 
		{
			Unibiller.onBillerReady +=  BillingReady;
			Unibiller.Initialise();
			bInit = true;
		}
		// Handlers are added for each instance, so every live button receives every billing event.
		Unibiller.onPurchaseComplete += PurchaseSuccess;
		Unibiller.onTransactionsRestored += RestoreComplete;
		
		Unibiller.onPurchaseFailed += PurchaseFailed;
		Unibiller.onPurchaseCancelled += PurchaseCancelled;		
		
		bInit = true;
		if(oneTimePurchase)  {
			// GetInt returns 0 for a missing key, so any stored count of 1 or more counts as
			// already bought.
			if(PlayerPrefs.GetInt(playerPref) >= 1)  {
				purchasedImage.gameObject.SetActive(true);
				RealUnregister();
				Destroy(this);
				}
			else  {
				purchasedImage.gameObject.SetActive(false);
				}			
			}

	}
	
	void BillingReady(UnibillState billState)
	{
		print(billState);
	}
	void OnDestroy()
	{
        Unibiller.onPurchaseComplete -= PurchaseSuccess;
        Unibiller.onTransactionsRestored -= RestoreComplete;
		
		Unibiller.onPurchaseFailed -= PurchaseFailed;
		Unibiller.onPurchaseCancelled -= PurchaseCancelled;
	}
	void PurchaseClick()
	{
		if(PlayerPrefs.GetInt(playerPref) >= 1)  {
			return;
			}
		else  {
			//do not let user double purchase
			if (bPurchasing)  {
				return;
				}	
			bPurchasing = true;
			
			spinnerTween.Play(true);
			
			if(!bRestore)  {
				Unibiller.initiatePurchase(inAppString, string.Empty);		
				}
			else  {
				Unibiller.restoreTransactions ();
				}	
			}
	}
	void RestoreComplete(bool status)
	{
		UnRegister();
	}
    void PurchaseSuccess(PurchasableItem item) 
    {
		// Every instance receives each completion; only the instance whose inAppString matches, or
		// any instance when the fixed unlock-all id arrives, credits its own key.
		if(inAppString == item.Id || item.Id == "com.melnoren.danceviewer3d.unlockall")  {
			print(inAppString);
			UnRegister();

			// The value is added, not set: with value 3 and a stored 2, the key becomes 5.
			PlayerPrefs.SetInt(playerPref, PlayerPrefs.GetInt(playerPref) + value);
	
			//Call callback function
			if(callbackObj != null)  {
				callbackObj.SendMessage(callbackFunc);
				}
			spinnerTween.Play(false);
			
			if(oneTimePurchase)  {
				purchasedImage.Play(true);
				purchasedImage.gameObject.SetActive(true);
				// Raised only for one-time items, passing this button's key so listeners can tell
				// which purchase finished.
				if(storeCallbacksWithPlayerPref != null)  {
					storeCallbacksWithPlayerPref(playerPref);
					}
				}
			}
    }
	
	void PurchaseCancelled(PurchasableItem item)  {
		UnRegister();
		}
	void PurchaseFailed(PurchasableItem item)  {
		UnRegister();
		}
	
	/// <summary>
	/// Shared exit for restore, fail and cancel: it releases the static lock so a later click can
	/// start another purchase.
	/// </summary>
	void UnRegister()
	{
		bPurchasing = false;
		spinnerTween.Play(false);
	}
	void RestoreFailed(string err)
	{
		UnRegister();
	}
	void RealUnregister()  {	
		}
}
