/*
 * Main seeds the engine's random generator when --seed N is given, wakes the scene with
 * Engine.Load, runs one frame, then echoes and executes each input line through Do until input
 * ends. Do turns click, press and pick into a screen position, which Press writes into Input
 * before running two frames; Engine.Frame clears that input after the first. Show only reads scene
 * state into text and runs no frame. Every command acts on the one SlotScene built at start, so
 * state carries over from line to line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

// The host's part: loads the slot scene, runs its frames, feeds the mouse and keys, and reads the screen out as text.
// Commands come on standard input, one a line: click NAME, press X Y, pick N, key Escape, wait S, createline, show.
public static class Program
{
	public static void Main(string[] args) {
		SlotScene scene = new SlotScene();
		// The value must follow --seed, or args[seed + 1] throws IndexOutOfRangeException; a value
		// that is not a number throws FormatException.
		int seed = Array.IndexOf(args, "--seed");
		if (seed >= 0)
			UnityEngine.Random.seed = int.Parse(args[seed + 1]);
		// Load runs Awake on every live behaviour before the first frame runs Start and Update.
		Engine.Load();
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Echoing each command keeps it paired with its output in the transcript.
			Console.WriteLine("> " + line);
			Console.Write(Do(scene, line));
		}
	}

	// Runs one command and returns what it prints. An input holds for one frame; one more frame follows it.
	public static string Do(SlotScene scene, string line) {
		// A blank line gives an empty array, so FirstOrDefault yields null and hits case null.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
			case "click":
				// Matches the enum name exactly and takes the first such button; a click with no
				// name throws IndexOutOfRangeException.
				ButtonInfo button = scene.slots.buttonInfo.FirstOrDefault(b => b.functionType.ToString() == words[1]);
				if (button == null || button.sprite == null)
					return "no " + words[1] + " button on the screen\n";
				// The slot camera maps the sprite's world centre to a pixel, and the press ray is
				// cast from that pixel.
				Press(scene.slots.camera.WorldToScreenPoint(button.sprite.transform.position));
				return "";
			case "press":
				Press(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0));
				return "";
			case "pick":
				BonusInfo bonus = scene.slots.bonusInfo;
				// Bonus items are seen through their own camera; an index outside bonusItemInfo
				// throws.
				Press(bonus.bonusCamera.WorldToScreenPoint(bonus.bonusItemInfo[int.Parse(words[1])].@object.transform.position));
				return "";
			case "key":
				// An unknown key name throws ArgumentException; the key is held for one frame, as
				// in Press.
				Input.keyDown = Enum.Parse<KeyCode>(words[1]);
				Engine.Frame();
				Engine.Frame();
				return "";
			case "wait":
				// At a 0.02 s step, wait 1 runs 50 frames.
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				return "";
			case "createline":
				scene.slots.CreateLine();
				Engine.Frame();
				return "";
			case "show":
				return Show(scene);
			case null:
				return "";
		}
		return "unknown command: " + line + "\n";
	}

	static void Press(Vector3 position) {
		// The first frame sees the press and Frame clears it; the second runs with no input, so
		// work that waits one frame after the press is done before the next command.
		Input.mousePosition = position;
		Input.mouseButtonDown = true;
		Engine.Frame();
		Engine.Frame();
	}

	static string Show(SlotScene scene) {
		VegasSlots slots = scene.slots;
		UserData user = scene.user;
		StringBuilder o = new StringBuilder();
		// The bar's x scale is printed as its fill.
		o.AppendLine("coins " + user.coinText.text + " | level " + user.levelText.text + " | experience " + user.expText.text + " | bar " + user.expBar.transform.localScale.x);
		o.AppendLine(string.Join(" | ", slots.displayInfo.Select(d => d.functionType + " " + d.textObject.text)));
		// Only the first reel is checked for visibility.
		if (slots.reelInfo[0].reel.activeInHierarchy)
			o.AppendLine("reels" + (slots.spinning ? " (spinning)" : "") + ": " + string.Join(" | ", slots.reelInfo.Select(reel => {
				float size = reel.slotOrder[0].size.y;
				// Rows are the world y positions +size, 0 and -size, and each picks the nearest
				// symbol: with size 2, the targets are y = 2, 0 and -2.
				return string.Join(" ", new[] { 1, 0, -1 }.Select(row => reel.slotOrder.OrderBy(s => Math.Abs(s.sprite.transform.position.y - row * size)).First().sprite.GetComponent<SpriteRenderer>().sprite.name));
			})));
		else
			o.AppendLine("reels hidden; slot frame alpha " + slots.bonusInfo.fadeObjects[0].color.a);
		LineInfo[] lines = slots.linesInfo.lineInfo;
		// Line numbers are 1-based.
		o.AppendLine("pay lines: " + string.Join(" ", lines.Select((l, i) => (i + 1) + " " + Hex(l.lineParent.renderer.sharedMaterial.color)))
			+ " | shown: " + string.Join(" ", Enumerable.Range(1, lines.Length).Where(i => lines[i - 1].lineParent.activeSelf)));
		if (slots.scatterObject.activeInHierarchy)
			o.AppendLine("banner: " + slots.scatterTopicObject.text + " " + slots.scatterCountObject.text);
		BonusInfo bonus = slots.bonusInfo;
		if (bonus.bonusInfoParent.activeInHierarchy)
			o.AppendLine("bonus: picks left " + bonus.bonusAmountText.text);
		// Prizes are listed once any item reveals its value; the others print as "?".
		if (bonus.bonusItemInfo.Any(i => i.@object.GetComponent<BonusObjectValue>().displayValue))
			o.AppendLine("bonus prizes: " + string.Join(" ", bonus.bonusItemInfo.Select((i, n) => {
				BonusObjectValue value = i.@object.GetComponent<BonusObjectValue>();
				return "item " + n + " " + (value.displayValue ? value.Value.ToString() : "?");
			})));
		o.AppendLine("gui: " + string.Join(" ", GUI.drawn));
		// A button counts as dark only when its material colour equals Color.gray exactly.
		o.AppendLine("dark buttons: " + string.Join(" ", slots.buttonInfo.Where(b => b.sprite != null && b.sprite.GetComponent<SpriteRenderer>().material.color == Color.gray).Select(b => b.functionType)));
		// The Spin label always reports buttonInfo[0].
		o.AppendLine("buttons shown: " + string.Join(" ", slots.buttonInfo.Where(b => b.sprite != null && b.sprite.activeInHierarchy).Select(b => b.functionType)) + " | Spin button sprite " + slots.buttonInfo[0].sprite.GetComponent<SpriteRenderer>().sprite.name);
		o.AppendLine("sunray " + Shown(slots.Anim) + " | loading animation " + Shown(slots.LoadingAnim) + " | coin shower " + (slots.coinShower.enableEmission ? "on" : "off") + " | tutorial " + (slots.tutorialObject.activeSelf ? "shown" : "hidden"));
		o.AppendLine("sounds playing: " + string.Join(" ", new[] { user.audio, bonus.bonusBackground.audio, slots.audio, slots.specialAudio }.Where(a => a.isPlaying).Select(a => a.clip.name)));
		Transform manager = slots.lines.transform;
		Transform last = manager.GetChild(manager.childCount - 1);
		o.AppendLine("scene asked for: " + (Application.loadedLevelName ?? "none") + " | " + slots.lines.name + ": " + manager.childCount + " lines, the last " + last.gameObject.name + " with "
			+ string.Join(", ", Enumerable.Range(0, last.childCount).Select(i => last.GetChild(i)).Where(s => s.GetComponent<LineRenderer>()).Select(s => s.gameObject.name)));
		return o.ToString();
	}

	/// <summary>
	/// Each channel is scaled by 255 and truncated, so 0.5 gives 127, "7F", and gray prints
	/// #7F7F7F; alpha is dropped.
	/// </summary>
	static string Hex(Color c) { return "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)(v * 255)).ToString("X2"))); }

	static string Shown(AnimatedTextureUV anim) {
		Material material = anim.renderer.material;
		// The texture offset shows which animation frame is current.
		return anim.renderer.enabled ? "shown (frame offset " + material.mainTextureOffset.x + ", " + material.mainTextureOffset.y + ")" : "hidden";
	}
}
