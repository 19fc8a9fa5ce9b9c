/*
 * Drives whole games through PlayScene: Start wipes the shared static engine state, sizes the
 * screen, seeds the generator, builds the PlayGame scene and lets it settle, and later steps tap
 * cells or buttons and run frames. Board state is read back from the active children of
 * parentPikachu, turned into grid cells through PlayScene.Distance. Every check rests on static
 * singletons and the Engine print log, which is why Start resets them and parallel runs are off
 * for the assembly. Pair and the CheckCanEat rule supply a joinable pair, so play needs no fixed
 * layout.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, through the PlayGame scene that the start builds, its frames and taps.</summary>
public class GameTests
{
	/// <summary>
	/// Reset must come first so that singletons and printed lines from the previous test are gone.
	/// The width and seed are set before Build so the layout and tile types it creates depend on
	/// them and repeat run to run.
	/// </summary>
	public static void Start(int typePlay = 1, int seed = 1, int width = 720)
	{
		Engine.Reset();
		Screen.width = width;
		UnityEngine.Random.InitState(seed);
		PlayScene.Build(typePlay);
		PlayScene.Run(PlayScene.settle);
	}

	/// <summary>
	/// Taken tiles are only deactivated, so activeSelf separates the live board from them; the list
	/// follows child order.
	/// </summary>
	public static List<GameObject> Tiles()
	{
		Transform parent = GameController.instan.parentPikachu.transform;
		return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Select(t => t.gameObject).Where(o => o.activeSelf).ToList();
	}

	/// <summary>
	/// Rounding turns a local position back into a cell: y = 3 × Distance.y gives row 3, and small
	/// float error in the position still rounds to the same cell.
	/// </summary>
	public static (int r, int c) Pos(GameObject tile)
	{
		return (Mathf.RoundToInt(tile.transform.localPosition.y / PlayScene.Distance.y), Mathf.RoundToInt(tile.transform.localPosition.x / PlayScene.Distance.x));
	}

	/// <summary>
	/// The tap goes to the tile's cell, not to its object, so it also works after tiles shift.
	/// </summary>
	public static void TapTile(GameObject tile, float wait = PlayScene.settle)
	{
		PlayScene.TapCell(Pos(tile).r, Pos(tile).c, wait);
	}

	/// <summary>
	/// Tries every ordered pair of distinct live tiles and returns the first joinable one; First
	/// throws when the board has none.
	/// </summary>
	public static GameObject[] Pair()
	{
		List<GameObject> tiles = Tiles();
		return (from a in tiles from b in tiles
				where a != b && CreatMap.instan.CheckCanEat(a, b, GameController.instan.parentPikachu) != null
				select new[] { a, b }).First();
	}

	/// <summary>
	/// bgPikachu[1] is the background of the selected tile; an unselected one shows bgPikachu[0].
	/// </summary>
	static bool Selected(GameObject tile) { return tile.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite == PlayScene.bgPikachu[1]; }
	/// <summary>
	/// Any tint other than white counts, which is how a hint marks its pair.
	/// </summary>
	static bool Coloured(GameObject tile) { return !tile.GetComponent<SpriteRenderer>().color.Equals(Color.white); }
	/// <summary>
	/// Buttons are found by name and tapped at their world position, like a finger would.
	/// </summary>
	static void Tap(string button, float wait = PlayScene.settle) { PlayScene.Tap(GameObject.Find(button).transform.position, wait); }

	[Fact]
	public void Start_BuildsBoardOfPairsInsideEmptyRingSizedToScreen()
	{
		// At width 360 the 24 tiles fill rows 1 to 6 and columns 1 to 4, leaving the ring of cells
		// around them empty. Every type appears an even number of times.
		Start(width: 360);
		List<GameObject> tiles = Tiles();
		Assert.Equal(24, tiles.Count);
		Assert.All(tiles, t => Assert.InRange(Pos(t).r, 1, 6));
		Assert.All(tiles, t => Assert.InRange(Pos(t).c, 1, 4));
		Assert.All(tiles.GroupBy(t => t.name), g => Assert.True(g.Count() % 2 == 0));
		Assert.Equal(0.584f, PlayScene.Distance.x, 3);
		Assert.Equal(1.2f, tiles[0].transform.localScale.x, 3);
	}

	[Fact]
	public void Match_PlaysSoundShowsAndHidesPathTakesPairAndScores()
	{
		Start();
		PlayScene.Run(SpecialParameters.timeEatCombo);
		GameObject[] pair = Pair();
		TapTile(pair[0]);
		// The short wait keeps the path lines on screen for the check; the settle afterwards hides
		// them again.
		TapTile(pair[1], 0.1f);
		List<SpriteRenderer> lines = Enumerable.Range(0, GameController.instan.parentWay.transform.childCount)
			.Select(i => GameController.instan.parentWay.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>()).ToList();
		Assert.Contains(lines, l => l.enabled);
		Assert.Contains("sound: clip_ChoseRightPikachu", Engine.printed);
		Assert.False(pair[0].activeSelf || pair[1].activeSelf);
		Assert.Equal("10", PlayScene.score.text);
		PlayScene.Run(PlayScene.settle);
		Assert.DoesNotContain(lines, l => l.enabled);
		// 24 − 2 = 22 tiles remain.
		Assert.Equal(22, Tiles().Count);
	}

	[Theory]
	[InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)]
	[InlineData(5)] [InlineData(6)] [InlineData(7)] [InlineData(8)]
	public void TypePlay_ShiftsByModeKeepsTilesOnCellsAndClearedBoardGivesNextMode(int typePlay)
	{
		Start(typePlay);
		GameObject board = GameController.instan.parentPikachu;
		bool moved = false;
		// Play continues until the controller swaps in a new board, which happens when the last
		// pair is taken.
		while (GameController.instan.parentPikachu == board)
		{
			List<GameObject> tiles = Tiles();
			Dictionary<GameObject, Vector3> before = tiles.ToDictionary(t => t, t => t.transform.localPosition);
			GameObject[] pair = Pair();
			TapTile(pair[0]);
			TapTile(pair[1]);
			if (GameController.instan.parentPikachu != board) break;
			List<GameObject> now = Tiles();
			Assert.Equal(tiles.Count - 2, now.Count);
			Assert.Equal(now.Count, now.Select(Pos).Distinct().Count());
			// Whatever the mode shifts, each tile must land exactly on cell × Distance.
			Assert.All(now, t => Assert.Equal(Pos(t).c * PlayScene.Distance.x, t.transform.localPosition.x, 3));
			Assert.All(now, t => Assert.Equal(Pos(t).r * PlayScene.Distance.y, t.transform.localPosition.y, 3));
			moved |= now.Any(t => (t.transform.localPosition - before[t]).magnitude > 0.01f);
		}
		// Mode 0 never moves a tile; every other mode moves at least one.
		Assert.Equal(typePlay != 0, moved);
		Assert.True(board == null);
		// Modes run in a cycle: 3 goes to 4, 8 goes to 1, and 0 also gives 1.
		Assert.Equal(typePlay % 8 + 1, GameController.instan.typePlay);
		Assert.Equal(24, Tiles().Count);
	}

	[Fact]
	public void Combo_QuickMatchesAdd10_11_12ThenTextHidesAndSlowMatchAdds10()
	{
		Start();
		PlayScene.Run(SpecialParameters.timeEatCombo);
		// Quick matches add 10, then 11, then 12: 10, 10 + 11 = 21, 21 + 12 = 33.
		foreach (string score in new[] { "10", "21", "33" })
		{
			GameObject[] pair = Pair();
			TapTile(pair[0]);
			TapTile(pair[1]);
			Assert.Equal(score, PlayScene.score.text);
		}
		Assert.Equal(1, PlayScene.combo.transform.localScale.x);
		// Once the combo window passes, the combo text shrinks to 0 and the next match adds only
		// the base 10: 33 + 10 = 43.
		PlayScene.Run(SpecialParameters.timeEatCombo);
		Assert.Equal(0, PlayScene.combo.transform.localScale.x);
		GameObject[] last = Pair();
		TapTile(last[0]);
		TapTile(last[1]);
		Assert.Equal("43", PlayScene.score.text);
	}

	[Fact]
	public void CheckMapCurrent_ShufflesStuckBoard()
	{
		Start();
		// Diagonal pairs in a 2x2 block: no path of three segments joins them.
		Dictionary<(int, int), string> block = new Dictionary<(int, int), string> { { (2, 2), "1" }, { (3, 3), "1" }, { (2, 3), "2" }, { (3, 2), "2" } };
		foreach (GameObject tile in Tiles())
		{
			// Only the four cells of the block stay live, and each is named after its type in the
			// block.
			tile.SetActive(block.ContainsKey(Pos(tile)));
			if (tile.activeSelf) tile.name = block[Pos(tile)];
		}
		// The check finds no joinable pair, prints its message and shuffles until a pair exists,
		// keeping the same multiset of types.
		GameController.instan.CheckMapCurrent(GameController.instan.parentPikachu, false);
		Assert.Contains("Khong con cap nao -> doi vi tri", Engine.printed);
		Assert.NotNull(Pair());
		Assert.Equal(new[] { "1", "1", "2", "2" }, Tiles().Select(t => t.name).OrderBy(n => n));
	}

	[Fact]
	public void TapOnNothingInEveryCamera_ClearsSelection()
	{
		Start();
		// A second camera far off makes the empty tap miss in both cameras, not just the main one.
		new GameObject("Far Camera").AddComponent<Camera>().transform.position = new Vector3(100, 0, -10);
		GameObject tile = Tiles()[0];
		TapTile(tile);
		Assert.True(Selected(tile));
		// Cell (0, 0) is a corner of the empty ring.
		PlayScene.TapCell(0, 0);
		Assert.False(Selected(tile));
	}

	[Fact]
	public void Hint_UsesOneAndMarksJoinablePairUntilNextTap()
	{
		Start();
		// Each item count starts at 3, so one hint leaves 2.
		Tap(NameButtonInGame.FindPikachuCanEat);
		Assert.Equal("2", PlayScene.itemFind.text);
		List<GameObject> marked = Tiles().Where(Coloured).ToList();
		Assert.Equal(2, marked.Count);
		Assert.NotNull(CreatMap.instan.CheckCanEat(marked[0], marked[1], GameController.instan.parentPikachu));
		TapTile(marked[0]);
		Assert.DoesNotContain(Tiles(), Coloured);
	}

	[Fact]
	public void Shuffle_UsesOneAndShufflesTypesInPlace()
	{
		Start();
		// The list is taken before the shuffle: the shuffle keeps each tile object and cell and
		// only changes names and sprites, and the fixed seed makes the new order repeatable.
		List<GameObject> tiles = Tiles();
		List<string> names = tiles.Select(t => t.name).ToList();
		Tap(NameButtonInGame.ChangePositionMap);
		Assert.Equal("2", PlayScene.itemRefresh.text);
		Assert.NotEqual(names, tiles.Select(t => t.name));
		Assert.Equal(names.OrderBy(n => n), tiles.Select(t => t.name).OrderBy(n => n));
		// A tile's sprite must follow its new type name.
		Assert.All(tiles, t => Assert.Equal("pikachu_" + t.name, t.GetComponent<SpriteRenderer>().sprite.name));
	}

	[Fact]
	public void Pause_ShrinksBoardStopsTimeAndResumeGrowsItBack()
	{
		Start();
		Tap(NameButtonInGame.PauseGame);
		Assert.True(PlayScene.pausePanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// While paused every tile is scaled to 0; resuming restores v2_ScaleObjPikachu.
		Assert.All(Tiles(), t => Assert.Equal(0, t.transform.localScale.x));
		Tap(NameButtonInGame.PauseGame);
		Assert.False(PlayScene.pausePanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.All(Tiles(), t => Assert.Equal(UIGame.instan.v2_ScaleObjPikachu.x, t.transform.localScale.x));
	}

	[Fact]
	public void Shop_ShowsBothCountsPausesAndCloses()
	{
		Start();
		// Starting from 3, the hint count becomes 5 while the shuffle count stays 3.
		SaveGame.AddNumberItemFind(2);
		Tap(NameButtonInGame.ShopItem);
		Assert.True(PlayScene.shopPanel.activeSelf);
		Assert.Equal("3", PlayScene.itemResetInShop.text);
		Assert.Equal("5", PlayScene.itemSharchInShop.text);
		Assert.Equal(0, Time.timeScale);
		Tap(NameButtonInGame.OffShopItem);
		Assert.False(PlayScene.shopPanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(NameButtonInGame.Replay, "LoadLevel: PlayGame")]
	[InlineData(NameButtonInGame.BackHome, "LoadLevel: StartGame")]
	[InlineData(NameButtonInGame.B_Share, "OpenURL: https://play.google.com/store/apps/details?id=com.example.game")]
	public void PausePanelButtons_ReplayHomeShare(string button, string printed)
	{
		Start();
		GameController old = GameController.instan;
		Tap(NameButtonInGame.PauseGame);
		Tap(button);
		Assert.Contains(printed, Engine.printed);
		// Only Home sets the menu flag.
		Assert.Equal(button == NameButtonInGame.BackHome, PlayScene.menu);
		if (button == NameButtonInGame.Replay)
		{
			// Replay builds a fresh controller and board and leaves time running again after the
			// pause.
			Assert.NotSame(old, GameController.instan);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(24, Tiles().Count);
		}
	}

	[Fact]
	public void OpenApp_StartsInstalledAppElseOpensUrl()
	{
		Engine.Reset();
		Engine.installedPackages.Add("com.example.other");
		CallAnotherApp.OpenApp("com.example.other", "https://example.com/other");
		CallAnotherApp.OpenApp("com.example.none", "https://example.com/none");
		// A listed package is started by an intent; any other package falls back to its web
		// address, and Reset keeps the log down to these two lines.
		Assert.Equal(new[] { "startActivity: Intent:com.example.other", "OpenURL: https://example.com/none" }, Engine.printed);
	}

	[Fact]
	public void Ads_BannerAndInterstitialThroughPlugIn()
	{
		Start();
		AdController ads = AdController.instan;
		// Showing with nothing loaded fails, and each show uses up the loaded interstitial.
		ads.ShowIntertitial();
		Assert.False(OnlineManager.intertitialShown);
		ads.LoadIntertitial();
		ads.ShowIntertitial();
		Assert.True(OnlineManager.intertitialShown);
		ads.LoadBanner();
		ads.ShowBanner();
		Assert.True(OnlineManager.bannerShown);
		ads.HiddenBanner();
		Assert.False(OnlineManager.bannerShown);
	}
}
