/*
 * Drives the stage menu and stage play through the PlayerTest harness, checking button tints, page
 * scrolling, board layouts, saved progress and the result window. Unlock writes the saved progress
 * before launching, so the menu is built from that value; Play then starts a stage and issues
 * drags. The static helpers read live StageManager state through Game, so every assertion sees
 * whatever the last Run left behind.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : PlayerTest
{
	static StageManager Stages { get { return Game._stageManager; } }

	// Opens the start menu with stages 1 to highest unlocked.
	void Unlock(int highest)
	{
		PlayerPrefs.UseFile(prefs);
		// The saved value is the highest stage plus 123, and the tests read it back on that
		// offset: Unlock(2) stores 125, and clearing stage 2 raises it to 126.
		PlayerPrefs.SetInt("CLEAR_STAGE", 123 + highest);
		LaunchToMenu();
	}

	/// <summary>
	/// Waits 4 seconds for the stage to set up, then issues one drag per entry, index k with
	/// drops[k] as its target; the second wait only runs when there were drags, to let them
	/// resolve.
	/// </summary>
	void Play(int stage, params int[] drops)
	{
		Run("tap StageManager.StageModeStart " + stage, "wait 4");
		for (int k = 0; k < drops.Length; k++)
			Run("drag " + k + " " + drops[k]);
		if (drops.Length > 0)
			Run("wait 4");
	}

	/// <summary>
	/// Page p sits at x = 3000 - 1500p, so page 0 is 3000, page 2 is 0 and page 14 is -18000.
	/// </summary>
	static float Page { get { return Stages.stageBox.localPosition.x; } }

	/// <summary>
	/// Checks all 15 page toggles: at most one may be white and every other must be toggleOffColor,
	/// otherwise an assertion fails. Returns the white toggle's index, or -1 if none is white.
	/// </summary>
	static int MarkedPage()
	{
		int marked = -1;
		for (int p = 0; p < 15; p++)
		{
			if (Stages.stageBoxToggle[p].color.Equals(Color.white))
			{
				Assert.Equal(-1, marked);
				marked = p;
			}
			else
				Assert.Equal(Stages.toggleOffColor, Stages.stageBoxToggle[p].color);
		}
		return marked;
	}

	[Fact]
	public void StageScreenTintsUnlockedButtonsAndPages()
	{
		Unlock(45);
		Image[] buttons = Stages.stageStartButtonImage;
		// Button i takes the gradient at i/40 minus whole laps, except that button 40 reads 1
		// rather than 0; for button 44, 44/40 - 1 = 0.1.
		Assert.Equal(Game.g.Evaluate(0f), buttons[0].color);
		Assert.Equal(Game.g.Evaluate(0.25f), buttons[10].color);
		Assert.Equal(Game.g.Evaluate(1f), buttons[40].color);
		Assert.Equal(Game.g.Evaluate(44 / 40f - 1), buttons[44].color);
		Assert.Equal(Stages.nonClearColor, buttons[45].color);
		Assert.Equal(Stages.nonClearColor, buttons[299].color);
		Assert.Equal(Stages.stageStartButton[44].transform.position, Stages.currentStageEffect.position);
		Assert.Equal("45", Stages.stageNumLabel[44].text);
		Run("tap StageManager.StageButtonPosSet");
		Assert.Equal(0f, Page);
		// Stage 45 is marked on page 2 and stage 300 on page 14, which fits 20 stages to a page.
		Assert.Equal(2, MarkedPage());
		// Only the pages next to the current one are active: for page 2 that is pages 1 and 3, not
		// page 0.
		Assert.False(Stages.stageBoxContents[0].activeSelf);
		Assert.True(Stages.stageBoxContents[1].activeSelf && Stages.stageBoxContents[3].activeSelf);
		Run("tap StageManager.StageBoxMove true", "tap StageManager.StageBoxMove true", "wait 0.5");
		Assert.Equal(-1500f, Page);
		Assert.Equal(3, MarkedPage());
		Assert.True(Stages.stageBoxContents[4].activeSelf);
		Run("tap StageManager.StageBoxMove false", "wait 0.5");
		Assert.Equal(0f, Page);
		Assert.Equal(2, MarkedPage());
	}

	[Fact]
	public void PagingStopsAtTheFirstAndLastPages()
	{
		// With no saved progress only stage 1 is unlocked, so the menu opens on page 0.
		LaunchToMenu();
		// Paging backward from the first page leaves the box at 3000.
		Run("tap StageManager.StageButtonPosSet", "tap StageManager.StageBoxMove false", "wait 0.5");
		Assert.Equal(3000f, Page);
		Assert.Equal(0, MarkedPage());
		Assert.Equal(Stages.stageStartButton[0].transform.position, Stages.currentStageEffect.position);
		Assert.Equal(Stages.nonClearColor, Stages.stageStartButtonImage[1].color);
		PlayerPrefs.SetInt("CLEAR_STAGE", 423);
		Run("tap StageManager.StageButtonPosSet", "tap StageManager.StageBoxMove true", "wait 0.5");
		Assert.Equal(-18000f, Page);
		Assert.Equal(14, MarkedPage());
		Assert.True(Stages.stageBoxContents[13].activeSelf && Stages.stageBoxContents[14].activeSelf);
		Assert.Equal(Stages.stageStartButton[299].transform.position, Stages.currentStageEffect.position);
		// 299/40 - 7 = 0.475.
		Assert.Equal(Game.g.Evaluate(299 / 40f - 7), Stages.stageStartButtonImage[299].color);
		Assert.DoesNotContain("Exception", Printed());
	}

	[Fact]
	public void StageStartPlacesItsCubesAndPieces()
	{
		// Stage 2 is the highest unlocked stage, so Play(2) is allowed.
		Unlock(2);
		Play(2);
		Assert.Equal(1, Game.gameMode);
		Assert.Equal(1, UI.openWindow);
		Assert.Equal("SSSSSSSSS.", Board()[5]);
		Assert.Equal(".SSSSSSSSS", Board()[6]);
		Assert.Equal("..........", Board()[4]);
		// Two piece slots are filled and the four unused ones show as dashes.
		Assert.Equal("slots 0 0 - - - -", Player.Show().Split('\n')[2]);
		Assert.Equal("Level 2", Stages.stageLabel[0].text);
		Assert.Equal("Level 2", Stages.stageLabel[1].text);
		Assert.Contains("Flurry: STAGE_2_START", Printed());
		Assert.Contains("stage_mode_start=stage_2}", Printed());
		Assert.Contains("Sound: stageStart", Printed());
	}

	[Fact]
	public void LockedStageOnlyWarns()
	{
		Unlock(2);
		Run("wait 1");
		// Clears the captured output so that the next comparison sees only what the locked tap
		// prints; the carriage returns are stripped before comparing.
		output.GetStringBuilder().Clear();
		Run("tap StageManager.StageModeStart 3", "wait 1");
		Assert.Equal("Sound: warning\n", Printed().Replace("\r", ""));
		Assert.Equal(0, UI.openWindow);
		Assert.Equal(0, Game.stageNum);
	}

	[Fact]
	public void EmptySlotsCollapseAndEachStageReadsItsOwnColumn()
	{
		Unlock(300);
		Play(300);
		// Stage 300 fills all six slots and keeps all three joystick layout elements at full
		// width; stage 110 fills four and zeroes the last two elements.
		Assert.Equal("slots 9 12 4 21 15 8", Player.Show().Split('\n')[2]);
		Assert.Equal(".....SS..S", Board()[1]);
		for (int i = 0; i < 3; i++)
			Assert.Equal(10000f, Stages.joystickLayoutElement[i].preferredWidth);
		Play(110);
		Assert.Equal("slots 2 7 3 15 - -", Player.Show().Split('\n')[2]);
		Assert.Equal(10000f, Stages.joystickLayoutElement[0].preferredWidth);
		Assert.Equal(0f, Stages.joystickLayoutElement[1].preferredWidth);
		Assert.Equal(0f, Stages.joystickLayoutElement[2].preferredWidth);
	}

	[Fact]
	public void ClearingAStageUnlocksTheNextOne()
	{
		Unlock(2);
		Play(2, 59, 60);
		Assert.Equal(12, UI.openWindow);
		Assert.True(Game.nextButton.activeSelf);
		// The stored value moves from 125 to 126, so stage 3 opens; button 2 then takes the
		// gradient at 2/40 = 0.05.
		Assert.Equal(126, PlayerPrefs.GetInt("CLEAR_STAGE", 0));
		Assert.Equal(Game.g.Evaluate(0.05f), Stages.stageStartButtonImage[2].color);
		Assert.Equal(Stages.stageStartButton[2].transform.position, Stages.currentStageEffect.position);
		Run("tap GameManager.NextStage", "tap GameManager.GameStart", "wait 4");
		Assert.Equal(3, Game.stageNum);
		Assert.Equal("Level 3", Stages.stageLabel[0].text);
		Assert.Contains("Flurry: STAGE_3_START", Printed());
		Assert.Equal("SSSSSS.SSS", Board()[4]);
	}

	[Fact]
	public void ReplayingAnEarlierStageKeepsTheUnlocks()
	{
		Unlock(40);
		// Invokes button 1, which is stage 2, directly rather than through Play.
		Stages.stageStartButton[1].onClick.Invoke();
		Run("wait 4", "drag 0 59", "drag 1 60", "wait 4");
		Assert.Equal(2, Game.stageNum);
		Assert.Equal(12, UI.openWindow);
		// Clearing an earlier stage leaves the value at 123 + 40 = 163 and the marker on button
		// 39.
		Assert.Equal(163, PlayerPrefs.GetInt("CLEAR_STAGE", 0));
		Assert.Equal(Stages.stageStartButton[39].transform.position, Stages.currentStageEffect.position);
	}

	[Fact]
	public void AchievementStagesReportTheirAchievements()
	{
		Unlock(300);
		int[][] stages = { new[] { 1, 45 }, new[] { 10, 85, 82 }, new[] { 50, 7 }, new[] { 100, 60, 34 },
			new[] { 200, 68, 44, 51, 56, 63 }, new[] { 300, 27, 31, 14, 36, 33, 11 } };
		for (int s = 0; s < stages.Length; s++)
		{
			// The range slice passes the remaining entries as the drags for that stage.
			Play(stages[s][0], stages[s][1..]);
			Assert.Equal(12, UI.openWindow);
			// Only stage 300, the last one, hides the next button.
			Assert.Equal(stages[s][0] < 300, Game.nextButton.activeSelf);
			output.GetStringBuilder().Clear();
			Run("tap GameCenterControl.ShowAchievement");
			// The s-th stage in the table reports achievement s + 1 at 100%.
			Assert.Contains("ACHIEVEMENT_ID_" + (s + 1) + ": 100%", Printed());
		}
		Assert.Equal(423, PlayerPrefs.GetInt("CLEAR_STAGE", 0));
	}

	[Fact]
	public void UsingEveryPieceWithCubesLeftFailsTheStage()
	{
		Unlock(2);
		// Both pieces are used while cubes remain, so the stage fails: row 5 is unchanged and the
		// saved value stays at 125.
		Play(2, 0, 1);
		Assert.Equal(12, UI.openWindow);
		Assert.False(Game.nextButton.activeSelf);
		Assert.True(Game.clearLabel[1].activeSelf);
		Assert.Equal("SSSSSSSSS.", Board()[5]);
		Assert.Equal(125, PlayerPrefs.GetInt("CLEAR_STAGE", 0));
		Assert.Contains("Sound: gameOver", Printed());
	}
}
