/*
 * Tests the menu's daily rewards: lucky chances with an optional doubled reward, and free coins
 * after a rewarded video. It also covers the remove-ads purchase, restore and purchase event,
 * muting, and Escape quitting. The ad service counts a video as watched at once, so doubling and
 * free coins pay out without waiting.
 */
using System;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LuckyTests : Game
{
	[Fact]
	public void ThreeLuckyChancesADayThenACountdown()
	{
		StartAtMenu();
		Do("click ButtonLuckyChance");
		// The reward varies, so it is read from the page to check the doubled value and the saved
		// coins.
		int reward = int.Parse(Text("TextReward"));
		Do("click ButtonDoubleReward");
		Assert.Contains("YumiMobi: rewarded video watched", Output);
		Assert.Equal(reward * 2, int.Parse(Text("TextReward")));
		Do("click ButtonAccept", "wait 1.1");
		Assert.Null(Find("LuckyChancePage(Clone)"));
		Assert.Equal(reward * 2, Data.GetCoin());
		// After one of the day's three chances, LuckyChanceCount holds 2.
		Assert.Equal(2, PlayerPrefs.GetInt("LuckyChanceCount"));

		Do("click ButtonLuckyChance");
		reward = int.Parse(Text("TextReward"));
		Do("click ButtonAccept", "wait 1.1", "click ButtonLuckyChance", "click ButtonAccept", "wait 1.1");
		Assert.False(Find("ButtonLuckyChance").GetComponent<Button>().interactable);
		// The button shows the time left until midnight; only the leading hours and minutes, such
		// as 05:12 of 05:12:33, are compared.
		TimeSpan left = DateTime.Today.AddDays(1) - DateTime.Now;
		Assert.Equal(left.ToString().Substring(0, 5), Text("ButtonLuckyChance/TextTime").Substring(0, 5));
		Do("click ButtonLuckyChance");
		// Clicking a disabled button prints this line and opens no page.
		Assert.Contains("ButtonLuckyChance is not interactable", Output);
		Assert.Null(Find("LuckyChancePage(Clone)"));
	}

	[Fact]
	public void FreeCoinsAfterTheVideoUntilTheNextDay()
	{
		StartAtMenu();
		Do("click ButtonFreeCoins", "wait 0.1");
		Assert.Contains("YumiMobi: rewarded video watched", Output);
		// The 100 coins first appear as an increment and are merged into the value after 1.5
		// seconds.
		Assert.Equal("+100", Text("CoinDisplay/TextCoinIncrement"));
		Do("wait 1.5");
		Assert.Equal("100", Text("CoinDisplay/TextCoinValue"));
		Assert.Equal("", Text("CoinDisplay/TextCoinIncrement"));
		Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
		Assert.Null(Find("ButtonFreeCoins"));
		// With the free coins button gone, the lucky chance button sits at x 0.
		Assert.Equal(0f, Find("ButtonLuckyChance").transform.position.x);
		Do("wait 3");
		Assert.Null(Find("CoinDisplay"));

		// Restarting without clearing prefs keeps the free coins hidden until midnight.
		Start();
		Assert.Null(Find("ButtonFreeCoins"));
		Assert.Equal(DateTime.Today.AddDays(1), Data.GetNextFreeCoinsTime());
	}

	[Fact]
	public void RemoveAdsIsUnpaidUntilRestoredOrPurchased()
	{
		const string removeAds = "com.example.tinychick.removeads";
		StartAtMenu();
		Do("click ButtonNoAds", "click ButtonPurchase");
		Assert.Contains("StoreInventory.BuyItem " + removeAds + ": not paid", Output);
		Assert.True(Find("ButtonPurchase").GetComponent<Button>().interactable);
		Do("click ButtonRestore");
		Assert.Equal("Restore Failed", Text("RestoreOutput/Text"));
		Do("wait 3");
		Assert.Null(Find("RestoreOutput"));
		RestoreWithBalance(removeAds);
		Assert.Equal("Restore Succeeded", Text("RestoreOutput/Text"));
		Assert.True(Data.IsRemoveAdsPurchased());
		Do("click ButtonClose");
		Assert.Null(Find("RemoveAdsPage(Clone)"));

		StartAtMenu();
		Do("click ButtonNoAds");
		// The purchase event disables Purchase at once and saves RemoveAdsPurchased as 1.
		StoreEvents.OnItemPurchased(new VirtualItem(), "");
		Assert.False(Find("ButtonPurchase").GetComponent<Button>().interactable);
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAdsPurchased"));
		Do("click ButtonClose");
	}

	[Fact]
	public void MuteSwapsTheButtonsAndSilencesMusicAndEffects()
	{
		StartAtMenu();
		ClearOutput();
		Do("click ButtonMute");
		Assert.Null(Find("ButtonMute"));
		Assert.NotNull(Find("ButtonUnmute"));
		Assert.True(Audio.activeBgm.mute);
		Do("click ButtonChar");
		// While muted, opening the character page plays no click sound.
		Assert.DoesNotContain("SfxClick", Output);
		Do("click ButtonClose", "click ButtonUnmute");
		Assert.Contains("AudioSource plays SfxClick", Output);
		Assert.False(Audio.activeBgm.mute);
		Assert.NotNull(Find("ButtonMute"));
	}

	[Fact]
	public void EscapeQuitsFromTheMenuOrOnTheSecondPressInARound()
	{
		StartAtMenu();
		Do("click ButtonPlay", "key Escape");
		// A first Escape during a round only shows the quit box.
		Assert.False(Player.quit);
		Assert.Equal(1f, Find("BoxQuit").GetComponent<CanvasGroup>().alpha);
		// After 2.1 seconds the box has timed out, so this press shows it again instead of
		// quitting; a press one second later quits.
		Do("wait 2.1", "key Escape");
		Assert.False(Player.quit);
		Do("wait 1", "key Escape");
		Assert.True(Player.quit);

		StartAtMenu();
		// At the menu a single Escape quits.
		Do("key Escape");
		Assert.True(Player.quit);
	}
}
