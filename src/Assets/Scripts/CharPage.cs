/*
 * Runs the character selection screen: a horizontal carousel of preview objects, one per id from 0
 * to Data.totalChar, laid out around currentCharId with the centred one enlarged. Holding a page
 * button steps the carousel every 0.18 seconds. Each step re-tweens every reachable preview and
 * calls SetChar to refresh the name, status texts and buy buttons. Buying spends coins through
 * Data, unlocks the current id and saves. A premium purchase, reported by the store's
 * OnItemPurchased event or found by Restore, raises totalChar by three and reveals the three
 * previews that were hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System;

public class CharPage : MonoBehaviour
{
	/// <summary>
	/// Half the visible width in the units used for the edge tests (world units times 100); e.g.
	/// orthographic size 5 and aspect 0.5625 give 281.25.
	/// </summary>
	float cameraHalfWidth;
	public GameObject charPreviewPrefab;
	public GameObject premiumPagePrefab;
	public GameObject premiumUnlockedPagePrefab;
	/// <summary>
	/// Indexed by character id and holding Data.totalChar + 1 previews; hidden premium previews
	/// still occupy their slots.
	/// </summary>
	GameObject[] charPreviewList;
	/// <summary>
	/// Id shown in the centre; it starts at the saved selection and stays within 0..totalChar
	/// because each page button is hidden at its end.
	/// </summary>
	int currentCharId;
	Transform buttonPrevious;
	Transform buttonNext;
	public GameObject effectBlink;
	GameObject premiumPage;
	GameObject premiumUnlockedPage;
	/// <summary>
	/// Highest id navigation may reach: Data.totalChar with premium, otherwise three less, so the
	/// last three ids cannot be reached.
	/// </summary>
	int totalChar;

	void Awake()
	{
		cameraHalfWidth = Camera.main.orthographicSize * Camera.main.aspect * 100f;
		currentCharId = Data.GetSelectedChar();
		if (Data.IsPremiumPurchased()){
			totalChar = Data.totalChar;
		}else{
			totalChar = Data.totalChar-3;
		}

		buttonPrevious = transform.FindChild("ButtonPrevious");
		buttonNext = transform.FindChild("ButtonNext");

		// Initialize coins
		transform.FindChild("TextCoinValue").GetComponent<Text>().text = Data.GetCoin().ToString();
		transform.FindChild("TextCoinIncrement").GetComponent<Text>().text = string.Empty;

		// Add listeners
		transform.FindChild("ButtonPrevious").GetComponent<PointerEvent>().onDown = OnDownPageButtons;
		transform.FindChild("ButtonNext").GetComponent<PointerEvent>().onDown = OnDownPageButtons;
		transform.FindChild("ButtonSelect").GetComponent<Button>().onClick.AddListener(OnClickSelect);
		transform.FindChild("ButtonBuy250").GetComponent<Button>().onClick.AddListener(OnClickBuy250);
		transform.FindChild("ButtonBuy500").GetComponent<Button>().onClick.AddListener(OnClickBuy500);
		transform.FindChild("ButtonBuy1000").GetComponent<Button>().onClick.AddListener(OnClickBuy1000);
		transform.FindChild("ButtonPremium").GetComponent<Button>().onClick.AddListener(OpenPremiumPage);
		transform.FindChild("ButtonRestore").GetComponent<Button>().onClick.AddListener(OnClickRestore);

		transform.FindChild("RestoreOutput").gameObject.SetActive(false);

		// Hide PageButton

		if (currentCharId <= 0)
			transform.FindChild("ButtonPrevious").GetComponent<Button>().gameObject.SetActive(false);
		
		// Hides Next when the saved selection already sits at the last reachable id.
		if (currentCharId >= totalChar)
			transform.FindChild("ButtonNext").GetComponent<Button>().gameObject.SetActive(false);
		

		// Starts disabled because the centred character is the one already selected; SetChar sets
		// it again below.
		transform.FindChild("ButtonSelect").GetComponent<Button>().interactable = false;
		transform.FindChild("TextName").GetComponent<Text>().text = Chick.names[currentCharId].ToUpper();

		// Create CharPreviewList

		charPreviewList = new GameObject[Data.totalChar+1];

		// Every id gets a preview, premium ones included, so the array index always equals the
		// character id.
		for (int id = 0; id <= Data.totalChar; id++)
			AddChar(id);

		// Without premium the last three previews are hidden, matching the reduced totalChar that
		// navigation uses.
		if (Data.IsPremiumPurchased()){
			for (int id = Data.totalChar - 2; id <= Data.totalChar; id++){
				charPreviewList[id].SetActive(true);
			}
		}else{
			for (int id = Data.totalChar-2; id <= Data.totalChar; id++){
				charPreviewList[id].SetActive(false);
			}
		}

		SetChar();

		// Purchase results arrive through this static event; OnDestroy removes the handler again.
		StoreEvents.OnItemPurchased += PurchaseSucceededEvent;
	}

	void OnDestroy()
	{
		// Unsubscribing keeps the static event from calling into this destroyed page.
		StoreEvents.OnItemPurchased -= PurchaseSucceededEvent;
	}

	void OnDownPageButtons(GameObject obj)
	{
		// Cancelling first keeps repeated presses from stacking several repeating invocations.
		CancelInvoke("CheckButtons");
		// Runs CheckButtons at once and then every 0.18 seconds; after release it keeps firing but
		// does nothing while neither button reports pressed.
		InvokeRepeating("CheckButtons", 0, 0.18f);
	}

	void CheckButtons()
	{
		// Previous wins if both are pressed, and each tick moves exactly one step.
		if (buttonPrevious.GetComponent<PointerEvent>().pressed)
		{
			OnClickPrevious();
			Audio.PlaySfx("SfxSelectChar");
		}
		else if (buttonNext.GetComponent<PointerEvent>().pressed)
		{
			OnClickNext();
			Audio.PlaySfx("SfxSelectChar");
		}
	}

	void OnClickPrevious()
	{
		currentCharId--;
		// Each reachable preview moves to its slot relative to the new centre; e.g. with
		// currentCharId 3, id 5 goes to GetPosition(2) = (5.8, 1.8, 90) at scale 0.7.
		for (int i = totalChar; i >= 0; i--) {
			Vector3 oldPosition = charPreviewList [i].transform.position;
			Vector3 newPosition = GetPosition (i - currentCharId);
			Vector3 newScale = GetScale (i - currentCharId);
			// Half the preview width at its new scale: 175 at the centre, 122.5 on the sides.
			float halfWidth = 175f * newScale.x;
			iTween.MoveTo (charPreviewList [i], newPosition, 0.3f);
			iTween.ScaleTo (charPreviewList [i], newScale, 0.3f);
			// A preview whose left edge was past the left screen edge and is now inside fades in.
			if (oldPosition.x * 100f - halfWidth < -cameraHalfWidth && newPosition.x * 100f - halfWidth > -cameraHalfWidth) {
				charPreviewList [i].GetComponent<UITween> ().FadeTo (1f, 0.3f);
			}
			// A preview whose right edge ends up past the right screen edge fades out.
			if (newPosition.x * 100f + halfWidth > cameraHalfWidth) {
				charPreviewList [i].GetComponent<UITween> ().FadeTo (0f, 0.3f);
			}
		}

		buttonNext.gameObject.SetActive(true);
		// Clearing pressed makes the next CheckButtons tick stop stepping this way.
		if (currentCharId <= 0)
		{
			buttonPrevious.gameObject.SetActive(false);
			buttonPrevious.GetComponent<PointerEvent>().pressed = false;
		}	

		SetChar();
	}

	void OnClickNext()
	{
		currentCharId++;
		for (int i = 0; i <= totalChar; i++) {
			Vector3 oldPosition = charPreviewList [i].transform.position;
			Vector3 newPosition = GetPosition (i - currentCharId);
			Vector3 newScale = GetScale (i - currentCharId);
			float halfWidth = 175f * newScale.x;
			iTween.MoveTo (charPreviewList [i], newPosition, 0.3f);
			iTween.ScaleTo (charPreviewList [i], newScale, 0.3f);
			// Mirror of OnClickPrevious: a right edge crossing from beyond the right screen edge
			// to inside fades in, and a left edge ending past the left screen edge fades out.
			if (oldPosition.x * 100f + halfWidth > cameraHalfWidth && newPosition.x * 100f + halfWidth < cameraHalfWidth) {
				charPreviewList [i].GetComponent<UITween> ().FadeTo (1f, 0.3f);
			}
			if (newPosition.x * 100f - halfWidth < -cameraHalfWidth) {
				charPreviewList [i].GetComponent<UITween> ().FadeTo (0f, 0.3f);
			}
		}

		buttonPrevious.gameObject.SetActive(true);
		// The end check uses totalChar, so hidden premium ids are never stepped onto.
		if (currentCharId >= totalChar)
		{
			buttonNext.gameObject.SetActive(false);
			buttonNext.GetComponent<PointerEvent>().pressed = false;
		}	

		SetChar();
	}

	/// <summary>
	/// Unlocked ids show Select, disabled for the current selection, with Unlocked or Selected
	/// text; locked ids show Locked text and only the buy button matching Chick.cost.
	/// </summary>
	void SetChar()
	{
		transform.FindChild("TextName").GetComponent<Text>().text = Chick.names[currentCharId].ToUpper();

		// If the character is already unlocked
		if (Data.CharUnlocked(currentCharId))
		{
			// Button
			transform.FindChild("ButtonSelect").gameObject.SetActive(true);
			transform.FindChild("ButtonSelect").GetComponent<Button>().interactable = currentCharId == Data.GetSelectedChar() ? false : true;
			transform.FindChild("TextLocked").gameObject.SetActive(false);
			transform.FindChild("ButtonBuy250").gameObject.SetActive(false);
			transform.FindChild("ButtonBuy500").gameObject.SetActive(false);
			transform.FindChild("ButtonBuy1000").gameObject.SetActive(false);

			// Text
			if (currentCharId == Data.GetSelectedChar())
			{
				transform.FindChild("TextUnlocked").gameObject.SetActive(false);
				transform.FindChild("TextSelected").gameObject.SetActive(true);
			}
			else
			{
				transform.FindChild("TextUnlocked").gameObject.SetActive(true);
				transform.FindChild("TextSelected").gameObject.SetActive(false);
			}
		}
		// If not
		else
		{
			// Button, Text
			transform.FindChild("ButtonSelect").gameObject.SetActive(false);
			transform.FindChild("TextLocked").gameObject.SetActive(true);
			transform.FindChild("TextUnlocked").gameObject.SetActive(false);
			transform.FindChild("TextSelected").gameObject.SetActive(false);

			// Only costs of 250, 500 and 1000 have buttons; for any other cost no branch runs and
			// the buy buttons keep their previous state. The shown button is usable only when the
			// balance covers the price, e.g. 400 coins enables 250 but not 500.
			if (Chick.cost[currentCharId] == 250)
			{
				transform.FindChild("ButtonBuy250").gameObject.SetActive(true);
				transform.FindChild("ButtonBuy500").gameObject.SetActive(false);
				transform.FindChild("ButtonBuy1000").gameObject.SetActive(false);
				transform.FindChild("ButtonBuy250").GetComponent<Button>().interactable = Data.GetCoin() >= 250;
			}
			else if (Chick.cost[currentCharId] == 500)
			{
				transform.FindChild("ButtonBuy250").gameObject.SetActive(false);
				transform.FindChild("ButtonBuy500").gameObject.SetActive(true);
				transform.FindChild("ButtonBuy1000").gameObject.SetActive(false);
				transform.FindChild("ButtonBuy500").GetComponent<Button>().interactable = Data.GetCoin() >= 500;
			}
			else if (Chick.cost[currentCharId] == 1000)
			{
				transform.FindChild("ButtonBuy250").gameObject.SetActive(false);
				transform.FindChild("ButtonBuy500").gameObject.SetActive(false);
				transform.FindChild("ButtonBuy1000").gameObject.SetActive(true);
				transform.FindChild("ButtonBuy1000").GetComponent<Button>().interactable = Data.GetCoin() >= 1000;
			}
		}
	}

	void OnClickBuy250()
	{
		int spend = 250;
				
		// Hiding the button at once stops a second click from spending twice.
		transform.FindChild("ButtonBuy250").gameObject.SetActive(false);

		// Start the coin incrememnt animation
		transform.FindChild("TextCoinIncrement").GetComponent<Text>().text = "-" + spend;
		// Both animations read the balance before SpendCoin: with 600 coins, a 500 purchase counts
		// TextCoinValue from 600 to 100 while the increment counts from -500 to 0 and
		// HideCoinIncrement then clears it.
		transform.FindChild("TextCoinValue").GetComponent<NumberAnimator>().Initialize(Data.GetCoin(), Data.GetCoin() - spend, 1f, 0.5f, string.Empty, string.Empty);
		transform.FindChild("TextCoinIncrement").GetComponent<NumberAnimator>().Initialize(spend, 0, 1f, 0.5f, "-", string.Empty, HideCoinIncrement);

		Data.SpendCoin(spend);

		BuyChar();
	}

	void OnClickBuy500()
	{
		int spend = 500;
				
		transform.FindChild("ButtonBuy500").gameObject.SetActive(false);

		// Start the coin incrememnt animation
		transform.FindChild("TextCoinIncrement").GetComponent<Text>().text = "-" + spend;
		transform.FindChild("TextCoinValue").GetComponent<NumberAnimator>().Initialize(Data.GetCoin(), Data.GetCoin() - spend, 1f, 0.5f, string.Empty, string.Empty);
		transform.FindChild("TextCoinIncrement").GetComponent<NumberAnimator>().Initialize(spend, 0, 1f, 0.5f, "-", string.Empty, HideCoinIncrement);

		Data.SpendCoin(spend);

		BuyChar();
	}

	void OnClickBuy1000()
	{
		int spend = 1000;
				
		transform.FindChild("ButtonBuy1000").gameObject.SetActive(false);

		// Start the coin incrememnt animation
		transform.FindChild("TextCoinIncrement").GetComponent<Text>().text = "-" + spend;
		transform.FindChild("TextCoinValue").GetComponent<NumberAnimator>().Initialize(Data.GetCoin(), Data.GetCoin() - spend, 1f, 0.5f, string.Empty, string.Empty);
		transform.FindChild("TextCoinIncrement").GetComponent<NumberAnimator>().Initialize(spend, 0, 1f, 0.5f, "-", string.Empty, HideCoinIncrement);

		Data.SpendCoin(spend);

		BuyChar();
	}

	void HideCoinIncrement()
	{
		transform.FindChild("TextCoinIncrement").GetComponent<Text>().text = string.Empty;
	}

	/// <summary>
	/// Saves the unlock at once and then switches the UI to the unlocked state directly rather than
	/// through SetChar; the preview swaps to its unlocked sprite.
	/// </summary>
	void BuyChar()
	{
		// Unlock the char
		Data.UnlockChar(currentCharId);
		Data.Save();

		// Button
		transform.FindChild("ButtonSelect").gameObject.SetActive(true);
		transform.FindChild("ButtonSelect").GetComponent<Button>().interactable = true;
		
		// Text
		transform.FindChild("TextUnlocked").gameObject.SetActive(true);
		transform.FindChild("TextLocked").gameObject.SetActive(false);
		transform.FindChild("TextSelected").gameObject.SetActive(false);

		// Sprite
		charPreviewList[currentCharId].GetComponent<CharPreview>().AdjustSprite();

		// Effect
		effectBlink.SetActive(true);

		Audio.PlaySfx("SfxBuyChar");
	}

	/// <summary>
	/// Restores premium only when it is not yet recorded and the store inventory reports a positive
	/// balance for the bundle item.
	/// </summary>
	void OnClickRestore()
	{		
		transform.FindChild("RestoreOutput").gameObject.SetActive(true);
		
		if (!Data.IsPremiumPurchased() && StoreInventory.GetItemBalance("com.alvara.tinychick.specialbundle") > 0){

			Data.PurchasePremium();
			
			for (int id = Data.totalChar - 2; id <= Data.totalChar; id++) {
				Data.UnlockChar(id);
			}
			// Opens the last three ids to navigation, as ClosePremiumUnlockedPage also does.
			totalChar = Data.totalChar; 
			
			for (int id = Data.totalChar - 2; id <= Data.totalChar; id++){
				charPreviewList [id].SetActive (true);
				// Previews are put straight into their slots relative to the current centre and
				// made fully opaque.
				charPreviewList [id].transform.position = GetPosition (id - currentCharId);
				charPreviewList [id].GetComponent<CanvasGroup>().alpha = 1f;
				Data.UnlockChar(id);
				charPreviewList[id].GetComponent<CharPreview>().AdjustSprite();
			}
			// Next is shown because ids beyond the current one can now be reached.
			buttonNext.gameObject.SetActive(true);
			
			// Text
			transform.FindChild("RestoreOutput").FindChild("Text").GetComponent<Text>().text = "Restore Succeeded";
			Data.Save();
		}else{
			transform.FindChild("RestoreOutput").FindChild("Text").GetComponent<Text>().text = "Restore Failed";
		}

		// The result text disappears after 3 seconds whether or not the restore worked.
		Invoke("HideRestoreOutput", 3f);
	}

	void HideRestoreOutput()
	{
		transform.FindChild("RestoreOutput").gameObject.SetActive(false);
	}
	

	/// <summary>
	/// Creates the premium overlay as a child of this page; its Buy button is disabled once premium
	/// is owned.
	/// </summary>
	void OpenPremiumPage()
	{
		premiumPage = Instantiate(premiumPagePrefab);
		premiumPage.transform.SetParent(transform, false);
        premiumPage.transform.FindChild("ButtonBuy").GetComponent<Button>().interactable = !Data.IsPremiumPurchased();
		
		
		premiumPage.transform.FindChild("ButtonBuy").GetComponent<Button>().onClick.AddListener(OnClickBuyPremium);
		premiumPage.transform.FindChild("ButtonClose").GetComponent<Button>().onClick.AddListener(ClosePremiumPage);

		Audio.PlaySfx("SfxClick");
	}

	void ClosePremiumPage()
	{
		Destroy(premiumPage);
		Audio.PlaySfx("SfxClick");
	}
	
	void OnClickBuyPremium()
	{
		// Only starts the store purchase; completion is handled by PurchaseSucceededEvent.
		StoreInventory.BuyItem("com.alvara.tinychick.specialbundle");
		Audio.PlaySfx("SfxClick");
	}

	/// <summary>
	/// Runs for any item purchase the store reports: it records premium, swaps the premium overlay
	/// for the unlocked one and saves.
	/// </summary>
	void PurchaseSucceededEvent (VirtualItem virtualItem, string message)
	{
		Data.PurchasePremium();
		OpenUnlockedPremiumPage();
		ClosePremiumPage();
		Data.Save();
	}
	
	void OpenUnlockedPremiumPage()
	{
		premiumUnlockedPage = Instantiate(premiumUnlockedPagePrefab);
		premiumUnlockedPage.transform.SetParent(transform, false);

		premiumUnlockedPage.transform.FindChild("ButtonClose").GetComponent<Button>().onClick.AddListener(ClosePremiumUnlockedPage);

		Audio.PlaySfx("SfxUnlockPremium");
	}
	
	/// <summary>
	/// Closing the unlocked overlay is what reveals the premium characters: totalChar rises to
	/// Data.totalChar, and the last three previews are shown, placed, unlocked and given their
	/// unlocked sprites.
	/// </summary>
	void ClosePremiumUnlockedPage()
	{
		Destroy(premiumUnlockedPage);
		Audio.PlaySfx("SfxClick");
		totalChar = Data.totalChar;
		for (int id = Data.totalChar - 2; id <= Data.totalChar; id++){
			charPreviewList [id].SetActive (true);
			charPreviewList [id].transform.position = GetPosition (id - currentCharId);
			charPreviewList [id].GetComponent<CanvasGroup>().alpha = 1f;
			Data.UnlockChar(id);
			charPreviewList[id].GetComponent<CharPreview>().AdjustSprite();
		}
		buttonNext.gameObject.SetActive(true);
	}

	void OnClickSelect()
	{
		Data.SelectChar(currentCharId);
		Data.Save();
	}

	/// <summary>
	/// Positions are scaled by 100 before the screen-edge test. Previews lying partly outside
	/// ±cameraHalfWidth start transparent; e.g. id 2 with centre 0 sits at x 580 with half width
	/// 122.5.
	/// </summary>
	void AddChar(int index)
	{
		Vector3 position = GetPosition(index - currentCharId) * 100f;
		Vector3 scale = GetScale(index - currentCharId);
		float halfWidth = 175f * scale.x;

		charPreviewList[index] = Instantiate(charPreviewPrefab);
		charPreviewList[index].transform.SetParent(transform, false);
		charPreviewList[index].transform.position = position;
		charPreviewList[index].transform.localScale = scale;
		charPreviewList[index].GetComponent<CharPreview>().Set(index);

		if (position.x - halfWidth < -cameraHalfWidth || position.x + halfWidth > cameraHalfWidth)
		{
			charPreviewList[index].GetComponent<CanvasGroup>().alpha = 0f;
		}
	}

	/// <summary>
	/// Slot 0 is the raised centre; other slots are 2.5 apart with an extra 0.8 gap on each side of
	/// the centre, e.g. -1 gives x -3.3 and 1 gives 3.3.
	/// </summary>
	Vector3 GetPosition(int displayPosition)
	{
		if (displayPosition == 0)
		{
			return new Vector3(0f, 2.5f, 90f);
		}
		else if (displayPosition < 0)
		{
			return new Vector3(displayPosition * 2.5f - 0.8f, 1.8f, 90f);
		}
		else
		{
			return new Vector3(displayPosition * 2.5f + 0.8f, 1.8f, 90f);
		}
	}

	/// <summary>
	/// Only the centre slot is full size; every side slot is scaled to 0.7.
	/// </summary>
	Vector3 GetScale(int displayPosition)
	{
		if (displayPosition == 0)
		{
			return new Vector3(1f, 1f, 1f);
		}
		else
		{
			return new Vector3(0.7f, 0.7f, 1f);
		}
	}
}
