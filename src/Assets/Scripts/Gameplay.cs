using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using GooglePlayGames;
using Soomla.Store;

///<summary>
/// Gameplay utama, di dalamnya terdapat peristiwa pembuatan objek yang diperlukan, 
/// jalannya game hingga game over dan pemunculan halaman summary dan berbagai hal lain diurus disini.
///</summary>
public class Gameplay : MonoBehaviour {

	private const string androidLeaderboardId = "YOUR_ANDROID_LEADERBOARD_ID";
	private const string iosLeaderboardId = "YOUR_IOS_LEADERBOARD_ID";

	//Segala macam prefab yang akan diinisiasi pada game ini
	public GameObject[] backgroundPrefabs;
	public GameObject[] terrainPrefabs;
	public GameObject[] platformPrefabs;
	public GameObject[] charPrefabs;
	public GameObject obstaclePrefab;
	public AudioClip[] ambiencePrefabs;
	public GameObject summaryPrefab;
	public GameObject charPagePrefab;
	public GameObject luckyChancePagePrefab;
	public GameObject removeAdsPagePrefab;
	public GameObject transitionPrefab;
	public GameObject dotPrefab;
	public GameObject analyticPrefab;
	public GameObject demoPrefab;

	//Variabel-variabel untuk menampung hasil inisiasi
	private GameObject background;
	private GameObject terrain;
	private Chick chick;
	private GameObject[] platformList;
	private GameObject[] obstacleList;
	private Canvas canvas;
	private GameObject mainmenu;
	private GameObject charPage;
	private GameObject luckyChancePage;
	private GameObject removeAdsPage;
	private GameObject summary;
	private GameObject boxScore;
	private GameObject boxTutorial;
	private GameObject coinDisplay;
	private CanvasGroup boxQuit;
	private Text textScore;
	private GameObject bonusScore;
	private ArrayList dotList;
	private Transform buttonLuckyChance;
	private GameObject demo;
	private Button buttonSkipDemo;
	private AudioSource audioSource;

	//Durasi perpindahan objek
	private readonly float tweenTime = 0.8f;

	//Posisi awal ayam dan objek
	private readonly Vector3 charInitialPosition = new Vector3(-6,-2.8f,0);
	private int setId;
	private int charId;
	private int platformIndex;
	private int obstacleIndex;
	private float platformX;

	private float power;
	private readonly int minPower = 5;
	private readonly int maxPower = 35;
	private bool mouseHold;
	private bool touchEnabled;

	private int score;
	private int platformCount;
	private bool end;

	/// <summary>
	/// These static fields survive SceneManager.LoadScene, so they carry choices from one run of
	/// the Game scene into the next.
	/// </summary>
	private static bool directPlay = false;
	private static int startingScore = 0;
	private static int gameoverCount = 0;
	private static int selectedSetId = -1;
	private static int selectedCharId = -1;

	///<summary>
	/// Inisiasi segala macam objek saat game dimulai.
	///</summary>
	void Start(){

		// Called before anything else, so the Chick.GetLandingPosition, GetMinTop and GetMinBottom
		// calls in SetPlatform always come after it.
		Chick.SetPositions (charInitialPosition, minPower, maxPower);

		//Seting tema secara random kalau tidak ada yang dipilih
		if (selectedSetId == -1) {
			// Integer Range gives 0 to 4. ambiencePrefabs[5] is the menu and demo track, so
			// ambiencePrefabs needs at least 6 entries and the themed prefab arrays need at least
			// 5.
			setId = UnityEngine.Random.Range(0, 5);
		} else {
			setId = selectedSetId;
		}

		//Inisiasi semua game obyek dan teks yang diperlukan sesuai setting tema
		canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		mainmenu = GameObject.Find("MainMenu");
		background = Instantiate(backgroundPrefabs[setId]);
		terrain = Instantiate(terrainPrefabs[setId]);
		boxScore = GameObject.Find("BoxScore");
		textScore = boxScore.transform.FindChild("TextScore").GetComponent<Text>();
		boxTutorial = GameObject.Find("BoxTutorial");
		boxQuit = GameObject.Find("BoxQuit").GetComponent<CanvasGroup>();
		bonusScore = GameObject.Find("BonusScore");
		buttonSkipDemo = GameObject.Find("ButtonSkipDemo").GetComponent<Button>();
		coinDisplay = GameObject.Find("CoinDisplay");

		//Obyek yang saling bertumpuk dipaksa tidak memiliki tampilan
		mainmenu.SetActive(false);
		boxScore.SetActive(false);
		bonusScore.SetActive(false);
		boxTutorial.SetActive(false);
		coinDisplay.SetActive(false);

		//Initialize platform disimpan kedalam pool dan diatur agar tidak memunculkan animasi apapun
		platformList = new GameObject[5];
		for(int i=0; i<platformList.Length; i++) {
			platformList[i]= Instantiate(platformPrefabs[setId]);
			// Parked at x 20, outside the -10 to 10 band that MoveObjects shifts and outside the x
			// < 10 check in Land.
			platformList[i].transform.position = new Vector3(20,5.4f,0);
		}

		//Instantiate obstacle disimpan kedalam pool dan diatur agar tidak memunculkan animasi apapun
		obstacleList = new GameObject[10];
		for(int i=0; i<obstacleList.Length; i++) {
			obstacleList[i]= Instantiate(obstaclePrefab);
			// Parked at x 20, like the platforms, so unused obstacles are never shifted.
			obstacleList[i].transform.position = new Vector3(20,charInitialPosition.y,0);
		}

		//Setiap game dimulai, banyak variabel diatur semua disini agar mudah diatur ketika game diulang.
		dotList = new ArrayList();
		platformIndex = 0;
		obstacleIndex = 0;
		// While end is true, input, Land and FixedUpdate do nothing. Only Play or a direct replay
		// clears it.
		end = true;
		score = startingScore;
		textScore.text = score.ToString();

		audioSource = GetComponent<AudioSource>();
		
		Audio.activeBgm = audioSource;
		Audio.activeBgm.mute = Audio.muteBgm;

		//Demo pertama kali dan menu utama
		if (!Data.IsDemoCompleted()) {
			demo = Instantiate(demoPrefab);
			buttonSkipDemo.onClick.AddListener(SkipDemo);
			audioSource.clip = ambiencePrefabs[5];
			audioSource.Play();
			// Saved right away, so the demo appears only once, whether it is watched or skipped.
			Data.CompleteDemo();
			Data.Save();
		} else {
			InitializeMainMenu();

		}

	}

	///<summary>
	/// Jalankan ini ketika pemain tidak ingin melihat demo.
	///</summary>
	void SkipDemo() {
		Destroy(demo);
		Audio.PlaySfx("SfxClick");
		InitializeMainMenu();
	}

	///<summary>
	/// Untuk inisialisasi main menu game dan juga cara memainkan game.
	///</summary>
	void InitializeMainMenu() {
		Destroy(GameObject.Find("TextDemo"));
		Destroy(buttonSkipDemo.gameObject);

		//Random ayam diurus disini
		if (selectedCharId == -1)
		{
			// A selected character of 0 means a random one.
			if (Data.GetSelectedChar() == 0)
			{
				charId = Data.GetRandomChar();
			}
			else
			{
				charId = Data.GetSelectedChar();
			}
			chick = Instantiate(charPrefabs[charId]).GetComponent<Chick>();
		} else {
			chick = Instantiate(charPrefabs[selectedCharId]).GetComponent<Chick>();
		}
		chick.onLanded = Land;

		//Apabila game diulang maka langsung memainkan game saja
		if (directPlay) {

			end = false;
			boxScore.SetActive(true);
			Destroy(mainmenu);
			// A direct replay places the chick without a tween. From the menu, Play tweens it in
			// instead.
			chick.transform.position = charInitialPosition;
			SetPlatform(1);
			audioSource.clip = ambiencePrefabs[setId];
			audioSource.Play();

		} else {

			//Apabila tidak langsung main maka main menu yang akan dimunculkan,
			//beberapa tombol juga sudah diassign fungsi nya, juga ada beberapa pop-up yang
			//harus diperlihatkan tergantung data yang sudah disimpan.
			mainmenu.SetActive(true);
			buttonLuckyChance = mainmenu.transform.FindChild("ButtonLuckyChance");
			buttonLuckyChance.GetComponent<Button>().onClick.AddListener(OpenLuckyChancePage);
			mainmenu.transform.FindChild("ButtonPlay").GetComponent<Button>().onClick.AddListener(Play);
			mainmenu.transform.FindChild("ButtonMute").GetComponent<Button>().onClick.AddListener(Mute);
			mainmenu.transform.FindChild("ButtonUnmute").GetComponent<Button>().onClick.AddListener(Unmute);
			mainmenu.transform.FindChild("ButtonChar").GetComponent<Button>().onClick.AddListener(OpenCharPage);
			mainmenu.transform.FindChild("ButtonNoAds").GetComponent<Button>().onClick.AddListener(OpenRemoveAdsPage);
			mainmenu.transform.FindChild("ButtonFreeCoins").GetComponent<Button>().onClick.AddListener(ShowAdsFreeCoins);

			// While the next free-coin time is still in the future, the free-coins button is
			// hidden and the lucky-chance button moves to x 0.
			if ((Data.GetNextFreeCoinsTime() - System.DateTime.Now).TotalSeconds > 0)
            {
				mainmenu.transform.FindChild("ButtonFreeCoins").gameObject.SetActive(false);
				buttonLuckyChance.position = new Vector3(0, buttonLuckyChance.position.y, buttonLuckyChance.position.z );
            }

			Audio.activeBgm.mute = Audio.muteBgm;

			if(Audio.muteBgm){
				mainmenu.transform.FindChild("ButtonMute").gameObject.SetActive(false);
			} else {
				mainmenu.transform.FindChild("ButtonUnmute").gameObject.SetActive(false);
			}

			// Starts the menu track only if nothing is already playing.
			if(!audioSource.isPlaying){
				audioSource.clip = ambiencePrefabs[5];
				audioSource.Play();
			}
		}

	}

	///<summary>
	/// Reset ayam ketika player menggunakan fitur memilih ayam.
	///</summary>
	void ResetChar(){
		Destroy(chick.gameObject);
		if (Data.GetSelectedChar() == 0)
		{
			charId = Data.GetRandomChar();
		}
		else
		{
			charId = Data.GetSelectedChar();
		}
		chick = Instantiate(charPrefabs[charId]).GetComponent<Chick>();
		chick.onLanded = Land;
	}

	///<summary>
	/// Membuka halaman memilih ayam
	///</summary>
	void OpenCharPage() {

		// A null mainmenu means the page was opened from the summary after a game, so music
		// switches to the menu track and back again on close.
		if(mainmenu == null){
			audioSource.clip = ambiencePrefabs[5];
			audioSource.Play();
		}

		charPage = Instantiate(charPagePrefab);
		charPage.transform.SetParent(canvas.transform, false);
		charPage.transform.FindChild("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseCharPage);
		charPage.transform.FindChild("ButtonSelect").GetComponent<Button>().onClick.AddListener(CloseCharPage);
		Audio.PlaySfx("SfxClick");

	}

	///<summary>
	/// Menutup halaman memilih ayam
	///</summary>
	void CloseCharPage() {
		
		if(mainmenu == null){
			audioSource.clip = ambiencePrefabs[setId];
			audioSource.Play();
			// Refreshes the summary coin total when the page closes.
			summary.transform.FindChild("BoxScore").FindChild("TextCoinValue").GetComponent<Text>().text = Data.GetCoin().ToString();
		}

		Destroy(charPage);

		// The chick is replaced only on the main menu, never during a finished game.
		if (mainmenu != null) {
			ResetChar ();
		}

		Audio.PlaySfx("SfxClick");
	}

	///<summary>
	/// Membuka halaman kemungkinan dapat gratis koin
	///</summary>
	void OpenLuckyChancePage() {
		luckyChancePage = Instantiate(luckyChancePagePrefab);
		luckyChancePage.transform.SetParent(canvas.transform, false);
		luckyChancePage.transform.FindChild("ButtonDoubleReward").GetComponent<Button>().onClick.AddListener(ShowAdsDoubleReward);
		luckyChancePage.transform.FindChild("ButtonAccept").GetComponent<Button>().onClick.AddListener(AcceptLuckyChance);
		Audio.PlaySfx("SfxClick");
		Data.PlayLuckyChance();
		Data.Save();
	}

	///<summary>
	/// Menerima jackpot gratis koin dan menutup halaman jackpot
	///</summary>
	void AcceptLuckyChance() {
		// Removed first so further taps during the one-second delay cannot accept the reward
		// again.
		luckyChancePage.transform.FindChild("ButtonAccept").GetComponent<Button>().onClick.RemoveListener(AcceptLuckyChance);
		luckyChancePage.GetComponent<LuckyChancePage>().AcceptReward();
		Invoke ("CloseLuckyChancePage", 1);
	}

	///<summary>
	/// Menutup halaman jackpot
	///</summary>
	void CloseLuckyChancePage() {
		Destroy(luckyChancePage);
		if (mainmenu != null) {
			ResetChar ();
		}
		Audio.PlaySfx("SfxClick");
	}

	///<summary>
	/// Putar video untuk 2 kali lipat jackpot
	///</summary>
	void ShowAdsDoubleReward() {
		try{
			GameObject.Find("YumiMobi").GetComponent<YumiMobi>().ShowMedia(luckyChancePage.GetComponent<LuckyChancePage>().DoubleReward);
		} catch(Exception e){
			Print(e.ToString());
		}
	}

	///<summary>
	/// Membuka halaman pembelian penghapus iklan
	///</summary>
	void OpenRemoveAdsPage() {

		removeAdsPage = Instantiate(removeAdsPagePrefab);
		removeAdsPage.transform.SetParent(canvas.transform, false);
		removeAdsPage.transform.FindChild("ButtonPurchase").GetComponent<Button>().onClick.AddListener(PurchaseNoAds);
		removeAdsPage.transform.FindChild("ButtonRestore").GetComponent<Button>().onClick.AddListener(RestoreNoAds);
		removeAdsPage.transform.FindChild("ButtonClose").GetComponent<Button>().onClick.AddListener(CloseRemoveAdsPage);
		removeAdsPage.transform.FindChild("ButtonPurchase").GetComponent<Button>().interactable = !Data.IsRemoveAdsPurchased();
		removeAdsPage.transform.FindChild("RestoreOutput").gameObject.SetActive(false);
		// Subscribed on open and unsubscribed in CloseRemoveAdsPage, so purchase events reach this
		// page only while it is open.
		StoreEvents.OnItemPurchased += PurchaseSucceededEvent;
		Audio.PlaySfx("SfxClick");
	}

	///<summary>
	/// Menutup halaman pembelian penghapus iklan
	///</summary>
	void CloseRemoveAdsPage() {
		Destroy(removeAdsPage);
		if (mainmenu != null) {
			ResetChar ();
		}
		StoreEvents.OnItemPurchased -= PurchaseSucceededEvent;
		Audio.PlaySfx("SfxClick");
	}

	///<summary>
	/// Melakukan transaksi pembelian penghapus iklan
	///</summary>
	void PurchaseNoAds() {
		StoreInventory.BuyItem("com.example.tinychick.removeads");
		Audio.PlaySfx("SfxClick");
	}

	///<summary>
	/// Memulihkan pembelian penghapus iklan
	///</summary>
	void RestoreNoAds() {
		removeAdsPage.transform.FindChild("RestoreOutput").gameObject.SetActive(true);
		// Restores only when the local flag is not yet set and the store reports a balance above
		// zero.
		if (!Data.IsRemoveAdsPurchased() && StoreInventory.GetItemBalance("com.example.tinychick.removeads") > 0) {
			Data.PurchaseRemoveAds();
			removeAdsPage.transform.FindChild("RestoreOutput").FindChild("Text").GetComponent<Text>().text = "Restore Succeeded";
			Data.Save();
		}
		else {
		removeAdsPage.transform.FindChild("RestoreOutput").FindChild("Text").GetComponent<Text>().text = "Restore Failed";
		}
		Invoke("HideRestoreOutput", 3);
	}

	///<summary>
	/// Menghilangkan pesan tentang pemulihan pembelian
	///</summary>
	void HideRestoreOutput() {
		// The page may have been closed during the 3-second delay.
		if (removeAdsPage != null) {
			removeAdsPage.transform.FindChild("RestoreOutput").gameObject.SetActive(false);
		}
	}

	///<summary>
	/// Dipanggil ketika pembelian penghapus iklan berhasil
	///</summary>
	void PurchaseSucceededEvent(VirtualItem virtualItem, string message) {
		Data.PurchaseRemoveAds();
		removeAdsPage.transform.FindChild("ButtonPurchase").GetComponent<Button>().interactable = false;
		Data.Save();
	}

	///<summary>
	/// Putar video untuk mendapatkan koin gratis
	///</summary>
	void ShowAdsFreeCoins() {
		try{
			GameObject.Find("YumiMobi").GetComponent<YumiMobi>().ShowMedia(GetFreeCoins);
		} catch(Exception e){
			Print(e.ToString());
		}
		Audio.PlaySfx("SfxClick");
	}

	void GetFreeCoins(){

		int freeCoins = 100;

		mainmenu.transform.FindChild("ButtonFreeCoins").gameObject.SetActive(false);
		buttonLuckyChance.position = new Vector3(0, buttonLuckyChance.position.y, buttonLuckyChance.position.z );
		coinDisplay.SetActive(true);
		coinDisplay.transform.FindChild("TextCoinValue").GetComponent<Text>().text = Data.GetCoin().ToString();
		coinDisplay.transform.FindChild("TextCoinIncrement").GetComponent<Text>().text = "+"+freeCoins;
		// Initialize reads the balance before AddCoin, so the count animates from the old total to
		// old + 100.
		coinDisplay.transform.FindChild("TextCoinValue").GetComponent<NumberAnimator>().Initialize(Data.GetCoin(), Data.GetCoin()+freeCoins, 1, 0.5f);
		coinDisplay.transform.FindChild("TextCoinIncrement").GetComponent<NumberAnimator>().Initialize(freeCoins, 0, 1, 0.5f,"+",string.Empty,CoinIncrementComplete);
		Data.AddCoin(freeCoins);
		Data.ResetNextFreeCoins();
		Data.Save();

	}

	void CoinIncrementComplete() {
		coinDisplay.transform.FindChild("TextCoinIncrement").GetComponent<Text>().text = string.Empty;
		Invoke("HideCoinDisplay", 3);
	}

	///<summary>
	/// Menghilangkan pemunculan jumlah koin yang didapat
	///</summary>
	void HideCoinDisplay() {
		coinDisplay.SetActive(false);
	}

	///<summary>
	/// Memulai permainan
	///</summary>
	void Play() {

		Destroy(mainmenu);

		audioSource.clip = ambiencePrefabs[setId];
		audioSource.Play();
		boxScore.SetActive(true);

		if(!Data.IsInstructionShown()){
			boxTutorial.SetActive(true);
			Data.CompleteInstruction();
		}

		// Moves the chick from its menu position to the start position.
		iTween.MoveTo(chick.gameObject, charInitialPosition, tweenTime);
		SetPlatform(1);
		Audio.PlaySfx("SfxClick");
		end = false;

	}

	///<summary>
	/// Mengulang permainan ketika tombol retry diklik
	///</summary>
	void Replay() {
		// Makes the next Start skip the menu and go straight to play.
		directPlay = true;
		SceneManager.LoadScene("Game");
	}

	///<summary>
	/// Mengulang permainan ketika tombol home diklik
	///</summary>
	void Reload() {
		directPlay = false;
		SceneManager.LoadScene("Game");
	}

	///<summary>
	/// Segala macam fungsi menyalakan atau mematikan suara permainan
	///</summary>
	void Mute(){
		Audio.muteBgm = !Audio.muteBgm;
		Audio.muteSfx = !Audio.muteSfx;
		Audio.activeBgm.mute = Audio.muteBgm;
		mainmenu.transform.FindChild("ButtonMute").gameObject.SetActive(false);
		mainmenu.transform.FindChild("ButtonUnmute").gameObject.SetActive(true);
		Audio.PlaySfx("SfxClick");
	}

	///<summary>
	/// Segala macam fungsi menyalakan atau mematikan suara permainan
	///</summary>
	void Unmute(){
		Audio.muteBgm = !Audio.muteBgm;
		Audio.muteSfx = !Audio.muteSfx;
		Audio.activeBgm.mute = Audio.muteBgm;
		mainmenu.transform.FindChild("ButtonMute").gameObject.SetActive(true);
		mainmenu.transform.FindChild("ButtonUnmute").gameObject.SetActive(false);
		Audio.PlaySfx("SfxClick");
	}

	///<summary>
	/// Segala macam fungsi ketika ingin mengulang permainan
	///</summary>
	void TransitionToReplay(){

		if(gameoverCount >= 5) {
			gameoverCount = 0;
			GameObject.Find("YumiMobi").GetComponent<YumiMobi>().ShowInterstitial();
		}

		// The summary listeners are removed before the transition starts.
		summary.transform.FindChild("ButtonRetry").GetComponent<Button>().onClick.RemoveListener(TransitionToReplay);
		summary.transform.FindChild("ButtonHome").GetComponent<Button>().onClick.RemoveListener(TransitionToMainMenu);
		summary.transform.FindChild("ButtonLeaderboard").GetComponent<Button>().onClick.RemoveListener(OpenLeaderboard);
		summary.transform.FindChild("ButtonChar").GetComponent<Button>().onClick.RemoveListener(OpenCharPage);
		// Resets the carried-over values so the next scene picks a random theme and character
		// again.
		startingScore = 0;
		selectedSetId = -1;
		selectedCharId = -1;
		GameObject t = Instantiate(transitionPrefab);
		t.GetComponent<MultiSprite>().SetSprite(setId);
		// Kept across LoadScene so the transition can finish after the scene reloads. The handler
		// then runs Replay.
		DontDestroyOnLoad(t);
		t.GetComponent<Transition>().Play(0.2f);
		t.GetComponent<Transition>().handler = Replay;
		Audio.PlaySfx("SfxClick");

	}

	///<summary>
	/// Segala macam fungsi ketika ingin kembali ke menu utama
	///</summary>
	void TransitionToMainMenu() {

		if(gameoverCount >= 5) {
			gameoverCount = 0;
			GameObject.Find("YumiMobi").GetComponent<YumiMobi>().ShowInterstitial();
		}

		summary.transform.FindChild("ButtonRetry").GetComponent<Button>().onClick.RemoveListener(TransitionToReplay);
		summary.transform.FindChild("ButtonHome").GetComponent<Button>().onClick.RemoveListener(TransitionToMainMenu);
		summary.transform.FindChild("ButtonLeaderboard").GetComponent<Button>().onClick.RemoveListener(OpenLeaderboard);
		summary.transform.FindChild("ButtonChar").GetComponent<Button>().onClick.RemoveListener(OpenCharPage);
		startingScore = 0;
		selectedSetId = -1;
		selectedCharId = -1;
		GameObject t = Instantiate(transitionPrefab);
		t.GetComponent<MultiSprite>().SetSprite(setId);
		DontDestroyOnLoad(t);
		t.GetComponent<Transition>().Play(0.2f);
		// The handler runs Reload.
		t.GetComponent<Transition>().handler = Reload;
		Audio.PlaySfx("SfxClick");

	}

	///<summary>
	/// Membuka jendela peringkat
	///</summary>
	void OpenLeaderboard(){
		try{
			if (!Social.localUser.authenticated) {
				Social.localUser.Authenticate(ShowLeaderboard);
			} else {
				ShowLeaderboard(true);
			}
		} catch(Exception ex) {
			Print(ex.ToString());
		}
	}

	///<summary>
	/// Mengirim skor ke peringkat
	///</summary>
	void ShowLeaderboard(bool success){

		try{
			if (success) {
				if (Application.platform == RuntimePlatform.Android) {
					// Submits the best saved score, not the score of this run. The leaderboard
					// opens only if the submission succeeds.
					Social.ReportScore (Data.GetScore (), androidLeaderboardId, ScoreSubmitted);
				} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					Social.ReportScore (Data.GetScore (), iosLeaderboardId, ScoreSubmitted);
				}
			}
		} catch(Exception e) {
			Print(e.ToString());
		}

	}

	///<summary>
	/// Menampilkan peringkat apabila skor telah terkirim
	///</summary>
	void ScoreSubmitted(bool success){

		// Failures are written to the on-screen console instead of being thrown.
		try{
			if (success) {
				if (Application.platform == RuntimePlatform.Android) {
					PlayGamesPlatform.Instance.ShowLeaderboardUI (androidLeaderboardId);
				} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
					UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowLeaderboardUI (iosLeaderboardId, UnityEngine.SocialPlatforms.TimeScope.AllTime);
				}
			}
		} catch(Exception e){
			Print(e.ToString());
		}

	}

	void ResetInput(){
		mouseHold= false;
		touchEnabled = true;
	}

	///<summary>
	/// Mengkombinasikan beberapa platform dan rintangan pada arena
	///</summary>
	void SetPlatform(int platformCount) {

		this.platformCount = platformCount;
		// Random.Range with ints excludes the upper bound, so one platform gives a power of 10 to
		// 34 and two platforms give 15 to 34. This local value shadows the power field that holds
		// the player's charge.
		int power = UnityEngine.Random.Range(10 + ((platformCount-1) * 5), maxPower);

		float top = 0, bottom = 0;
		float xMin = -4.25f;
		float maxVerticalDiff= 2;
		float tolerance = 2;
		float distance;
		float[] platformX = new float[platformCount];

		{
			for(int index=0; index<platformCount; index++) {

				// Both bounds are reassigned from their own previous values, so they can only
				// shrink from one platform to the next. If tolerance drops from 2 to 1.4, the
				// second platform draws from 0 to 1.4.
				tolerance = UnityEngine.Random.Range(0, tolerance);
				maxVerticalDiff = UnityEngine.Random.Range(0, maxVerticalDiff);
				// Reserves 2.5 units for each platform still to be placed after this one. With two
				// platforms, index 0 reserves 2.5 and index 1 reserves 0, which matches the xMin
				// step of 2.5 below.
				distance = 2.5f*(platformCount-1- index);
				// A platform must sit at least two chick widths short of where this power lands,
				// so the jump clears it.
				platformX[index] = UnityEngine.Random.Range(xMin, Chick.GetLandingPosition(power) - Chick.width*2 - distance);
				float minTop = Chick.GetMinTop(power, platformX[index]);
				float minBottom = Chick.GetMinBottom(power, platformX[index]);
				top =  UnityEngine.Random.Range(minTop + 0.7f, minTop + tolerance);
				bottom = UnityEngine.Random.Range(minBottom - maxVerticalDiff, minBottom - 0.7f);

				if(top > 5.2f) {
					top = 5.2f;
				}

				if(bottom < -2.6f) {
					bottom = -2.6f;
				}
                
				// The next platform starts at least 2.5 to the right of this one.
				xMin = platformX[index] + 2.5f;
                
				AddPlatform(platformX[index], top, bottom);

			}
		}

		//Obstacle rintangan pada jalan secara otomatis di tambahkan oleh sistem dan tergatung parameter jaraknya.
		for(int index=0; index<platformCount-1; index++) {
			// Obstacles fill the gap between two platforms in 0.7 steps, centred in the gap. With
			// platforms at 0 and 3, availableSpace is 2.28, count is 2.257 and remainingSpace is
			// 0.18. Because count is a float, the loop runs for counters 0, 1 and 2, which places
			// obstacles at 0.79, 1.49 and 2.19.
			float availableSpace = platformX[index+1] - platformX[index] - 0.72f;
			float count = availableSpace / 0.70f - 1;
			float remainingSpace = availableSpace % 0.70f;
			for(int counter=0; counter<count; counter++) {
				AddObstacle(platformX[index] + 0.70f + remainingSpace/2 + 0.7f*counter);
			}
		}
        
		// Input is re-enabled only after the new layout exists. Launch disables it until then.
		ResetInput();
        
	}

	///<summary>
	/// Cara menggunakan tema untuk platform
	///</summary>
	void AddPlatform(float x, float top, float bottom) {
		// The pool is reused round-robin. Each platform is placed 20 units right of its target and
		// tweened in.
		GameObject instance = platformList[platformIndex];
		instance.transform.position = new Vector3(20+x,5.4f,0);
		instance.GetComponent<Platform>().Set(top, bottom);
		iTween.MoveTo(instance, new Vector3(x, instance.transform.position.y, instance.transform.position.z), tweenTime);
		// Wraps the index at the pool size of 5.
		if((++platformIndex) == platformList.Length) {
			platformIndex = 0;
		}

	}

	///<summary>
	/// Cara menggunakan tema untuk rintangan pada arena
	///</summary>
	void AddObstacle(float x) {
        
		GameObject instance = obstacleList[obstacleIndex];
		instance.transform.position = new Vector2(20+x,instance.transform.position.y);
		iTween.MoveTo(instance, new Vector3(x, instance.transform.position.y, instance.transform.position.z), tweenTime);
        
		// Wraps the index at the pool size of 10.
		if((++obstacleIndex) == obstacleList.Length) {
			obstacleIndex = 0;
		}

	}

	///<summary>
	/// Memindahkan objek pada arena dan menambahkan platform dan rintangan secara random pada arena game.
	///</summary>
	void MoveObjects() {

		//Ayam digerakkan secara ditambah nilainya.
		Vector3 moveBy = charInitialPosition - chick.transform.position;
		iTween.MoveBy(chick.gameObject, moveBy, tweenTime);

		//Tanah digerakkan secara ditambah nilainya.
		iTween.MoveBy(terrain, moveBy, tweenTime);

		//Backgorund digerakkan secara lambat agar terasa parallax.
		iTween.MoveBy(background, moveBy/2, tweenTime);

		//Untuk platform dan obstacle akan digerakkan hanya ketika berada di batas x jarak 10 saja.
		//Itu merupakan batas maximum platform dan rintangan bisa dilihat pada arena.
		for(int i=0; i<platformList.Length; i++) {
			// Only pooled objects inside the visible band move. Parked ones stay at x 20 until
			// they are reused.
			if(platformList[i].transform.position.x>-10 && platformList[i].transform.position.x<10) {
				iTween.MoveBy(platformList[i], moveBy, tweenTime);
			}
		}

		for(int i=0; i<obstacleList.Length; i++) {
			if(obstacleList[i].transform.position.x>-10 && obstacleList[i].transform.position.x<10) {
				iTween.MoveBy(obstacleList[i], moveBy, tweenTime);
			}
		}

		//Setting jumlah maksimum platform yang bisa dilompati dengan chance tertinggi di 80%. Jadi ada chance 20% untuk lompat 2 platform.
		if (UnityEngine.Random.Range(1, 101) <= 80)
		{
			SetPlatform(1);
		}
		else
		{
			SetPlatform(2);
		}

		//Membatalkan permintaan animasi kembali yang belum diselesaikan.
		CancelInvoke("MoveObjects");
	}

	///<summary>
	/// Menghilangkan tampilan bonus skor.
	///</summary>
	void HideBonusScore() {
		bonusScore.SetActive(false);
	}

	///<summary>
	/// Menghilangkan tampilan panduan lompat dan melompatkan ayam.
	///</summary>
	void Launch() {

		while(dotList.Count>0) {
			GameObject g = (GameObject) dotList[0];
			DestroyImmediate(g);
			dotList.RemoveAt(0);
		}

		// Blocks another press until SetPlatform runs ResetInput.
		touchEnabled = false;

		//Rotasi default ayam ketika melompat dan jatuh
		chick.transform.localScale = new Vector3(1,1,1);

		//Ketika ayam melompat memberikan nilai angka sesuai power. Semakin tinggi power akan semakin jauh ayam berada.
		chick.Launch((int) power);
		Audio.PlaySfx("SfxJump");

	}

	///<summary>
	/// Memeriksa apakah ayam mendapatkan hasil yang di inginkan ketika atau tidak, dihitung jumlah score berdasarkan
	/// jumlah platform yang bisa melewati game.
	///</summary>
	void Land() {
		if(!end) {
			for(int i=0; i<platformList.Length; i++) {
				// The chick failed if any platform still lies ahead of it. The x < 10 bound
				// excludes pooled platforms parked at x 20.
				if(platformList[i].transform.position.x>chick.transform.position.x && platformList[i].transform.position.x<10) {
					Hit();
					return;
				}
			}
			// A single platform scores (int)1.5 = 1, and two platforms score 3.
			score += (int) (platformCount + (platformCount*0.5f));
			textScore.text = score.ToString();
			if(platformCount>1) {
				bonusScore.SetActive(true);
				bonusScore.transform.position = chick.transform.position + new Vector3(0,0.5f,0);
				iTween.MoveTo(bonusScore, new Hashtable() { 
						{ "y", bonusScore.transform.position.y+1.5f }, 
						{ "oncompletetarget", gameObject }, 
						{ "oncomplete", "HideBonusScore" }, 
						{ "time", 0.5f}
					});
			}
			boxTutorial.SetActive(false);
			// The scroll starts 0.3 s after landing.
			Invoke("MoveObjects", 0.3f);
            
			if(platformCount == 1) {
				Audio.PlaySfx("SfxScore2");
			} else {
				Audio.PlaySfx("SfxMultiScore");
			}
		}
	}

	///<summary>
	/// Cara memainkan opsi gameover
	///</summary>
	void Hit() {
		end = true;
		chick.SetSprite(Chick.State.Hit);
		iTween.MoveTo(chick.gameObject, new Hashtable() {
				{ "time", tweenTime/3 }, { "x", chick.transform.position.x }, { "y", -2.7f }, { "easeType", iTween.EaseType.easeInSine }
			});
		iTween.RotateTo(chick.gameObject, new Vector3(0, 0, 90), tweenTime/3);
		Audio.PlaySfx("SfxHit");
		ShowSummary();
	}

	///<summary>
	/// Memperlihatkan halaman summary setelah gameover terkena rintangan
	///</summary>
	void ShowSummary() {

		bool isNew = false;
		boxScore.SetActive(false);
		if(score > Data.GetScore()) {
			Data.SubmitScore(score);
			isNew = true;
		}

		summary = Instantiate(summaryPrefab);

		summary.transform.FindChild("Alpha").GetComponent<MultiSprite>().SetSprite(setId);
		summary.transform.SetParent(canvas.transform, false);

		summary.transform.FindChild("BoxScore").FindChild("TextScoreValue").GetComponent<Text>().text = score.ToString();
		summary.transform.FindChild("BoxScore").FindChild("TextBestValue").GetComponent<Text>().text = Data.GetScore().ToString();
		summary.transform.FindChild("BoxScore").FindChild("TextCoinValue").GetComponent<Text>().text = Data.GetCoin().ToString();
		summary.transform.FindChild("BoxScore").FindChild("IconNew").gameObject.SetActive(isNew);
		summary.transform.FindChild("ButtonRetry").GetComponent<Button>().onClick.AddListener(TransitionToReplay);
		summary.transform.FindChild("ButtonHome").GetComponent<Button>().onClick.AddListener(TransitionToMainMenu);
		summary.transform.FindChild("ButtonLeaderboard").GetComponent<Button>().onClick.AddListener(OpenLeaderboard);
		summary.transform.FindChild("ButtonChar").GetComponent<Button>().onClick.AddListener(OpenCharPage);
		summary.transform.FindChild("ButtonFanpage").GetComponent<Button>().onClick.AddListener(OpenFanpage);
		summary.transform.FindChild("ButtonGplus").GetComponent<Button>().onClick.AddListener(ShareToGplus);
		summary.transform.FindChild("ButtonFacebook").GetComponent<Button>().onClick.AddListener(ShareToFacebook);
		summary.GetComponent<CanvasGroup>().alpha = 0;
		summary.GetComponent<UITween>().FadeTo(1f, 0.5f);

		if(score>0) {
			summary.transform.FindChild("BoxScore").FindChild("TextCoinIncrement").GetComponent<Text>().text = "+"+score;
			// Same ordering as for free coins: the animation starts from the balance before the
			// score is added.
			summary.transform.FindChild("BoxScore").FindChild("TextCoinValue").GetComponent<NumberAnimator>().Initialize(Data.GetCoin(), Data.GetCoin()+score, 1, 0.5f);
			summary.transform.FindChild("BoxScore").FindChild("TextCoinIncrement").GetComponent<NumberAnimator>().Initialize(score, 0, 1, 0.5f,"+",string.Empty,HideCoinIncrement);
			Data.AddCoin(score);
		}
		else {
			summary.transform.FindChild("BoxScore").FindChild("TextCoinIncrement").GetComponent<Text>().text = string.Empty;
		}

		// Counts every game over. The counter is reset to 0 in the transition handlers.
		if(++gameoverCount >= 5) {
			GameObject.Find("YumiMobi").GetComponent<YumiMobi>().ShowInterstitial();
		}

	}

	///<summary>
	/// Cara membuka halaman fanpage
	///</summary>
	void OpenFanpage() {
		string url = "https://www.facebook.com/examplestudio/";
		Application.OpenURL(url);
	}

	///<summary>
	/// Cara membuka halaman share google plus
	///</summary>
	void ShareToGplus() {
		string url = "https://plus.google.com/share?url=" + Uri.EscapeUriString("https://play.google.com/store/apps/details?id=com.example.tinychick");
		Application.OpenURL(url);
	}

	///<summary>
	/// Cara membuka halaman share facebook
	///</summary>
	void ShareToFacebook() {
		string url = "https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeUriString("https://play.google.com/store/apps/details?id=com.example.tinychick");
		Application.OpenURL(url);
	}

	///<summary>
	/// Cara menghilangkan informasi koin di halaman summary
	///</summary>
	void HideCoinIncrement() {
		summary.transform.FindChild("BoxScore").FindChild("TextCoinIncrement").GetComponent<Text>().text = string.Empty;
	}

	///<summary>
	/// Digunakan untuk mendeteksi tombol apa saja yang diklik dan pembuatan objek platform dan rintangan
	///</summary>
	void Update () {

		//Apabila tombol keluar android dipijit
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// On the main menu, or on a second press while the quit box is still visible, the game
			// quits. Otherwise the box is shown and fades over 2 s, which is the window for
			// confirming.
			if (mainmenu != null || boxQuit.alpha > 0) {
				Application.Quit();
			} else {
				boxQuit.alpha = 1;
				boxQuit.GetComponent<UITween>().FadeTo(0, 2);
			}
		}

		//Apabila layar ditekan dan masih dalam proses bermain maka ayam akan lompat
		if(touchEnabled && !end) {
			if(Input.GetMouseButtonDown(0)) {
				mouseHold = true;
				power = minPower;
				chick.Charge(minPower);
			} else if(mouseHold && Input.GetMouseButtonUp(0)) {
				mouseHold = false;
				Launch();
			}
		}

		//Apabila halaman utama ditampilkan maka sistem akan diing-atkan pemain soal keberuntungan
		//agar jackpot bisa muncul dan tombol warna kuning akan bisa ditekan dan dimainkan
		if (mainmenu != null && buttonLuckyChance != null)
        {

			TimeSpan deltaTime = Data.GetNextLuckyChanceTime() - DateTime.Now;
			if (deltaTime.TotalSeconds <= 0)
            {
				buttonLuckyChance.GetComponent<Button>().interactable = true;
				buttonLuckyChance.FindChild("Text").gameObject.SetActive(false);
				buttonLuckyChance.FindChild("TextTime").gameObject.SetActive(false);
            } else
            {
				buttonLuckyChance.GetComponent<Button>().interactable = false;
				buttonLuckyChance.FindChild("Text").gameObject.SetActive(true);
				buttonLuckyChance.FindChild("TextTime").gameObject.SetActive(true);
				// Shows the first 8 characters of the remaining time, e.g. "01:23:45".
				buttonLuckyChance.FindChild("TextTime").GetComponent<Text>().text = deltaTime.ToString().Substring(0, 8);
            }

        }

        
	}

	///<summary>
	/// Digunakan untuk mengatur kekuatan lompatan, panduan lompat dan memeriksa tabrakan dengan platform
	///</summary>
	void FixedUpdate () {
		if(!end) {
			if(mouseHold) {
				// The charge grows by one per physics step, starting from minPower 5 on press and
				// capped at maxPower 35.
				power++;
				if(power>maxPower) {
					power = maxPower;
				}

				// The previous preview dots are cleared every step before the new ones are drawn.
				while(dotList.Count>0) {
					GameObject g = (GameObject) dotList[0];
					DestroyImmediate(g);
					dotList.RemoveAt(0);
				}

				ArrayList positions = Chick.GetPositions((int)power);
				float alpha = 1;
				// Only the first half of the trajectory is drawn, and alpha fades linearly. With
				// 10 positions that gives 5 dots at alpha 1, 0.8, 0.6, 0.4 and 0.2. Count / 2 is
				// integer division.
				float difference = alpha / (positions.Count / 2);
                
				for(int counter=0; counter<positions.Count/2; counter++) {
					GameObject instance = Instantiate(dotPrefab);
					instance.GetComponent<MultiSprite>().SetSprite(setId);
					instance.transform.position = (Vector2)positions[counter] + new Vector2(0, 0.5f);
					instance.GetComponent<SpriteRenderer>().color = new Color(1,1,1, alpha);
					dotList.Add(instance);
					alpha -= difference;
				}
				chick.Charge((int)power);
			} else {
				// Collisions are checked only while not charging, which means while the chick is
				// in flight or resting.
				for(int i=0; i<platformList.Length; i++) {
					if(platformList[i].GetComponent<Platform>().Collide(chick)) {
						Hit();
					}
				}
			}
		}
	}

	public static void Print(string text) {
		GameObject.Find("TextConsole").GetComponent<Text>().text = text;
	}

}
