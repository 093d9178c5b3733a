/*
 * Checks app launch: the timed logo phase and its culture-based choice, the game scene's pools and
 * grid neighbour links, resuming a saved endless game, and the first-run tutorial stage. Each test
 * starts with Launch or LaunchToMenu and moves time forward with Run waits.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class StartTests : PlayerTest
{
	[Fact]
	public void AppStartShowsTheLogoThenLoadsTheGame()
	{
		Launch();
		StartSceneObject start = Player.Find<StartSceneObject>();
		Run("wait 0.5");
		Assert.False(start.logo[0].activeSelf);
		Assert.True(start.logo[1].activeSelf);
		// At 0.5 seconds the game scene is not loaded yet; by 1.1 seconds it is.
		Assert.Null(Player.Find<GameManager>());
		Run("wait 0.6");
		Assert.NotNull(Player.Find<GameManager>());
	}

	[Fact]
	public void ChineseSystemShowsTheFirstLogo()
	{
		// Setting the UI culture to zh-TW before launch switches the logo to index 0.
		CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("zh-TW");
		Launch();
		Run("wait 0.1");
		Assert.True(Player.Find<StartSceneObject>().logo[0].activeSelf);
		Assert.False(Player.Find<StartSceneObject>().logo[1].activeSelf);
	}

	[Fact]
	public void GameStartFindsEveryNeighbourAndOpensTheMenu()
	{
		LaunchToMenu();
		Assert.Equal(100, GameManager.cubePool.Count);
		Assert.Equal(100, GameManager.explodeEffectPool.Count);
		// No GridChecker object is left in the scene once the menu is open.
		Assert.Empty(Object.FindObjectsOfType(typeof(GridChecker), false));
		GridControl corner = Game._gridControl[0], middle = Game._gridControl[55];
		Assert.Same(Game._gridControl[1], corner._gridControl[1]);
		Assert.Same(Game._gridControl[10], corner._gridControl[3]);
		// Neighbour slots that point off the board, here 5 and 7 for cell 0, resolve to
		// cubeOffGridControl.
		Assert.Same(Game.cubeOffGridControl, corner._gridControl[5]);
		Assert.Same(Game.cubeOffGridControl, corner._gridControl[7]);
		// On a board 10 cells wide, slot n links cell 55 to 55 plus offsets[n]: slot 2 is +11,
		// slot 3 is +10 and slot 10 is +20.
		int[] offsets = { 0, 1, 11, 10, 9, -1, -11, -10, -9, 2, 20, -2, -20 };
		for (int slot = 0; slot < 13; slot++)
			Assert.Same(Game._gridControl[55 + offsets[slot]], middle._gridControl[slot]);
		Assert.Equal(0, UI.openWindow);
		Assert.Contains("Social:SingIn= True", Printed());
		Assert.Contains("Heyzap: started", Printed());
		Assert.Equal(Game.stageCubeColor[1], Game.stageBlockColor);
	}

	[Fact]
	public void SavedGameResumesInEndlessMode()
	{
		StartEndless();
		Run("drag 0 0", "wait 1", "pause");
		// The board is captured after pausing and compared after relaunching, so resuming must
		// restore every row.
		string board = string.Join("\n", Board());
		Launch();
		Run("wait 4");
		Assert.Equal(0, Game.gameMode);
		Assert.Equal(1, UI.openWindow);
		Assert.Equal(board, string.Join("\n", Board()));
	}

	[Fact]
	public void FirstRunPlaysTheTutorialStage()
	{
		Launch();
		Run("wait 5");
		Assert.Equal(1, Game.gameMode);
		Assert.Equal(1, Game.stageNum);
		Assert.True(Game._stageManager.tutorialBlock.activeSelf);
		// The tutorial opens on stage 1; the drag fills the gap in row 4 and clears it, which sets
		// the saved value to 125 (123 + 2).
		Assert.Equal("SSSSS.SSSS", Board()[4]);
		Run("drag 0 45", "wait 4");
		Assert.Equal("..........", Board()[4]);
		Assert.Equal(12, UI.openWindow);
		Assert.True(Game.nextButton.activeSelf);
		Assert.Equal(125, PlayerPrefs.GetInt("CLEAR_STAGE", 0));
	}
}
