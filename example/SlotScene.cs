/*
 * Builds a playable slot-machine scene in code for the tests and the example to load. The
 * constructor creates the Player object, carrying UserData and its coin, level and experience
 * read-outs, and the SlotMachine object, carrying a camera, audio and a VegasSlots with every
 * field filled. It then adds the pay lines, buttons, displays, the bonus pick game and the banner
 * images. The static helpers create named GameObjects and blank placeholder assets. Engine.Reset
 * must run before any GameObject is made, because each new GameObject adds itself to
 * Engine.objects; callers may still change fields such as iconInfo before Engine.Load.
 */
using System.Linq;
using UnityEngine;

// The slot scene, built in code as Unity deserialises a scene: every serialised field set, arrays empty rather than null,
// blank placeholder art named so that the read-out can name it. Engine.Load() then loads it.
public class SlotScene
{
	public VegasSlots slots;
	public UserData user;

	/// <summary>
	/// Each name becomes one AudioInfo, in this order, through Sound at the slots.audioInfo
	/// assignment below.
	/// </summary>
	static readonly string[] audioNames = { "spin", "reelstop", "scatter", "bonusword", "bonusstart", "bonusmusic", "pick", "music", "bonusend" };
	/// <summary>
	/// One entry per pay line, giving the row (0, 1 or 2) on each of the five reels; for example
	/// {0,1,2,1,0} is a V across the reels. The nine entries give the nine lines that the tests see
	/// as the starting LineCount.
	/// </summary>
	static readonly int[][] lineRows = {
		new[] {1,1,1,1,1}, new[] {0,0,0,0,0}, new[] {2,2,2,2,2}, new[] {0,1,2,1,0}, new[] {2,1,0,1,2},
		new[] {0,0,1,2,2}, new[] {2,2,1,0,0}, new[] {1,0,0,0,1}, new[] {1,2,2,2,1}
	};

	public SlotScene() {
		// Tests build a new scene for each Start, so the objects, coroutines and time of the
		// previous scene must be dropped first, or Find and FindWithTag could return stale
		// objects.
		Engine.Reset();

		GameObject player = Make("Player", new Vector3(-5, 3.5f, 0), null);
		player.tag = "Player";
		player.AddComponent<AudioSource>();
		user = player.AddComponent<UserData>();
		user.coinText = Text("CoinText", player);
		user.levelText = Text("LevelText", player);
		user.expText = Text("ExpText", player);
		// Make sets the world position before parenting, and the parent setter keeps that world
		// position, so the bar stays at (0, 3.5) and gets a local offset of (5, 0) from the player
		// at (-5, 3.5).
		user.expBar = Make("ExpBar", new Vector3(0, 3.5f, 0), player).AddComponent<SpriteRenderer>();
		user.expBar.sprite = Art("expbar");
		user.audioInfo = new[] { Sound("coin") };

		GameObject machine = Make("SlotMachine", new Vector3(0, 0, -10), null);
		machine.AddComponent<Camera>().orthographicSize = 4;
		machine.AddComponent<AudioSource>();
		slots = machine.AddComponent<VegasSlots>();
		slots.coinShower = Make("CoinShower", new Vector3(), null).AddComponent<ParticleSystem>();
		slots.specialAudio = Make("SpecialAudio", new Vector3(), null).AddComponent<AudioSource>();
		slots.scatterObject = Make("Scatter", new Vector3(0, 3.2f, 0), null);
		slots.scatterTopicObject = Text("ScatterTopic", slots.scatterObject);
		slots.scatterCountObject = Text("ScatterCount", slots.scatterObject);
		slots.tutorialObject = Make("Tutorial", new Vector3(), null);
		slots.payTableImage = Image("paytable", 800, 640);
		slots.payoutOrder = PayoutOrder.fromLeft;
		// Left empty here; once the scene is loaded and has run a frame, the tests find five
		// reels.
		slots.reelInfo = new ReelInfo[0];
		slots.iconsPerReel = 20;
		slots.iconsPerReelDifference = 3;
		slots.iconSize = 1.5f;
		slots.spinSpeed = 100;
		slots.reboundAmount = 1;
		slots.reboundSpeed = 10;
		slots.scatterSize = 3;
		slots.maxBet = 10;

		// The last four numbers go to xTwo through xFive, the payouts for two to five in a row;
		// Bell's five-in-a-row payout of 150 per line gives the test's 1350 over nine lines at a
		// bet of 1.
		IconInfo bell = Icon("Bell", IconInfo.IconType.NORMAL, IconInfo.Frequency.Common, 0, 15, 50, 150);
		// The animation starts with Bell's own sprite, followed by Bell-1 and Bell-2, which the
		// win test looks for by the "Bell-" prefix.
		bell.spriteAnimation = new[] { bell.sprite, Art("Bell-1"), Art("Bell-2") };
		// Cherry is the only icon with a two-in-a-row payout (2). Tests pick icons from this array
		// by Name, so the names must stay unique.
		slots.iconInfo = new[] {
			Icon("Cherry", IconInfo.IconType.NORMAL, IconInfo.Frequency.MostCommon, 2, 10, 25, 100), bell,
			Icon("Seven", IconInfo.IconType.NORMAL, IconInfo.Frequency.LessCommon, 0, 25, 100, 250),
			Icon("Wild", IconInfo.IconType.WILD, IconInfo.Frequency.Rare, 0, 50, 200, 500),
			Icon("Bonus", IconInfo.IconType.BONUS, IconInfo.Frequency.Rare, 0, 0, 0, 0),
			Icon("Scatter", IconInfo.IconType.SCATTER, IconInfo.Frequency.Rare, 0, 0, 0, 0)
		};
		slots.audioInfo = audioNames.Select(Sound).ToArray();

		// The pay lines' objects, made as the designer makes them in the editor.
		for (int i = 0; i < lineRows.Length; i++)
			slots.GenerateNewLine();
		// LinesInfo is created only after the GenerateNewLine loop, because lineParent below takes
		// child i of slots.lines.
		slots.linesInfo = new LinesInfo { lineBlock = Image("lineBlock", 30, 20), lineShader = new Shader { name = "line" }, lineWidth = 0.05f };
		slots.linesInfo.lineInfo = lineRows.Select((rows, i) => new LineInfo {
			LineNumbers = new LineNumbersInfo { firstReel = (LineNumbersInfo.slot)rows[0], secondReel = (LineNumbersInfo.slot)rows[1], thirdReel = (LineNumbersInfo.slot)rows[2], forthReel = (LineNumbersInfo.slot)rows[3], fifthReel = (LineNumbersInfo.slot)rows[4] },
			lineBoxPosition = i < 5 ? new Vector3(-4.8f, 2 - i, 0) : new Vector3(4.8f, 6.5f - i, 0),
			lineParent = slots.lines.transform.GetChild(i).gameObject,
			thisColor = new Color(i % 3 / 2f, i % 2, 1 - i / 8f),
			lineNumbers = new int[0],
			winningIconIDs = new int[0]
		}).ToArray();

		// The buttons, in ButtonInfo.FunctionType's order; no code handles Settings, Rateapp, Moreapp and Leader, so they have no sprite.
		slots.spriteSpin = Art("spin");
		slots.spriteStop = Art("stop");
		// There is one ButtonInfo per enum value, in declared order; the tests address buttons by
		// index, such as buttonInfo[0] for Spin.
		slots.buttonInfo = System.Enum.GetValues(typeof(ButtonInfo.FunctionType)).Cast<ButtonInfo.FunctionType>().Select(type => new ButtonInfo { functionType = type }).ToArray();
		// column places the main buttons one unit apart along y = -3.4, starting at x = -6; choice
		// places the auto-spin choices along y = 3.4, starting at x = 3.
		int column = 0, choice = 0;
		foreach (ButtonInfo button in slots.buttonInfo) {
			string type = button.functionType.ToString();
			if (type == "Settings" || type == "Rateapp" || type == "Moreapp" || type == "Leader")
				continue;
			// Matches the count choices such as AutoSpin20, but not the AutoSpin button that opens
			// them.
			bool isChoice = type.StartsWith("AutoSpin") && type != "AutoSpin";
			button.sprite = Make(type, isChoice ? new Vector3(3 + choice++, 3.4f, 0) : new Vector3(-6 + column++, -3.4f, 0), null);
			// Spin shares the spriteSpin instance, so the game can swap its sprite between
			// spriteSpin and spriteStop, which the tests check by name.
			button.sprite.AddComponent<SpriteRenderer>().sprite = type == "Spin" ? slots.spriteSpin : Art(type);
			// A size of 0.9 leaves a 0.1 gap between buttons placed one unit apart.
			button.sprite.AddComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 1);
			// The choices start hidden; in the tests, clicking AutoSpin shows them.
			button.sprite.SetActive(!isChoice);
		}
		// There is one display per DisplayInfo.FunctionType, each an unparented TextMesh named
		// after its type.
		slots.displayInfo = System.Enum.GetValues(typeof(DisplayInfo.FunctionType)).Cast<DisplayInfo.FunctionType>()
			.Select(type => new DisplayInfo { functionType = type, textObject = Text(type.ToString(), null) }).ToArray();

		BonusInfo bonus = slots.bonusInfo = new BonusInfo();
		// Everything for the bonus game sits around x = 100, away from the reels, and is seen
		// through BonusCamera, which is placed at the same x.
		bonus.bonusText = Make("BonusWord", new Vector3(100, 0, 0), null);
		bonus.bonusText.AddComponent<Animation>().clips.Add("ShowBonusWord");
		bonus.bonusBackground = Make("BonusBackground", new Vector3(100, 0, 1), null);
		bonus.bonusBackground.AddComponent<Animation>().clips.AddRange(new[] { "BonusStart", "BonusEnd" });
		bonus.bonusBackground.AddComponent<AudioSource>();
		bonus.bonusInfoParent = Make("BonusInfo", new Vector3(100, 3.5f, 0), null);
		bonus.bonusAmountText = Text("PicksLeft", bonus.bonusInfoParent);
		GameObject bonusCamera = Make("BonusCamera", new Vector3(100, 0, -10), null);
		bonus.bonusCamera = bonusCamera.AddComponent<Camera>();
		bonus.bonusCamera.orthographicSize = 4;
		bonusCamera.AddComponent<AudioSource>();
		bonus.bonusItemInfo = Enumerable.Range(0, 9).Select(i => {
			// This makes a 3 by 3 grid: x = 98 + (i % 3) * 2 gives 98, 100 or 102, and y = 2 - (i
			// / 3) * 2 with integer division gives 2, 0 or -2; item 4, for example, sits at (100,
			// 0).
			GameObject item = Make("Item " + i, new Vector3(98 + i % 3 * 2, 2 - i / 3 * 2, 0), null);
			item.tag = "Item";
			SpriteRenderer chest = item.AddComponent<SpriteRenderer>();
			chest.sprite = Art("chest");
			// Each chest starts unseen, and its collider starts disabled, so it cannot be clicked.
			chest.enabled = false;
			item.AddComponent<BoxCollider>().enabled = false;
			item.AddComponent<BonusObjectValue>();
			return new BonusItemInfo { @object = item };
		}).ToArray();
		// Nine prizes for nine items; the bonus test expects the items' values to be these amounts
		// times the bet.
		bonus.winningAmounts = new float[] { 1, 2, 3, 5, 8, 10, 15, 20, 25 };
		SpriteRenderer frame = Make("SlotFrame", new Vector3(0, 0, 1), null).AddComponent<SpriteRenderer>();
		frame.sprite = Art("frame");
		bonus.fadeObjects = new[] { frame };

		slots.bonusFontStyle = new GUIStyle();
		slots.slotSkin = new GUISkin();
		slots.levelupImage = Image("levelup", 600, 200);
		slots.bigwinImage = Image("bigwin", 600, 200);
		slots.bonusImage = Image("bonus", 600, 200);
		slots.sunrayAniImage = Image("sunray", 1024, 256);
		slots.bonusPriceImage = Image("bonusprice", 300, 60);
		// The slot machine's Anim and LoadingAnim are not set here: VegasSlots.Start finds these two objects by name.
		foreach (string name in new[] { "SunrayAnim", "LoadingAnim" }) {
			GameObject anim = Make(name, new Vector3(0, 0, 2), null);
			// AnimatedTextureUV.Update reads renderer every frame, so each of these objects needs
			// the Renderer component.
			anim.AddComponent<Renderer>();
			anim.AddComponent<AnimatedTextureUV>();
		}
	}

	/// <summary>
	/// The position given is a world position even when a parent is passed, because it is set
	/// before parenting and the parent setter keeps world positions.
	/// </summary>
	static GameObject Make(string name, Vector3 position, GameObject parent) {
		GameObject go = new GameObject();
		go.name = name;
		go.transform.position = position;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static TextMesh Text(string name, GameObject parent) { return Make(name, new Vector3(), parent).AddComponent<TextMesh>(); }
	/// <summary>
	/// A blank one-by-one sprite; only its name identifies it, in the read-out and in the tests'
	/// checks of sprite names.
	/// </summary>
	static Sprite Art(string name) { return new Sprite { name = name, size = new Vector2(1, 1) }; }
	static Texture2D Image(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }
	/// <summary>
	/// The clip gets the same name as its AudioInfo, at full volume.
	/// </summary>
	static AudioInfo Sound(string name) { return new AudioInfo { clipName = name, audioVolume = 1, audioClip = new AudioClip { name = name } }; }

	/// <summary>
	/// Every icon starts with an empty animation and 0.1 frames per second; only Bell is given
	/// frames afterwards.
	/// </summary>
	static IconInfo Icon(string name, IconInfo.IconType type, IconInfo.Frequency frequency, float two, float three, float four, float five) {
		return new IconInfo { Name = name, sprite = Art(name), spriteAnimation = new Sprite[0], animatedFramesPerSecond = 0.1f, iconType = type, frequency = frequency, xTwo = two, xThree = three, xFour = four, xFive = five };
	}
}
