/*
 * Plays the slot scene through xUnit tests. Each test builds a new SlotScene, can narrow the icons
 * so the outcomes are fixed, seeds Random, loads the scene and runs one frame. It then drives the
 * game with Program.Do commands and engine frames, and checks VegasSlots and UserData fields, the
 * display texts and what GUI recorded in the last frame. Each test instance points PlayerPrefs at
 * its own temporary file and deletes it afterwards. Tests run one at a time, because the engine
 * state and the environment variable are shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's slot scene as a player does: the example's commands, and frames.
public class SlotTests : IDisposable
{
	/// <summary>
	/// xUnit creates a new instance for each test, so each test gets a fresh prefs path and no
	/// saved progress carries over between tests.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "vegas-slots-" + Guid.NewGuid() + ".prefs");
	SlotScene scene;
	VegasSlots slots { get { return scene.slots; } }
	UserData user { get { return scene.user; } }

	public SlotTests() {
		// PlayerPrefs reads this variable on every access, so every save and load in this test
		// goes to the temporary file.
		Environment.SetEnvironmentVariable("VEGAS_SLOTS_PREFS", prefs);
	}

	public void Dispose() {
		File.Delete(prefs);
	}

	// Starts the game; with icon names given, only those icons land (one icon makes every face that icon).
	void Start(params string[] icons) {
		scene = new SlotScene();
		if (icons.Length > 0)
			slots.iconInfo = icons.Select(name => slots.iconInfo.First(icon => icon.Name == name)).ToArray();
		// Seeded after the scene is built and before it loads, so every spin sequence repeats from
		// run to run.
		UnityEngine.Random.seed = 7;
		Engine.Load();
		// One frame runs Start, the first Update and OnGUI, so the displays and GUI.drawn show the
		// first screen.
		Engine.Frame();
	}

	void Do(params string[] commands) {
		foreach (string command in commands)
			Program.Do(scene, command);
	}

	void Spin() {
		Do("click Spin");
		while (slots.spinning)
			Engine.Frame();
	}

	string Display(DisplayInfo.FunctionType type) { return slots.displayInfo.First(d => d.functionType == type).textObject.text; }
	/// <summary>
	/// Row 0 is the last entry of each reel's slotOrder, and row 1 is the one before it; the ID
	/// indexes into iconInfo.
	/// </summary>
	string[] Row(int row) { return slots.reelInfo.Select(r => slots.iconInfo[r.slotOrder[r.slotOrder.Length - 1 - row].ID].Name).ToArray(); }
	/// <summary>
	/// GUI.drawn is cleared at each frame's OnGUI, so this checks only what was drawn in the most
	/// recent frame.
	/// </summary>
	bool Drawn(string what) { return GUI.drawn.Contains(what); }

	[Fact]
	public void StartShowsTheSlotScreenAndTheTutorialOnlyTheFirstTime() {
		Start();
		Assert.Equal(1000f.ToString("n2"), user.coinText.text);
		Assert.Equal("1", user.levelText.text);
		Assert.Equal(0f.ToString("n0") + " / " + 1000f.ToString("n0"), user.expText.text);
		Assert.True(slots.tutorialObject.activeSelf);
		Assert.Equal(new[] { "9", "1", "9" }, new[] { Display(DisplayInfo.FunctionType.LineCount), Display(DisplayInfo.FunctionType.BetAmount), Display(DisplayInfo.FunctionType.TotalBet) });
		Assert.Equal(5, slots.reelInfo.Length);
		Assert.Equal(slots.linesInfo.lineInfo[3].thisColor, slots.linesInfo.lineInfo[3].lineParent.renderer.sharedMaterial.color);
		Assert.True(Drawn("[lineBlock]") && Drawn("9"));
		Assert.True(slots.bonusInfo.bonusBackground.audio.isPlaying);
		// The second Start reads the prefs file written by the first, so the tutorial stays
		// hidden.
		Start();
		Assert.False(slots.tutorialObject.activeSelf);
	}

	[Fact]
	public void SpinTakesTheTotalBetStopsTheReelsInTurnAndPaysTheWin() {
		Start("Bell");
		Do("click Spin", "click Spin");
		// 9 lines at a bet of 1 cost 9 coins, and the second click takes nothing more.
		Assert.Equal(991, user.coins);
		Assert.Equal(9, user.experience);
		while (slots.reelInfo[0].spinning)
			Engine.Frame();
		Assert.True(slots.reelInfo[4].spinning);
		while (slots.spinning)
			Engine.Frame();
		// All Bells on 9 lines: 9 × 150 × 1 = 1350.
		Assert.Equal("1350", Display(DisplayInfo.FunctionType.TotalWin));
		Engine.Run(0.2f);
		Assert.True(slots.coinShower.enableEmission && user.audio.isPlaying);
		Assert.StartsWith("Bell-", slots.reelInfo[2].slotOrder.Last().sprite.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains(slots.linesInfo.lineInfo, line => line.lineParent.activeSelf);
		Engine.Run(40);
		// 991 + 1350 = 2341 coins, once the coin display has counted up.
		Assert.Equal(2341f.ToString("n2"), user.coinText.text);
		Assert.False(slots.coinShower.enableEmission);
	}

	[Fact]
	public void LinesWrapRoundAndShowTheLinesInPlay() {
		Start();
		Do("click IncreaseLines");
		Assert.Equal("1", Display(DisplayInfo.FunctionType.LineCount));
		// From 9 lines, one increase wraps round to 1, so only the first line shows.
		Assert.Equal(new[] { true, false }, slots.linesInfo.lineInfo.Take(2).Select(l => l.lineParent.activeSelf));
		Do("click DecreaseLines", "click DecreaseLines");
		// Starting from 1 line, the first decrease wraps to 9 and the second gives 8; the total
		// bet is then 8 × 1.
		Assert.Equal("8", Display(DisplayInfo.FunctionType.LineCount));
		Assert.Equal("8", Display(DisplayInfo.FunctionType.TotalBet));
	}

	[Fact]
	public void BetWrapsRoundThroughMaxBetAndTheTotalBetFollows() {
		Start();
		Do("click DecreaseBet", "click DecreaseBet", "click DecreaseBet", "click DecreaseBet");
		// Three decreases reach the lowest bet of 0.1 (as the last test also shows), and a fourth
		// wraps round to 50.
		Assert.Equal("50", Display(DisplayInfo.FunctionType.BetAmount));
		Do("click IncreaseBet");
		Assert.Equal("0.1", Display(DisplayInfo.FunctionType.BetAmount));
		Assert.Equal((9 * 0.1f).ToString(), Display(DisplayInfo.FunctionType.TotalBet));
	}

	[Fact]
	public void MaxBetPlaysAllLinesAtTheMaxBet() {
		Start();
		Do("click IncreaseLines", "click MaxBet");
		Assert.True(slots.spinning);
		Assert.Equal(new[] { "9", "50" }, new[] { Display(DisplayInfo.FunctionType.LineCount), Display(DisplayInfo.FunctionType.BetAmount) });
		// MaxBet spins at once with 9 lines at 50 each: 1000 - 450 = 550.
		Assert.Equal(550, user.coins);
	}

	[Fact]
	public void PayTableOpensAndItsXClosesIt() {
		Start();
		Do("click PayTable");
		Assert.True(Drawn("[paytable]"));
		// GUI.Button records its centre with y measured up from the bottom of the screen, so
		// pressing at those numbers lands inside the X button.
		Match x = Regex.Match(string.Join(" ", GUI.drawn), @"button\(X at ([\d.]+) ([\d.]+)\)");
		Do("press " + x.Groups[1] + " " + x.Groups[2]);
		Assert.False(Drawn("[paytable]"));
	}

	[Fact]
	public void AutoSpinPlaysTheChosenSpinsTwoSecondsApartUntilStopped() {
		Start("Seven");
		Do("click AutoSpin");
		// In ButtonInfo.FunctionType's order, indexes 11 and 13 are auto-spin choices.
		Assert.True(slots.buttonInfo[11].sprite.activeSelf && slots.buttonInfo[13].sprite.activeSelf);
		Do("click IncreaseLines", "click AutoSpin20");
		Engine.Frame();
		Assert.False(slots.buttonInfo[12].sprite.activeSelf);
		Assert.True(slots.spinning);
		// Choosing 20 starts the first spin at once, leaving 19.
		Assert.Equal("autospin 19", slots.scatterTopicObject.text + " " + slots.scatterCountObject.text);
		Assert.Equal("9", Display(DisplayInfo.FunctionType.LineCount));
		Assert.Equal("stop", slots.buttonInfo[0].sprite.GetComponent<SpriteRenderer>().sprite.name);
		while (slots.spinning)
			Engine.Frame();
		// The next spin is due two seconds after the reels stop: at 1.9 seconds it has not
		// started, and by 2.1 seconds it has.
		Engine.Run(1.9f);
		Assert.False(slots.spinning);
		Engine.Run(0.2f);
		Assert.True(slots.spinning);
		Do("click Spin");
		Assert.False(slots.scatterObject.activeSelf);
		Assert.Equal("spin", slots.buttonInfo[0].sprite.GetComponent<SpriteRenderer>().sprite.name);
		Engine.Run(10);
		// Two paid spins of 9 lines at a bet of 1, each paying 9 × 250 for all Sevens: 1000 - 18 +
		// 4500.
		Assert.Equal(1000 - 2 * 9 + 2 * 9 * 250, user.coins);
	}

	[Fact]
	public void ThreeOrMoreScattersGiveFreeSpinsPlayedByThemselvesAtNoCost() {
		Start("Scatter");
		Spin();
		Assert.Equal("free spins 195", slots.scatterTopicObject.text + " " + slots.scatterCountObject.text);
		Engine.Run(2.1f);
		Assert.True(slots.spinning);
		Assert.Equal("194", slots.scatterCountObject.text);
		// Only the first, paid spin cost 9 coins; the free spin took nothing.
		Assert.Equal(991, user.coins);
	}

	[Fact]
	public void BonusIconsOnALineStartThePickGameAndCreditItsPrizesTimesTheBet() {
		Start("Bonus");
		// Raises the bet from 1 to 2, so the prizes double and the spin costs 9 × 2 = 18.
		Do("click IncreaseBet");
		Spin();
		Engine.Run(3.2f);
		Assert.False(slots.reelInfo[0].reel.activeSelf);
		Assert.Equal("5", slots.bonusInfo.bonusAmountText.text);
		BonusObjectValue[] items = slots.bonusInfo.bonusItemInfo.Select(i => i.@object.GetComponent<BonusObjectValue>()).ToArray();
		Assert.Equal(slots.bonusInfo.winningAmounts.Select(a => a * 2).OrderBy(a => a), items.Select(i => i.Value).OrderBy(v => v));
		for (int i = 0; i < 5; i++)
			Do("pick " + i);
		Assert.Equal("0", slots.bonusInfo.bonusAmountText.text);
		Assert.Equal(5, items.Count(i => i.displayValue));
		Engine.Run(1.1f);
		Assert.All(items, i => Assert.True(i.displayValue));
		float total = items.Take(5).Sum(i => i.Value);
		Engine.Run(7);
		Assert.True(Drawn("[bonus]") && Drawn("box(" + total + ")"));
		Assert.True(slots.reelInfo[0].reel.activeSelf);
		// The player is paid the values of items 0 to 4, the five that were picked.
		Assert.Equal(1000 - 18 + total, user.coins);
	}

	[Fact]
	public void BigWinShowsItsBannerWithTheAmountForFiveSeconds() {
		Start("Cherry");
		Spin();
		Engine.Frame();
		// All Cherries on 9 lines: 9 × 100 × 1 = 900.
		Assert.True(Drawn("[bigwin]") && Drawn("box(900)"));
		Assert.True(slots.Anim.renderer.enabled);
		Engine.Run(5.1f);
		Assert.False(Drawn("[bigwin]"));
		Assert.False(slots.Anim.renderer.enabled);
	}

	[Fact]
	public void LevelUpDoublesTheGoalCreditsFiveHundredAndShowsItsBannerForSevenSeconds() {
		Start();
		// Writes the saved experience that the next Start loads; the spin's 9 experience points
		// then take it from 995 to 1004, past the goal of 1000.
		PlayerPrefs.SetFloat("Experience", 995);
		Start("Seven");
		// Setting Seven's five-in-a-row payout to 0 keeps the spin's win out of the coin count,
		// leaving 1000 - 9 + 500.
		slots.iconInfo[0].xFive = 0;
		Do("click Spin");
		Assert.Equal(2, user.level);
		Assert.Equal(2000, user.experienceToLevel);
		Assert.Equal(1000 - 9 + 500, user.coins);
		Assert.True(Drawn("[levelup]"));
		Engine.Run(7);
		Assert.False(Drawn("[levelup]"));
	}

	[Fact]
	public void LobbyEscapeAndBuyCoinsAskForTheirScenes() {
		Start();
		Do("click Lobby");
		Assert.Equal("Lobby", Application.loadedLevelName);
		// Every button that has a sprite is tinted gray while the next scene loads.
		Assert.All(slots.buttonInfo.Where(b => b.sprite != null), b => Assert.Equal(Color.gray, b.sprite.GetComponent<SpriteRenderer>().material.color));
		Assert.True(slots.LoadingAnim.renderer.enabled);
		Do("click BuyCoins");
		Assert.Equal("buycoin1", Application.loadedLevelName);
		Do("key Escape");
		Assert.Equal("Lobby", Application.loadedLevelName);
	}

	[Fact]
	public void ProgressIsSavedAndComesBackOnTheNextStart() {
		Start("Seven");
		Spin();
		Start();
		// 1000 - 9 + 9 × 250 = 3241, both as loaded coins and as the saved MAX_COINS.
		Assert.Equal(1000 - 9 + 9 * 250, user.coins);
		Assert.Equal(user.coins, PlayerPrefs.GetFloat("MAX_COINS"));
		Assert.Equal(9, user.experience);
	}

	[Fact]
	public void CreateLineMakesANewPayLineWithFiveSegments() {
		Start();
		Do("createline");
		// The nine lines in the scene are children 0 to 8, so the new line is child 9.
		Transform line = slots.lines.transform.GetChild(9);
		Assert.Equal("NewLine", line.gameObject.name);
		Assert.Equal(5, line.childCount);
		Assert.All(Enumerable.Range(0, 5), i => Assert.NotNull(line.GetChild(i).GetComponent<LineRenderer>()));
	}

	[Fact]
	public void PayoutFromTheRightCountsFromTheFifthReel() {
		Start("Cherry", "Seven");
		slots.payoutOrder = PayoutOrder.fromRight;
		Do("click IncreaseLines");
		bool seen = false;
		// Spins up to 60 times until the wanted row turns up; the fixed seed makes the search
		// repeat exactly.
		for (int i = 0; i < 60 && !seen; i++) {
			Spin();
			string[] row = Row(1);
			// With one line played, the line is row 1. Counting from the right gives three
			// Cherries, paying xThree = 10 at a bet of 1.
			if (row[1] == "Seven" && row.Skip(2).All(icon => icon == "Cherry")) {
				seen = true;
				Assert.Equal("10", Display(DisplayInfo.FunctionType.TotalWin));
			}
		}
		Assert.True(seen);
	}

	[Fact]
	public void APairPaysOnlyWhenTheFirstTwoIconsMatch() {
		Start("Cherry", "Seven");
		Do("click IncreaseLines");
		bool pair = false, single = false;
		for (int i = 0; i < 60 && !(pair && single); i++) {
			Spin();
			string[] row = Row(1);
			if (row[0] != "Cherry")
				continue;
			// Cherry then Seven gives only one matching icon from the left, so nothing is paid;
			// Cherry, Cherry then Seven pays Cherry's xTwo of 2.
			if (row[1] == "Seven") {
				single = true;
				Assert.Equal("", Display(DisplayInfo.FunctionType.TotalWin));
			} else if (row[2] == "Seven") {
				pair = true;
				Assert.Equal("2", Display(DisplayInfo.FunctionType.TotalWin));
			}
		}
		Assert.True(pair && single);
	}

	[Fact]
	public void AWildStandsInForAPlainIcon() {
		Start("Cherry", "Wild");
		Spin();
		Assert.Contains("Wild", Row(0).Concat(Row(1)).Concat(Row(2)));
		// 900 is 9 lines × Cherry's five-in-a-row payout of 100, as if every Wild were a Cherry.
		Assert.Equal("900", Display(DisplayInfo.FunctionType.TotalWin));
	}

	[Fact]
	public void TheLastIconOfIconInfoLands() {
		Start("Cherry", "Bell");
		// Bell is the last of the two icons left in iconInfo.
		Assert.Contains("Bell", Row(0).Concat(Row(1)).Concat(Row(2)));
	}

	[Fact]
	public void ASpinIsRefusedWithNothingTakenWhenTheCoinsAreShort() {
		Start("Seven");
		// With Seven paying nothing, each MaxBet costs 450: 1000 → 550 → 100, and the third is
		// refused because 100 is less than 450.
		slots.iconInfo[0].xFive = 0;
		Do("click MaxBet");
		Engine.Run(3);
		Do("click MaxBet");
		Engine.Run(3);
		Do("click MaxBet");
		Assert.False(slots.spinning);
		Assert.Equal(100, user.coins);
	}

	[Fact]
	public void TheCoinDisplayCountsUpAtTheLowestBet() {
		Start("Cherry");
		// Three decreases take the bet to 0.1: 9 lines cost 0.9, and all Cherries pay 9 × 100 ×
		// 0.1 = 90.
		Do("click DecreaseBet", "click DecreaseBet", "click DecreaseBet");
		Spin();
		Engine.Run(15);
		Assert.Equal(user.coins.ToString("n2"), user.coinText.text);
		// Compared to 3 decimal places, because the amounts are floats.
		Assert.Equal(1000 - 0.9f + 90, user.coins, 3);
	}
}
