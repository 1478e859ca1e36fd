/*
 * Builds the main scene over the test textures and checks the dance and skin lists: their entries,
 * what picking one does to the character, the animator or the store, and when a press picks a skin
 * at random.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The dance and skin lists, picking from them, and the random pick.
public class Lists
{
	/// <summary>
	/// Keeps only direct children of the named list; going through the component overload also
	/// leaves out inactive entries.
	/// </summary>
	static Transform[] Entries(string list)
	{
		return Scene.Get<Transform>(list).GetComponentsInChildren<Transform>().Where(t => t.parent.name == list).ToArray();
	}

	[Fact]
	public void DanceListHasAnEntryPerTextureOfEachFolder()
	{
		Scene.Start(Scene.MainScene());
		Transform[] entries = Entries("danceList");
		// Each name is a digit followed by the texture name: 0 for the first folder's textures and
		// 1 for the second folder's, in that order.
		Assert.Equal(new[] { "0club1", "0club2", "1disco", "1robot", "1twist" }, entries.Select(t => t.name));
		for (int i = 0; i < entries.Length; i++)
		{
			string dance = entries[i].name.Substring(1);
			Assert.Equal(dance, entries[i].GetComponent<UILabel>().text);
			Assert.Equal(dance, entries[i].GetComponentsInChildren<PlayAnimation>()[0].anim);
			Assert.Equal(i < 2 ? "Dances" : "MoreDances", entries[i].GetComponent<ChangeAnimation>().playerPref);
			// Entries stack downward, each one lower than the one before it.
			Assert.True(i == 0 || entries[i].localPosition.y < entries[i - 1].localPosition.y);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("Dances"));
		Assert.Null(Scene.Get<Transform>("danceTemplate"));
	}

	[Fact]
	public void SkinListEntriesShowTheirOwnSkin()
	{
		Scene.Start(Scene.MainScene());
		Host.Frame(0.1f);
		Transform[] entries = Entries("skinList");
		Assert.Equal(new[] { "0green", "0red", "1s0", "1s1", "1s2", "1s3", "1s4" }, entries.Select(t => t.name));
		for (int i = 0; i < entries.Length; i++)
		{
			ChangeSkin skin = entries[i].GetComponent<ChangeSkin>();
			Assert.Equal(entries[i].name.Substring(1), skin.newTexure.name);
			Assert.Same(skin.newTexure, entries[i].GetComponentsInChildren<Renderer>()[0].material.mainTexture);
			Assert.Equal(i < 2 ? "Skins" : "MoreSkins", skin.playerPref);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("Skins"));
	}

	[Fact]
	public void PickingADanceSetsItsBoolForOneFrameOrOpensTheStore()
	{
		Scene.Start(Scene.MainScene());
		Host.Frame(0.1f);
		Animator santa = Scene.Get<Animator>("santa");
		Scene.Click("0club1", "OnClick");
		Assert.False(santa.GetBool("club1"));
		Scene.Click("0club2", "OnClick");
		Assert.True(santa.GetBool("club2"));
		Host.Frame(0.1f);
		// The bool stays set for one frame only.
		Assert.False(santa.GetBool("club2"));
		Assert.False(Scene.StoreShown());
		// With nothing done to unlock it, a second-folder dance leaves the animator alone and
		// opens the store instead.
		Scene.Click("1disco", "OnClick");
		Assert.False(santa.GetBool("disco"));
		Assert.True(Scene.StoreShown());
	}

	[Fact]
	public void PickingASkinDressesTheCharacterOrOpensTheStore()
	{
		Scene.Start(Scene.MainScene());
		Scene.Click("0red", "OnClick");
		// s0 is not unlocked here, so the texture stays red and the store opens.
		Scene.Click("1s0", "OnClick");
		Assert.Equal("red", Scene.Get<Renderer>("santa").sharedMaterials[0].mainTexture.name);
		Assert.True(Scene.StoreShown());
	}

	[Fact]
	public void OnlyAFreshPressOnTheButtonPicksASkinAtRandom()
	{
		Scene.Start(Scene.MainScene());
		PlayerPrefs.SetInt("MoreSkins", 1);
		Material character = Scene.Get<Renderer>("santa").sharedMaterials[0];
		character.mainTexture = null;
		// A press away from the button picks nothing.
		Scene.Press(500, 500, false);
		Assert.Null(character.mainTexture);
		Host.pointer = new Vector3(10, 10, 0);
		Host.pointerDown = true;
		Host.Frame(0.1f);
		Assert.NotNull(character.mainTexture);
		character.mainTexture = null;
		// pointerDown is still true from above, so this press is not a fresh one and picks
		// nothing.
		Scene.Press(10, 10, false);
		Assert.Null(character.mainTexture);
	}
}
