/*
 * Checks the single rules the gameplay relies on: the path rule of CheckCanEat, tile selection,
 * empty items and the pause guard. Layout starts a game, then rewrites the inner board from a
 * small picture by hiding and renaming tiles, so each rule meets an exact arrangement. Row 6 is
 * the first row of the picture, and paths may run through the empty ring around the board.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
	/// <summary>Lays out the inner board, rows 6 to 1 top first split by '/': a and b the pair
	/// (type 1), c a tile of type 2, x a blocker of type 3, . empty. Returns a and the other.</summary>
	static GameObject[] Layout(string picture)
	{
		GameTests.Start();
		string[] rows = picture.Split('/');
		GameObject a = null, b = null;
		foreach (GameObject tile in GameTests.Tiles())
		{
			// rows[0] is row 6 and column c is character c − 1: a tile at row 6, column 1 reads
			// rows[0][0].
			char cell = rows[6 - GameTests.Pos(tile).r][GameTests.Pos(tile).c - 1];
			tile.SetActive(cell != '.');
			// Hidden tiles get type "1" too, but being inactive they never count.
			tile.name = cell == 'c' ? "2" : cell == 'x' ? "3" : "1";
			if (cell == 'a') a = tile;
			// Each picture holds one b or c, so the second tile is found exactly once.
			if (cell == 'b' || cell == 'c') b = tile;
		}
		return new[] { a, b };
	}

	[Theory]
	[InlineData("..../..../..../..../..../a..b", 1)]
	[InlineData("..../..../..../..b./..../a...", 2)]
	[InlineData("..../..../..../..../.xx./axxb", 3)]
	[InlineData("axxb/x..x/..../..../..../....", 3)]
	[InlineData("..../..../.x../xax./.x.b/....", -1)]
	[InlineData("..../..../..../..../..../ac..", -1)]
	public void CheckCanEat_PathOfAtMostThreeSegmentsThroughEmptyCells(string picture, int points)
	{
		// Point counts: a straight line gives 1, one bend gives 2, and a route around blockers
		// through the ring gives 3; walled in or of different types gives none.
		GameObject[] pair = Layout(picture);
		List<Vector3> way = CreatMap.instan.CheckCanEat(pair[0], pair[1], GameController.instan.parentPikachu);
		Assert.Equal(points, way == null ? -1 : way.Count);
		if (way == null) return;
		// The route begins at the first tile and ends at its last bend; the second tile is
		// appended for the full path check.
		Assert.Equal(pair[0].transform.localPosition, way[0]);
		way.Add(pair[1].transform.localPosition);
		Assert.True(GameController.instan.CheckLisPosMove(way));
		for (int i = 1; i < way.Count; i++)
			Assert.True(Mathf.Abs(way[i].x - way[i - 1].x) < 0.01f || Mathf.Abs(way[i].y - way[i - 1].y) < 0.01f);
		// Rows 0 and 7 belong to the ring: the top-row case goes over row 7.
		Assert.All(way, p => Assert.InRange(p.y / PlayScene.Distance.y, -0.01f, 7.01f));
	}

	[Fact]
	public void Selection_WrongPairMovesSelectionAndSameTileTwiceMakesNoPair()
	{
		GameObject[] pair = Layout("..../..../..../..../..../ac..");
		GameTests.TapTile(pair[0]);
		// Tapping the same tile twice neither pairs it with itself nor takes it.
		GameTests.TapTile(pair[0]);
		Assert.DoesNotContain("sound: clip_WrongPikachu", Engine.printed);
		Assert.True(pair[0].activeSelf);
		// A wrong type plays the wrong sound and moves the selection to the new tile.
		GameTests.TapTile(pair[1]);
		Assert.Contains("sound: clip_WrongPikachu", Engine.printed);
		Sprite[] bg = pair.Select(t => t.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite).ToArray();
		Assert.Equal(new[] { PlayScene.bgPikachu[0], PlayScene.bgPikachu[1] }, bg);
	}

	[Theory]
	[InlineData(NameButtonInGame.FindPikachuCanEat)]
	[InlineData(NameButtonInGame.ChangePositionMap)]
	public void ItemAtZero_ShowsPopupAndStaysZero(string button)
	{
		GameTests.Start();
		// Both counts start at 3, so −3 empties them.
		SaveGame.AddNumberItemFind(-3);
		SaveGame.AddNumberItemRefresh(-3);
		PlayScene.Tap(GameObject.Find(button).transform.position);
		Assert.True(PlayScene.popup.activeSelf);
		Assert.Equal("Ban da het item nay", PlayScene.popupText.text);
		Assert.Equal(0, SaveGame.GetNumberItemFind() + SaveGame.GetNumberItemRefesh());
		Assert.DoesNotContain(GameTests.Tiles(), t => !t.GetComponent<SpriteRenderer>().color.Equals(Color.white));
	}

	[Fact]
	public void Pause_SecondTapWithinGuardIsIgnored()
	{
		GameTests.Start();
		Vector3 pause = GameObject.Find(NameButtonInGame.PauseGame).transform.position;
		PlayScene.Tap(pause, 0.1f);
		// The second tap comes soon after the first and is ignored, so the game stays paused.
		PlayScene.Tap(pause, 0.05f);
		Assert.True(PlayScene.pausePanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}
}
