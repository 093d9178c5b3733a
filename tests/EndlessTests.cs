/*
 * Drives endless mode through the player's commands and checks board rows, score, saved prefs and
 * printed analytics. Give puts a chosen shape into a slot and Cells flattens the ten board rows
 * into one string. Checkerboard builds a board with room for slot 0's piece alone. Each test
 * starts its own endless game on a fresh prefs file, so Game.score begins at 123 and each placed
 * cube adds one point, as the asserted totals show.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EndlessTests : PlayerTest
{
	static void Give(int k, int shape)
	{
		Game.StageBLockMake(k, shape);
	}

	static string Cells()
	{
		// Joining the rows in order keeps index = row * 10 + column, and counting the non-'.'
		// characters counts filled cells.
		return string.Join("", Board());
	}

	// Gaps in a checkerboard, where no piece of two or more cubes fits, and one domino gap at 44-45 for slot 0's domino.
	static void Checkerboard()
	{
		for (int cell = 0; cell < 100; cell++)
		{
			// Cell 44 (4 + 4, even) stays empty and cell 45 (4 + 5, odd) is skipped, so these two
			// neighbours are the one place a two-cube piece can go.
			if ((cell / 10 + cell % 10) % 2 == 1 && cell != 45)
				Fill(cell);
		}
		Give(0, 1);
		// Slots 1 and 2 get shape 9, which the game-over test expects to find no place on this
		// board.
		Give(1, 9);
		Give(2, 9);
	}

	[Fact]
	public void EndlessStartShowsAnEmptyBoardAndThreePieces()
	{
		StartEndless();
		Assert.Equal(new string('.', 100), Cells());
		// The 17 characters are "window 1", two spaces and "score 0"; the rest of the line is not
		// checked.
		Assert.Equal("window 1  score 0", Player.Show().Substring(0, 17));
		for (int k = 0; k < 6; k++)
			Assert.Equal(k < 3, Game.joystickBase[k].activeSelf);
		Assert.Contains("Flurry: ENDLESS_MODE_START", Printed());
		Assert.Contains("AppsFlyer: endless_mode_start", Printed());
	}

	[Fact]
	public void PlacedPieceFillsItsCellsAndAPieceThatDoesNotFitGoesBack()
	{
		StartEndless();
		Give(0, 12);
		Give(1, 9);
		// Shape 12 dropped on 44 fills cells 35, 44, 45 and 54, four cubes, so the score goes from
		// 123 to 127.
		Run("drag 0 44", "wait 1");
		string[] board = Board();
		Assert.Equal(".....#....|....##....|....#.....", string.Join("|", board[3..6]));
		Assert.Equal(127, Game.score);
		Assert.True(Game.joystickBase[0].activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("SAVE_CUBE_ON_44", 0));
		Assert.Equal(127, PlayerPrefs.GetInt("SAVE_SCORE", 0));
		// Slot 1's shape 9 overlaps the filled cell 45 and slot 2 is dropped off the board; both
		// pieces must return to their slot origin with board, score and shape unchanged.
		Run("drag 1 45", "drag 2 out", "wait 1");
		Assert.Equal(board, Board());
		Assert.Equal(127, Game.score);
		Assert.Equal(9, Game.moveBlockNum[1]);
		Assert.Equal(Vector3.zero, Game.joystickMoveBox[1].transform.localPosition);
		Assert.Equal(Vector3.zero, Game.joystickMoveBox[2].transform.localPosition);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	public void LinesClearForTenTimesTheSquareWithComboAndConfetti(int lines)
	{
		StartEndless();
		// Each row from 3 on is filled except columns 3 to 5, the 3x3 hole that shape 28's nine
		// cubes fill when dropped on 44.
		for (int row = 3; row < 3 + System.Math.Min(lines, 3); row++)
			Fill(row * 10, row * 10 + 1, row * 10 + 2, row * 10 + 6, row * 10 + 7, row * 10 + 8, row * 10 + 9);
		if (lines == 4)
			Fill(3, 13, 23, 63, 73, 83, 93);
		Give(0, 28);
		Run("drag 0 44", "wait 0.25");
		Assert.NotEmpty(Game.comboLabel[0].text);
		Assert.Equal(Game.comboString[lines], Game.comboLabel[0].text);
		// The bonus is ten times the square of the line count: 2 lines give +40 and 4 give +160.
		Assert.Equal("+" + 10 * lines * lines, Game.comboLabel[1].text);
		for (int i = 0; i < 3; i++)
			Assert.Equal(i < lines - 1, Game.confetti[i].activeSelf);
		Run("wait 1");
		Assert.Equal(123 + 9 + 10 * lines * lines, Game.score);
		Assert.Equal("..........", Board()[3]);
		// Unfinished rows 4 and 5 each keep the piece's three cubes; for example 1 line leaves 3 *
		// 2 = 6 cubes.
		Assert.Equal(lines == 4 ? 0 : 3 * (3 - lines), Cells().Replace(".", "").Length);
	}

	[Fact]
	public void GameOverKeepsTheBestAndOffersOneRevive()
	{
		StartEndless();
		Checkerboard();
		Run("drag 0 44");
		Give(0, 9);
		Run("wait 1");
		Assert.True(Game.noMoreBlockGaui.gameObject.activeSelf);
		Run("wait 3");
		Assert.Equal(3, UI.openWindow);
		Assert.True(Game.reviveButton.activeSelf);
		// The stored best includes the starting 123 (123 + 2 = 125), while the label and
		// leaderboard show only the 2 earned points.
		Assert.Equal(125, PlayerPrefs.GetInt("BEST_SCORE", 0));
		Assert.Equal("2", Game.bestScoreLabel.text);
		Assert.True(File.Exists(Player.Find<UniShare>().screenshotFile));
		Run("tap GooglePlayManager.LeaderBoardOpen");
		Assert.Contains("Social: leaderboard LEADERBOARD_ID: 2", Printed());

		// A finished video taken as the revive reward resumes the game and shows the revive
		// hammer.
		Run("tap HeyzapManager.ShowVideo 0", "wait 1");
		Assert.True(Game.gameStart);
		Assert.True(Game.reviveHammer[1].gameObject.activeSelf);
		// Two taps raise the hammer count from the 5 it starts with to 7 and return to game window
		// 1.
		Run("tap GameManager.ReviveHammer", "tap GameManager.ReviveHammer", "wait 1");
		Assert.Equal(1, UI.openWindow);
		Assert.Equal("7", Game.itemCountLabel[0].text);
		Assert.Equal(7, PlayerPrefs.GetInt("ITEM_COUNT_0", 0));

		// Exploding cell 1 opens a 0-1 gap, since cell 0 is already empty; GridNumSet then
		// recomputes the fit pools, as Fill does after placing cubes.
		Game._gridControl[1].CubeExplode();
		Game.GridNumSet();
		Give(0, 1);
		Run("drag 0 0");
		Give(0, 9);
		Run("wait 4");
		Assert.Equal(3, UI.openWindow);
		// At the second game over no revive is offered.
		Assert.False(Game.reviveButton.activeSelf);
	}

	[Fact]
	public void HintShowsAfterSixSecondsAndAMoveClearsIt()
	{
		StartEndless();
		Give(1, 9);
		Give(2, 9);
		Run("drag 0 55");
		Give(0, 9);
		// After 5.5 idle seconds there is no hint yet; by 6.5 the cells 0, 1, 10 and 11 show '*'
		// and exactly one slot glows.
		Run("wait 5.5");
		Assert.DoesNotContain("*", Cells());
		Run("wait 1");
		Assert.Equal("**........|**........", string.Join("|", Board()[0..2]));
		Assert.Single(System.Array.FindAll(Game.joystickGuideGlow, glow => glow.activeSelf));
		Run("drag 1 33", "wait 0.1");
		Assert.DoesNotContain("*", Cells());
		Assert.DoesNotContain(Game.joystickGuideGlow, glow => glow.activeSelf);
	}

	[Fact]
	public void GiftComesAfterMoreThanFiftyPlacementsAndTwoHundredSeconds()
	{
		StartEndless();
		for (int i = 0; i < 51; i++)
		{
			Give(0, 0);
			Run("drag 0 " + i);
		}
		Assert.False(Game.gift.activeSelf);
		// Game time runs 60 times faster, so 3.4 waited seconds stand for 204, just over the two
		// hundred the gift needs.
		Time.timeScale = 60f;
		Run("wait 3.4");
		Time.timeScale = 1f;
		Give(0, 0);
		Run("drag 0 60", "wait 1");
		Assert.True(Game.gift.activeSelf);
		Run("tap GameManager.GiftTouch", "wait 1");
		Assert.Equal(10, UI.openWindow);
		int item = System.Array.FindIndex(Game.giftItem, gift => gift.activeSelf);
		Assert.Single(System.Array.FindAll(Game.giftItem, gift => gift.activeSelf));
		int count = int.Parse(Game.itemCountLabel[item].text);
		Run("tap GameManager.GiftGet");
		// Gift sizes by item index are 3, 5, 5 and 10.
		Assert.Equal(count + new[] { 3, 5, 5, 10 }[item], PlayerPrefs.GetInt("ITEM_COUNT_" + item, 0));
		Assert.Equal(14, UI.openWindow);
		Give(0, 0);
		Run("drag 0 61", "wait 1");
		Assert.False(Game.gift.activeSelf);
	}

	[Fact]
	public void HeldPieceWithNoFingerGoesBackWithinASecond()
	{
		StartEndless();
		// Slot 1 is marked as held and its piece is put over cell 44 with no finger on the screen.
		Game.JoystickNumSet(1);
		Game.joystickMask.SetActive(true);
		Game.joystickMoveBox[1].transform.position = Game.gridTransform[44].position;
		Input.SetTouchCount(0);
		Run("wait 1");
		Assert.False(Game.joystickMask.activeSelf);
		Assert.Equal(Vector3.zero, Game.joystickMoveBox[1].transform.localPosition);
		Assert.Contains("Sound: cubeBack", Printed());
	}

	[Fact]
	public void ShapesAtTheCornersAndEdgesStayOnTheBoard()
	{
		LaunchToMenu();
		Game.GridNumSet();
		// Corner and edge cells list fewer fitting shapes than centre cell 50, which lists twelve.
		Assert.Equal(new[] { 0, 1, 3 }, Game._gridControl[0].gridNumPool);
		Assert.Equal(new[] { 0, 4 }, Game._gridControl[9].gridNumPool);
		Assert.Equal(new[] { 0, 1, 2, 6, 9 }, Game._gridControl[90].gridNumPool);
		Assert.Equal(new[] { 0, 2, 5 }, Game._gridControl[99].gridNumPool);
		Assert.Equal(new[] { 0, 1, 3, 4, 8 }, Game._gridControl[8].gridNumPool);
		Assert.Equal(new[] { 0, 1, 2, 3, 6, 7, 9, 11, 12, 15, 24, 27 }, Game._gridControl[50].gridNumPool);
		Fill(55);
		Assert.Equal(new[] { 16, 17, 18, 19 }, Game._gridControl[55].gridNumPool);
	}

	[Fact]
	public void UndoHistoryKeepsEachTurnNewestFirst()
	{
		StartEndless();
		Fill(90, 91, 92, 93, 94, 95, 96, 97, 98);
		Give(0, 0);
		Run("drag 0 0", "wait 1");
		// Index 0 of each history array is the current turn and higher indexes are older; -1 marks
		// a turn with nothing recorded.
		Assert.Equal(-1, Game.revertBlockNum_0[1]);
		Assert.True(Game.revertButtonMask.activeSelf);
		int first = Game.moveBlockNum[0];
		Give(0, 0);
		Run("drag 0 99", "wait 1");
		// Scores one and two turns back: 124 after the first cube, 123 at the start.
		Assert.Equal(new[] { 124, 123 }, Game.revertScore[1..3]);
		Assert.Equal(Game.moveBlockNum[0], Game.revertBlockNum_0[0]);
		Assert.Equal(first, Game.revertBlockNum_0[1]);
		Assert.Equal(-1, Game.revertBlockNum_0[2]);
		// Cell 0 is filled now and one turn back. Cell 95 was cleared this turn, was filled one
		// turn back by Fill, and was empty at the start.
		Assert.Equal(new[] { 0, 0, -1 }, Game._gridControl[0].revertCubeNum[0..3]);
		Assert.Equal(new[] { -1, 0, -1 }, Game._gridControl[95].revertCubeNum[0..3]);
		Assert.False(Game.revertButtonMask.activeSelf);
	}
}
