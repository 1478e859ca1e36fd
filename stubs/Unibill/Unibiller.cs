// Stand-in for the Unibill billing plug-in (billing is not rebuilt): it reports ready, answers every
// purchase unpaid and restores nothing, each answer on the next frame, and prints each answer.
// Only a test's own call, CompletePurchase, completes a purchase.
using System;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string Id { get; private set; }

	public PurchasableItem(string id) { Id = id; }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete, onPurchaseFailed, onPurchaseCancelled;
	public static event Action<bool> onTransactionsRestored;

	public static void Initialise() { Answer("ready", delegate { onBillerReady?.Invoke(UnibillState.SUCCESS); }); }

	public static void initiatePurchase(string purchasableId, string developerPayload)
	{
		Answer(purchasableId + " not paid", delegate { onPurchaseFailed?.Invoke(new PurchasableItem(purchasableId)); });
	}

	public static void restoreTransactions() { Answer("nothing to restore", delegate { onTransactionsRestored?.Invoke(false); }); }

	// For tests only: the purchase of purchasableId completes as a paid one would.
	public static void CompletePurchase(string purchasableId)
	{
		Console.WriteLine("Unibiller: " + purchasableId + " purchased");
		onPurchaseComplete?.Invoke(new PurchasableItem(purchasableId));
	}

	static void Answer(string what, Action answer)
	{
		UnibillAnswer next = new GameObject("Unibiller").AddComponent<UnibillAnswer>();
		next.what = what;
		next.answer = answer;
	}
}

class UnibillAnswer : MonoBehaviour
{
	internal string what;
	internal Action answer;

	void Update()
	{
		Destroy(gameObject);
		Console.WriteLine("Unibiller: " + what);
		answer();
	}
}
