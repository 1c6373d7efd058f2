/*
 * Keeps the player's progress in static fields and mirrors it into PlayerPrefs. New fills in
 * defaults, Save writes every field under a fixed key, and Load reads them all back, so New or
 * Load must run before any getter. Only AddCoin, SpendCoin and SubmitScore call Save themselves.
 * Every other setter changes memory only, and the change is lost unless Save runs later. Booleans
 * are stored as 0/1 ints and dates as the decimal text of DateTime.ToBinary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;

public class Data {
	/// <summary>
	/// Character ids run from 1 to totalChar, and arrays get totalChar+1 slots so that an id is its
	/// own index.
	/// </summary>
	public static readonly int totalChar = 20;
	
	private static int coin;
	private static int score;
	
	private static bool[] charUnlocked;
	private static int selectedChar;
	
	private static bool premiumPurchased;
	private static bool removeAdsPurchased;
	
	private static bool demoCompleted;
	private static bool instructionShown;
	
	private static DateTime nextLuckyChanceTime;
	private static DateTime nextFreeCoinsTime;
	private static int luckyChanceCount;

	public static void New() {
		coin = 0;
		score = 0;
		 
		// Slots 0 and 1 start unlocked. Slot 0 is saved and loaded, but GetRandomChar never picks
		// it.
		charUnlocked = new bool[totalChar+1];
		charUnlocked[0] = true;
		charUnlocked[1] = true;
		
		for(int i=2; i <= totalChar; i++) {
			charUnlocked[i] = false;
		}
		
		selectedChar = 1;	
		premiumPurchased = false;
		removeAdsPurchased = false;
		demoCompleted = false;
		instructionShown = false;
		
		luckyChanceCount = 3;
		// Today's midnight has already passed, so a fresh save can use the lucky chance and free
		// coins right away.
		nextLuckyChanceTime = DateTime.Today.Date;
		
		nextFreeCoinsTime = DateTime.Today.Date;
		
		// Only this flag is written here, so the defaults above are not stored until Save is
		// called.
		SetBool("HasSaveData", true);
	}
	
	public static void Save() {
		SetInt ("Coin", coin);
		SetInt ("Score", score);
		
		for(int i=0; i <= totalChar; i++) {
			// This writes keys "CharUnlocked0" through "CharUnlocked20", which Load reads back in
			// the same order.
			SetBool ("CharUnlocked"+i, charUnlocked[i]);
		}
		
		SetInt ("SelectedChar", selectedChar);
		SetBool ("PremiumPurchased", premiumPurchased);
		SetBool ("RemoveAdsPurchased", removeAdsPurchased);
		// The key differs from the field name, and Load must use the same "DemoIntro" key.
		SetBool ("DemoIntro", demoCompleted);
		SetBool ("InstructionShown", instructionShown);
		
		SetInt ("LuckyChanceCount", luckyChanceCount);
		// PlayerPrefs has no 64-bit type, so the ToBinary value, which keeps the DateTimeKind, is
		// stored as text.
		SetString ("LuckyChanceTime", nextLuckyChanceTime.ToBinary().ToString());
		
		SetString ("FreeCoinsTime", nextFreeCoinsTime.ToBinary().ToString());
	}
	
	public static void Load() {
		coin = GetInt("Coin");	
		score = GetInt("Score");	
		
		charUnlocked = new bool[totalChar+1];
		for(int i=0; i <= totalChar; i++) {
			charUnlocked[i] = GetBool("CharUnlocked"+i);
		}
		
		selectedChar = GetInt("SelectedChar");
		premiumPurchased = GetBool("PremiumPurchased");
		removeAdsPurchased = GetBool("RemoveAdsPurchased");
		demoCompleted = GetBool("DemoIntro");
		instructionShown = GetBool("InstructionShown");
		
		luckyChanceCount = GetInt("LuckyChanceCount");
		// This parses the text written by Save, so it relies on Save having stored both time keys.
		nextLuckyChanceTime = DateTime.FromBinary(Convert.ToInt64(GetString("LuckyChanceTime")));
		
		nextFreeCoinsTime = DateTime.FromBinary(Convert.ToInt64(GetString("FreeCoinsTime")));
	}
	
	public static void Delete() {
		// This clears every PlayerPrefs key, including HasSaveData, not just the keys this class
		// writes.
		PlayerPrefs.DeleteAll();
	}
	
	public static bool HasSaveData() {
		// A missing key reads as 0, which gives false.
		return GetBool ("HasSaveData");
	}
	
	public static void AddCoin(int value) {
		coin = coin + value;
		Save ();
	}
	
	public static void SpendCoin(int value) {
		// No lower bound is applied, so 10 coins minus 15 leaves -5.
		coin = coin - value;
		Save();
	}
	
	public static int GetCoin() {
		return coin;
	}
	
	public static void SubmitScore(int value) {
		// The stored score is replaced, not compared with the old one.
		score = value;
		Save ();
	}
	
	public static int GetScore() {
		return score;
	}
	
	public static void SelectChar(int charId) {
		selectedChar = charId;
	}
	
	public static int GetSelectedChar() {
		return selectedChar;
	}
	
	public static int GetRandomChar() {
		List<int> temp = new List<int> ();
		for(int i=1; i<=totalChar; i++) {
			if(CharUnlocked(i)) {
				temp.Add(i);	
			}
		}
		
		// The int overload of Random.Range excludes its maximum. With ids 1, 3 and 7 unlocked,
		// Count is 3 and the index is 0 to 2.
		return temp[UnityEngine.Random.Range(0, temp.Count)];
	}
	
	public static void UnlockChar(int charId) {
		charUnlocked[charId] = true;
	}
	
	public static bool CharUnlocked(int charId) {
		return charUnlocked[charId];
	}
	
	public static void PurchasePremium() {
		premiumPurchased = true;
	}
	
	public static void PurchaseRemoveAds() {
		removeAdsPurchased = true;
	}
	
	public static bool IsPremiumPurchased() {
		return premiumPurchased;
	}
	
	public static bool IsRemoveAdsPurchased() {
		return removeAdsPurchased;
	}
	
	public static bool IsDemoCompleted() {
		return demoCompleted;
	}
	
	public static void CompleteDemo() {
		demoCompleted = true;
	}
	
	public static bool IsInstructionShown() {
		return instructionShown;
	}
	
	public static void CompleteInstruction() {
		instructionShown = true;
	}
	
	public static void PlayLuckyChance() {
		// A count of 3 allows three plays: 3, 2, 1, then 0 triggers the reset to 3 and moves the
		// next time to tomorrow.
		luckyChanceCount = luckyChanceCount-1;
		if(luckyChanceCount<=0) {
			ResetNextLuckyChance();
		}
	}
	
	public static void ResetNextLuckyChance() {
		luckyChanceCount = 3;
		// Adding one day to today's date gives the coming midnight.
		nextLuckyChanceTime = DateTime.Today.Date.AddDays(1);	
	}
	
	public static DateTime GetNextLuckyChanceTime() {
		return nextLuckyChanceTime;
	}
	
	public static void ResetNextFreeCoins() {
		nextFreeCoinsTime = DateTime.Today.Date.AddDays(1);	
	}
	
	public static DateTime GetNextFreeCoinsTime() {
		return nextFreeCoinsTime;
	}
	
	/******************** Internal Function ************************/
	
	public static bool GetBool(string key) {
		// Any nonzero value counts as true.
		return ToBool(PlayerPrefs.GetInt(key));
	}
	
	public static int GetInt(string key) {
		return PlayerPrefs.GetInt(key);
	}
	
	public static float GetFloat(string key) {
		return PlayerPrefs.GetFloat(key);
	}
	
	public static string GetString(string key) {
		return PlayerPrefs.GetString(key);
	}
	
	public static void SetBool(string key, bool value) {
		PlayerPrefs.SetInt(key, ToInt(value));
	}
	
	public static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}
	
	public static void SetFloat(string key, float value) {
		PlayerPrefs.SetFloat(key, value);
	}
	
	public static void SetString(string key, string value) {
		PlayerPrefs.SetString(key, value);
	}
	
	private static bool ToBool(int value) {
		return value==0?false:true;
	}
	
	private static int ToInt(bool value) {
		return value?1:0;
	}
}
