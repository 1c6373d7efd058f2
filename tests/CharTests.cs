/*
 * Tests the character page. It covers browsing with tapped or held arrows, buying characters with
 * coins and selecting one, and closing the page over the round summary. It also covers the premium
 * bundle, which stays locked until a restore finds a balance or a purchase event is raised.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharTests : Game
{
	const string bundle = "com.alvara.tinychick.specialbundle";

	/// <summary>
	/// Returns the sprite of the CharPreview whose GetId matches id; its name tells locked art from
	/// unlocked art, and First throws if no preview has that id.
	/// </summary>
	static Sprite Preview(int id)
	{
		return Object.FindObjectsOfType<CharPreview>().First(p => p.GetId() == id).GetComponent<Image>().sprite;
	}

	[Fact]
	public void BuyingACharSpendsTheCoinsAndSelectingItChangesTheChick()
	{
		StartAtMenu();
		// 300 coins cover the 250 price of the second character and leave 50, as checked below.
		Data.AddCoin(300);
		Do("click ButtonChar");
		Assert.Equal("CHICKO", Text("TextName"));
		Assert.NotNull(Find("TextSelected"));
		Assert.False(Find("ButtonSelect").GetComponent<Button>().interactable);
		Do("press ButtonNext", "release ButtonNext");
		Assert.Equal("CHICKA", Text("TextName"));
		Assert.NotNull(Find("TextLocked"));
		Assert.Equal("CharLocked2", Preview(2).name);
		// Waiting 1.6 seconds lets the coin counter finish, so the increment text is empty again.
		Do("click ButtonBuy250", "wait 1.6");
		Assert.Equal("50", Text("CharPage(Clone)/TextCoinValue"));
		Assert.Equal("", Text("CharPage(Clone)/TextCoinIncrement"));
		Assert.Equal("Char2", Preview(2).name);
		Assert.NotNull(Find("EffectBlink"));
		Assert.NotNull(Find("TextUnlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("CharUnlocked2"));
		Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
		Do("click ButtonSelect");
		Assert.Null(Find("CharPage(Clone)"));
		Assert.NotNull(Find("Chick2(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedChar"));
	}

	[Fact]
	public void HeldArrowsBrowseToTheEndsAndBuyButtonsNeedTheCoins()
	{
		StartAtMenu();
		Data.AddCoin(500);
		// One step back from the first character reaches RANDOM, the first entry, where the back
		// arrow is removed.
		Do("click ButtonChar", "press ButtonPrevious", "release ButtonPrevious");
		Assert.Equal("RANDOM", Text("TextName"));
		Assert.Null(Find("ButtonPrevious"));
		ClearOutput();
		// Holding the arrow for 1.3 seconds repeats the step; eight select sounds are counted, and
		// the page ends on a 500-coin character that the 500 coins can pay for.
		Do("press ButtonNext", "wait 1.3", "release ButtonNext");
		Assert.Equal("SPIDEY CHICK", Text("TextName"));
		Assert.True(Find("ButtonBuy500").GetComponent<Button>().interactable);
		Assert.Equal(8, Output.Split('\n').Count(l => l.Contains("SfxSelectChar")));
		// A longer hold runs to the last character, where the next arrow is gone and the 1000-coin
		// price is above the 500 held.
		Do("press ButtonNext", "wait 2");
		Assert.Equal("CHORORO", Text("TextName"));
		Assert.Null(Find("ButtonNext"));
		Assert.False(Find("ButtonBuy1000").GetComponent<Button>().interactable);
	}

	[Fact]
	public void ClosingFromTheSummaryUpdatesItsCoins()
	{
		StartAtMenu();
		Do("click ButtonPlay");
		FallShort();
		// The round scored nothing, so after closing the page the summary shows exactly the 40
		// coins added while it was open.
		Data.AddCoin(40);
		Do("click Summary(Clone)/ButtonChar", "click ButtonClose");
		Assert.Null(Find("CharPage(Clone)"));
		Assert.Equal("40", Text("Summary(Clone)/BoxScore/TextCoinValue"));
		Do("click ButtonHome", "wait 0.5");
	}

	[Fact]
	public void PremiumIsUnpaidUntilRestoredOrPurchased()
	{
		StartAtMenu();
		Do("click ButtonChar", "click ButtonPremium", "click ButtonBuy");
		Assert.Contains("StoreInventory.BuyItem " + bundle + ": not paid", Output);
		Assert.Null(Find("PremiumUnlockedPage(Clone)"));
		Do("click ButtonClose");
		Assert.Null(Find("PremiumPage(Clone)"));
		Do("click ButtonRestore");
		Assert.Equal("Restore Failed", Text("RestoreOutput/Text"));
		Do("wait 3");
		Assert.Null(Find("RestoreOutput"));
		// A failed restore leaves premium character 18 locked.
		Assert.False(Data.CharUnlocked(18));

		// With a balance for the bundle in place during the click, restore succeeds and the
		// premium characters unlock.
		RestoreWithBalance(bundle);
		Assert.Equal("Restore Succeeded", Text("RestoreOutput/Text"));
		Assert.True(Data.IsPremiumPurchased());
		Assert.Equal("Char20", Preview(20).name);
		Assert.Equal(1, PlayerPrefs.GetInt("CharUnlocked20"));
	}

	[Fact]
	public void APurchaseEventOpensTheUnlockedPageThatUnlocksThePremiumChars()
	{
		StartAtMenu();
		Do("click ButtonChar", "click ButtonPremium");
		// Raising the purchase event directly swaps the premium page for the unlocked page after a
		// short wait.
		StoreEvents.OnItemPurchased(new VirtualItem(), "");
		Do("wait 0.1");
		Assert.Null(Find("PremiumPage(Clone)"));
		Assert.True(Data.IsPremiumPurchased());
		Do("click PremiumUnlockedPage(Clone)/ButtonClose");
		Assert.Null(Find("PremiumUnlockedPage(Clone)"));
		// Characters 18, 19 and 20 are all unlocked.
		Assert.True(Enumerable.Range(18, 3).All(Data.CharUnlocked));
		Assert.Equal("Char19", Preview(19).name);
		Do("click ButtonClose", "click ButtonChar", "click ButtonPremium");
		// Once bought, the bundle's buy button is disabled when the page is opened again.
		Assert.False(Find("ButtonBuy").GetComponent<Button>().interactable);
	}
}
