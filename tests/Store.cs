/*
 * Opens the store over the main scene and checks buying, restoring and completing purchases, what
 * each completion unlocks or shows, the ad-removal object, the paging and the showcase models.
 * Purchases are completed by calling Unibiller.CompletePurchase with a product id.
 */
using System;
using UnityEngine;
using Xunit;

// Purchases, ad removal, the store's pages and its showcase.
public class Store
{
	static void ShowStore(GameObject scene)
	{
		Scene.Start(scene);
		GlobalManager.ShowStore();
		Host.Frame(0.1f);
	}

	[Fact]
	public void BuyingAPack()
	{
		GameObject scene = Scene.MainScene();
		// Because this is set before the scene starts, the buy-all button is gone and its
		// purchased mark is shown once the store opens.
		PlayerPrefs.SetInt("UnlockAll", 1);
		PurchaseBooster dances = Scene.Get<PurchaseBooster>("buyDances");
		dances.callbackObj = Scene.Get<Transform>("label").gameObject;
		dances.callbackFunc = "ToggleName";
		// Read now, since the buy-all object is removed once the scene starts.
		string unlockAll = Scene.Get<PurchaseBooster>("buyAll").inAppString;
		ShowStore(scene);
		Assert.Null(Scene.Get<PurchaseBooster>("buyAll"));
		Assert.True(Scene.Get<Transform>("buyAllPurchased").gameObject.activeSelf);
		Assert.False(Scene.Get<Transform>("buyAdRemovalPurchased").gameObject.activeSelf);

		TweenAlpha skinsSpinner = Scene.Get<TweenAlpha>("buySkinsSpinner");
		Scene.Click("buyDances", "PurchaseClick");
		// A second purchase while the first is pending shows no spinner.
		Scene.Click("buySkins", "Clicked");
		Assert.True(dances.spinnerTween.enabled);
		Assert.False(skinsSpinner.enabled);
		Scene.Frames(2);
		Assert.Equal(0, PlayerPrefs.GetInt("MoreDances"));
		// With no completion, two seconds later the pref is still 0 and the spinner has faded out
		// and stopped.
		Assert.False(dances.spinnerTween.enabled || dances.spinnerTween.alpha > 0);
		Scene.Click("buySkins", "Clicked");
		Assert.True(skinsSpinner.enabled);
		Scene.Frames(2);
		Scene.Click("restore", "PurchaseClick");
		Assert.Contains("nothing to restore", Scene.Output(delegate { Scene.Frames(2); }));

		string raised = null;
		Action<string> purchased = delegate(string pref) { raised = pref; };
		PurchaseBooster.storeCallbacksWithPlayerPref += purchased;
		// Completing moredances raises its pref and calls the label's ToggleName through the
		// callback set above, but raises no pref event; adremoval does raise one.
		Unibiller.CompletePurchase("moredances");
		Assert.Equal(1, PlayerPrefs.GetInt("MoreDances"));
		Assert.Equal("Show one", Scene.Get<UILabel>("label").text);
		Assert.Null(raised);
		Unibiller.CompletePurchase("adremoval");
		Assert.Equal("AdRemoval", raised);
		Assert.True(Scene.Get<TweenAlpha>("buyAdRemovalPurchased").enabled);
		Unibiller.CompletePurchase(unlockAll);
		// The event is static, so the handler comes off before other tests run.
		PurchaseBooster.storeCallbacksWithPlayerPref -= purchased;
		// Buying all moves MoreDances on from 1 to 2 and unlocks skins.
		Assert.Equal(2, PlayerPrefs.GetInt("MoreDances"));
		Assert.Equal(1, PlayerPrefs.GetInt("MoreSkins"));
	}

	[Fact]
	public void AdRemovalObjectShowsOnlyOnceAdRemovalIsBought()
	{
		ShowStore(Scene.MainScene());
		GameObject noAds = Scene.Get<TurnOffNoAdRemoval>("noAds").gameObject;
		Unibiller.CompletePurchase("moredances");
		Assert.False(noAds.activeSelf);
		Unibiller.CompletePurchase("adremoval");
		Assert.True(noAds.activeSelf);
	}

	[Fact]
	public void StorePagesWrapAtBothEnds()
	{
		ShowStore(Scene.MainScene());
		Transform page1 = Scene.Get<Transform>("page1"), page2 = Scene.Get<Transform>("page2");
		foreach (string change in new[] { "ChangePageLeft", "ChangePageRight" })
		{
			Scene.Click("pages", change);
			Scene.Frames(1.5f);
			// From the start, one page left puts page1 at 1000 and page2 at 0, and one page right
			// puts them back.
			Assert.Equal(change == "ChangePageLeft" ? 1000 : 0, page1.localPosition.x);
			Assert.Equal(change == "ChangePageLeft" ? 0 : 1000, page2.localPosition.x);
		}
	}

	[Fact]
	public void ShowcaseModelsTakeTheNextTexturesInTurn()
	{
		ShowStore(Scene.MainScene());
		Animator[] dancers = Scene.Get<StoreRandomizeAnimation>("showDances").GetComponentsInChildren<Animator>();
		Renderer[] models = Scene.Get<StoreRandomizeSkin>("showSkins").GetComponentsInChildren<Renderer>();
		Func<string> dances = delegate { return dancers[0].state + " " + dancers[1].state; };
		Func<string> skins = delegate { return string.Join(" ", Array.ConvertAll(models, m => m.material.mainTexture.name)); };
		// Each turn moves every model on by the number of models and wraps round: the three skins
		// go from s0 s1 s2 to s3 s4 s0, and the two dancers go from disco robot to twist disco.
		Assert.Equal("disco robot", dances());
		Assert.Equal("s0 s1 s2", skins());
		Scene.Frames(2.2f);
		Assert.Equal("s3 s4 s0", skins());
		Assert.Equal("disco robot", dances());
		Scene.Frames(3);
		Assert.Equal("twist disco", dances());
	}
}
