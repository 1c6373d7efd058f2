// The host: does the Unity player's part for Tiny Chick and no more. It builds the scenes "Splash" and "Game" in code,
// with blank placeholder sprites and clips, steps frames of 0.02 s and reads typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {

	/// <summary>
	/// Runs Start once, then passes each line of standard input to Do; the loop ends at end of
	/// input or once Player.quit is set, as Application.Quit does.
	/// </summary>
	public static void Main () {
		Start();
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null) {
			Do(line);
		}
	}

	/// <summary>
	/// LoadScene only records the name, so the three frames go like this: the first builds and
	/// wakes Splash at its end, the second runs Splash.Start, which loads or makes the save and
	/// requests Game, built at that frame's end, and the third runs Start on the game's objects.
	/// </summary>
	public static void Start () {
		// Clearing quit lets Start begin a new session after an earlier one quit.
		Player.quit = false;
		Player.AddScene("Splash", () => Node(null, "Splash", typeof(Splash)));
		Player.AddScene("Game", BuildGame);
		SceneManager.LoadScene("Splash");
		Run(3);
	}

	/// <summary>
	/// Echoes the command, then splits it into a command word, a target name, a method and one
	/// argument; the target is looked up for every command, but only press, release and send need
	/// it, and they stop with a message when no live object has that name.
	/// </summary>
	public static void Do (string line) {
		Console.WriteLine("> " + line);
		// With a count of 2, "send BoxQuit M a b" gives "send" and "BoxQuit M a b", and message
		// then splits into "BoxQuit", "M" and "a b", so the argument may hold spaces.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string name = words.Length > 1 ? words[1] : "";
		string[] message = name.Split(new[] { ' ' }, 3);
		// Find sees only live objects: not destroyed, active in the hierarchy and not part of a
		// prefab.
		GameObject target = GameObject.Find(message[0]);
		if (target == null && new[] { "press", "release", "send" }.Contains(words[0])) {
			Console.WriteLine("There is no active " + message[0]);
			return;
		}
		switch (words[0]) {
			case "wait":
				// A wait of 1 runs 50 steps of 0.02 s.
				Run(Frames(name));
				break;
			// The mouse goes down on the first step and up after Frames(name) - 1 plain steps;
			// "hold 1" gives down, 49 plain steps, then up, so up comes 50 frames after down.
			case "hold":
				Player.Step(mouseDown: true);
				Run(Frames(name) - 1);
				Player.Step(mouseUp: true);
				break;
			case "click":
				// Matching "/" + name at a path boundary lets "click ButtonPlay" find
				// Canvas/MainMenu/ButtonPlay but not a button named XButtonPlay, and a longer
				// suffix such as MainMenu/ButtonChar tells same-named buttons apart; among several
				// matches the last in creation order, the newest, wins.
				Button button = Object.FindObjectsOfType<Button>().LastOrDefault(b => ("/" + Path(b.transform)).EndsWith("/" + name));
				if (button == null) {
					Console.WriteLine("There is no active button " + name);
				} else if (!button.interactable) {
					Console.WriteLine(name + " is not interactable");
				} else {
					// The listeners run directly, with no pointer input; the frame that follows
					// lets Start, Destroy and any requested scene load take effect.
					button.onClick.Invoke();
				}
				Run(1);
				break;
			case "press":
				// Calls the first component that implements the handler, such as PointerEvent on
				// the character page's arrow buttons, with empty event data.
				target.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
				Run(1);
				break;
			case "release":
				target.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
				Run(1);
				break;
			case "key":
				// One step with the key set makes Input.GetKeyDown true for that frame only; the
				// name must be a KeyCode member such as Escape.
				Player.Step(key: (KeyCode)Enum.Parse(typeof(KeyCode), name));
				break;
			case "send":
				// The argument arrives as a string, or null when absent, and Player.Send passes it
				// only to a method that takes parameters.
				target.SendMessage(message[1], message.Length > 2 ? message[2] : null);
				Run(1);
				break;
			case "show":
				// Lists every live object in creation order, one line each.
				foreach (Transform t in Object.FindObjectsOfType<Transform>()) {
					Console.WriteLine(Describe(t));
				}
				break;
			// An empty line also lands here, since its command word is empty.
			default:
				Console.WriteLine("Commands: wait SECONDS, hold SECONDS, click NAME, press NAME, release NAME, key Escape, send NAME METHOD [ARGUMENT], show");
				break;
		}
	}

	/// <summary>
	/// Parses the seconds with a dot in every locale and turns them into a whole frame count: "0.5"
	/// / 0.02 gives 25.
	/// </summary>
	static int Frames (string seconds) {
		return (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) / Time.deltaTime);
	}

	/// <summary>
	/// Stops early once quit is set, so no frames run after Application.Quit.
	/// </summary>
	static void Run (int frames) {
		for (int i = 0; i < frames && !Player.quit; i++) {
			Player.Step();
		}
	}

	/// <summary>
	/// Joins names from the root down, e.g. Canvas/MainMenu/ButtonPlay.
	/// </summary>
	public static string Path (Transform t) {
		return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
	}

	/// <summary>
	/// Builds one show line from the path, quoted text, button state, world position, sprite name
	/// (from a SpriteRenderer, else from an Image) and CanvasGroup alpha with two decimals.
	/// </summary>
	static string Describe (Transform t) {
		string line = Path(t);
		Text text = t.GetComponent<Text>();
		Button button = t.GetComponent<Button>();
		SpriteRenderer spriteRenderer = t.GetComponent<SpriteRenderer>();
		Image image = t.GetComponent<Image>();
		CanvasGroup canvasGroup = t.GetComponent<CanvasGroup>();
		if (text != null) {
			line += " \"" + text.text + "\"";
		}
		if (button != null) {
			line += button.interactable ? " [button]" : " [button, not interactable]";
		}
		line += " at " + t.position;
		Sprite sprite = spriteRenderer != null ? spriteRenderer.sprite : image != null ? image.sprite : null;
		if (sprite != null) {
			line += " sprite " + sprite.name;
		}
		if (canvasGroup != null) {
			line += " alpha " + canvasGroup.alpha.ToString("F2", CultureInfo.InvariantCulture);
		}
		return line;
	}

	/// <summary>
	/// With worldPositionStays false, the child keeps a zero local position under its parent;
	/// components are added in order but get Awake only when a later Player.Step or Instantiate
	/// wakes the node.
	/// </summary>
	static GameObject Node (Transform parent, string name, params Type[] components) {
		GameObject node = new GameObject(name);
		if (parent != null) {
			node.transform.SetParent(parent, false);
		}
		foreach (Type type in components) {
			node.AddComponent(type);
		}
		return node;
	}

	/// <summary>
	/// Marking the node as an asset keeps it and its children out of Find, FindObjectsOfType and
	/// every frame step; only copies made by Instantiate come alive.
	/// </summary>
	static GameObject Prefab (string name, params Type[] components) {
		return Player.Asset(Node(null, name, components));
	}

	static void Nodes (Transform parent, Type type, params string[] names) {
		foreach (string name in names) {
			Node(parent, name, type);
		}
	}

	/// <summary>
	/// Sprites("Dot", 3) gives blank sprites Dot0, Dot1 and Dot2, whose names appear in show
	/// output.
	/// </summary>
	static Sprite[] Sprites (string name, int count) {
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
	}

	/// <summary>
	/// MultiSprite is added after the given components and gets count sprites named after the node.
	/// </summary>
	static GameObject Sprited (Transform parent, string name, int count, params Type[] components) {
		GameObject node = Node(parent, name, components.Concat(new[] { typeof(MultiSprite) }).ToArray());
		node.GetComponent<MultiSprite>().sprites = Sprites(name, count);
		return node;
	}

	static void Counters (Transform parent) {
		Node(parent, "TextCoinValue", typeof(Text), typeof(NumberAnimator));
		Node(parent, "TextCoinIncrement", typeof(Text), typeof(NumberAnimator));
	}

	static void RestoreOutput (Transform parent) {
		Node(Node(parent, "RestoreOutput").transform, "Text", typeof(Text));
	}

	/// <summary>
	/// Head, Body and Hand each get four sprites, e.g. Chick3Head0 to Chick3Head3.
	/// </summary>
	static GameObject Chick (Transform parent, string name) {
		GameObject chick = Node(parent, name, typeof(Chick));
		foreach (string part in new[] { "Head", "Body", "Hand" }) {
			Node(chick.transform, part, typeof(SpriteRenderer), typeof(MultiSprite)).GetComponent<MultiSprite>().sprites = Sprites(name + part, 4);
		}
		return chick;
	}

	/// <summary>
	/// Five themes, built with indices 0 to 4.
	/// </summary>
	static GameObject[] Themes (Func<int, GameObject> build) {
		return Enumerable.Range(0, 5).Select(build).ToArray();
	}

	/// <summary>
	/// Builds the Game scene's roots; objects made as prefabs stay asleep, and Player.Step wakes
	/// the rest after this returns.
	/// </summary>
	static void BuildGame () {
		Camera camera = Node(null, "Main Camera", typeof(Camera)).GetComponent<Camera>();
		camera.orthographicSize = 5.4f;
		// A half-height of 5.4 with a 16:9 aspect gives a view 10.8 units high and 19.2 wide.
		camera.aspect = 16f / 9f;
		Transform canvas = Node(null, "Canvas", typeof(Canvas)).transform;
		// At scale 0.01, UI offsets become world units: ButtonFreeCoins at local (-150, -300)
		// under MainMenu shows at (-1.50, -3.00, 0.00).
		canvas.localScale = new Vector3(0.01f, 0.01f, 0.01f);

		Transform menu = Node(canvas, "MainMenu").transform;
		Nodes(menu, typeof(Button), "ButtonPlay", "ButtonMute", "ButtonUnmute", "ButtonChar", "ButtonNoAds", "ButtonFreeCoins");
		Transform luckyChance = Node(menu, "ButtonLuckyChance", typeof(Button)).transform;
		Nodes(luckyChance, typeof(Text), "Text", "TextTime");
		menu.FindChild("ButtonFreeCoins").localPosition = new Vector3(-150f, -300f, 0f);
		luckyChance.localPosition = new Vector3(150f, -300f, 0f);

		Node(Node(canvas, "BoxScore").transform, "TextScore", typeof(Text));
		Node(canvas, "BoxTutorial");
		// BoxQuit starts fully transparent.
		Node(canvas, "BoxQuit", typeof(CanvasGroup), typeof(UITween)).GetComponent<CanvasGroup>().alpha = 0;
		Node(canvas, "BonusScore");
		Node(canvas, "ButtonSkipDemo", typeof(Button));
		Nodes(canvas, typeof(Text), "TextDemo", "TextConsole");
		Counters(Node(canvas, "CoinDisplay").transform);
		Node(null, "YumiMobi", typeof(YumiMobi));
		Node(null, "Alvara", typeof(Alvara));
		// Audio.PlaySfx finds these objects by name, and each clip carries the same name so that
		// Play prints it.
		foreach (string sfx in new[] { "SfxClick", "SfxSelectChar", "SfxBuyChar", "SfxUnlockPremium", "SfxJump", "SfxScore2", "SfxMultiScore", "SfxHit" }) {
			Node(null, sfx, typeof(AudioSource)).GetComponent<AudioSource>().clip = new AudioClip { name = sfx };
		}

		Gameplay gameplay = Node(null, "Gameplay", typeof(Gameplay), typeof(AudioSource)).GetComponent<Gameplay>();
		gameplay.backgroundPrefabs = Themes(i => {
			GameObject background = Prefab("Background" + i, typeof(SpriteRenderer), typeof(Cloud));
			Nodes(background.transform, typeof(SpriteRenderer), "Cloud1", "Cloud2", "Cloud3", "Cloud4", "Cloud5", "Cloud6");
			return background;
		});
		gameplay.terrainPrefabs = Themes(i => Prefab("Terrain" + i, typeof(SpriteRenderer)));
		gameplay.platformPrefabs = Themes(i => {
			GameObject platform = Prefab("Platform" + i, typeof(Platform));
			Nodes(platform.transform, typeof(SpriteRenderer), "Top", "Bottom");
			return platform;
		});
		// There are 21 character prefabs, Chick0 to Chick20, matching the 21 preview sprites
		// below.
		gameplay.charPrefabs = Enumerable.Range(0, 21).Select(i => Player.Asset(Chick(null, "Chick" + i))).ToArray();
		gameplay.obstaclePrefab = Prefab("Obstacle", typeof(SpriteRenderer));
		gameplay.ambiencePrefabs = Enumerable.Range(0, 6).Select(i => new AudioClip { name = "Ambience" + i }).ToArray();
		// The same dot prefab is also handed to Demo below.
		gameplay.dotPrefab = Player.Asset(Sprited(null, "Dot", 5, typeof(SpriteRenderer)));
		gameplay.transitionPrefab = Player.Asset(Sprited(null, "Transition", 5, typeof(SpriteRenderer), typeof(CanvasGroup), typeof(UITween), typeof(Transition)));

		GameObject summary = Prefab("Summary", typeof(CanvasGroup), typeof(UITween));
		Sprited(summary.transform, "Alpha", 5, typeof(Image));
		Transform box = Node(summary.transform, "BoxScore").transform;
		Nodes(box, typeof(Text), "TextScoreValue", "TextBestValue");
		Counters(box);
		Node(box, "IconNew");
		Nodes(summary.transform, typeof(Button), "ButtonRetry", "ButtonHome", "ButtonLeaderboard", "ButtonChar", "ButtonFanpage", "ButtonGplus", "ButtonFacebook");
		gameplay.summaryPrefab = summary;

		GameObject charPage = Prefab("CharPage", typeof(CharPage));
		Nodes(charPage.transform, typeof(Button), "ButtonSelect", "ButtonBuy250", "ButtonBuy500", "ButtonBuy1000", "ButtonPremium", "ButtonRestore", "ButtonClose");
		// These two also get PointerEvent, so press and release can drive them.
		Node(charPage.transform, "ButtonPrevious", typeof(Button), typeof(PointerEvent));
		Node(charPage.transform, "ButtonNext", typeof(Button), typeof(PointerEvent));
		RestoreOutput(charPage.transform);
		Counters(charPage.transform);
		Nodes(charPage.transform, typeof(Text), "TextName", "TextLocked", "TextUnlocked", "TextSelected");
		CharPage page = charPage.GetComponent<CharPage>();
		page.effectBlink = Node(charPage.transform, "EffectBlink", typeof(SpriteRenderer));
		// While inactive, Find and show skip it and its components do not step, until
		// SetActive(true) wakes it.
		page.effectBlink.SetActive(false);
		page.charPreviewPrefab = Prefab("CharPreview", typeof(Image), typeof(CharPreview), typeof(CanvasGroup), typeof(UITween));
		page.charPreviewPrefab.GetComponent<CharPreview>().sprites = Sprites("Char", 21);
		page.charPreviewPrefab.GetComponent<CharPreview>().lockedSprites = Sprites("CharLocked", 21);
		page.premiumPagePrefab = Prefab("PremiumPage");
		Nodes(page.premiumPagePrefab.transform, typeof(Button), "ButtonBuy", "ButtonClose");
		page.premiumUnlockedPagePrefab = Prefab("PremiumUnlockedPage");
		Node(page.premiumUnlockedPagePrefab.transform, "ButtonClose", typeof(Button));
		gameplay.charPagePrefab = charPage;

		gameplay.luckyChancePagePrefab = Prefab("LuckyChancePage", typeof(LuckyChancePage));
		Nodes(gameplay.luckyChancePagePrefab.transform, typeof(Button), "ButtonDoubleReward", "ButtonAccept");
		Node(gameplay.luckyChancePagePrefab.transform, "TextReward", typeof(Text));
		gameplay.removeAdsPagePrefab = Prefab("RemoveAdsPage");
		Nodes(gameplay.removeAdsPagePrefab.transform, typeof(Button), "ButtonPurchase", "ButtonRestore", "ButtonClose");
		RestoreOutput(gameplay.removeAdsPagePrefab.transform);

		GameObject demo = Prefab("Demo", typeof(Demo));
		Demo demoScript = demo.GetComponent<Demo>();
		demoScript.dotPrefab = gameplay.dotPrefab;
		demoScript.iconFinger = Sprited(demo.transform, "IconFinger", 2, typeof(SpriteRenderer)).transform;
		demoScript.pointerCircle = Node(demo.transform, "PointerCircle", typeof(SpriteRenderer)).transform;
		// The demo's chick is a child of the Demo prefab, so Instantiate points this field at the
		// copy's own chick.
		demoScript.chick = Chick(demo.transform, "Chick1").GetComponent<Chick>();
		gameplay.demoPrefab = demo;
	}
}
