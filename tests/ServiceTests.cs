/*
 * Tests the services around the game: themes, languages, sound, the back key, sharing, rating,
 * links, leaderboards and achievements, analytics, ads and notifications, mostly through the lines
 * the game prints. Fresh clears the captured output, runs commands and returns only what they
 * printed, and Count counts how often a text occurs in it. Several tests call Launch again on the
 * same prefs file to show that a setting is kept across launches.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : PlayerTest
{
	static int Count(string text, string part)
	{
		// Splitting yields one more piece than the part occurs: "a, b, c" split on ", " gives 3
		// pieces, so 2 hits.
		return text.Split(part).Length - 1;
	}

	string Fresh(params string[] commands)
	{
		// Clearing first keeps earlier output, such as the launch messages, from matching.
		output.GetStringBuilder().Clear();
		Run(commands);
		return Printed();
	}

	[Fact]
	public void ThemeSetColoursEverythingAndIsKept()
	{
		StartEndless();
		Fill(0);
		Run("tap UIManager.ThemeSet 4", "wait 0.1");
		Assert.Equal(Game.cubeColor_4[7], Game.cubeColor[7]);
		// Theme 4's colours are copied over, except colour 0, which is the average of theme
		// colours 2 and 3.
		Assert.Equal((Game.cubeColor_4[2] + Game.cubeColor_4[3]) / 2f, Game.cubeColor[0]);
		Assert.Equal("back_4", Game.backSpriteRenderer[0].sprite.name);
		Assert.Equal(Game.backGradientColor_4[0], Game.g.Evaluate(0f));
		Assert.Equal(Game.stageCubeColor[4], Game.stageBlockColor);
		// Cubes already placed and the slot pieces take the new colours too; a piece sprite's
		// colour index is blockNum * 4 + sprite index.
		Assert.Equal(Game.cubeColor[1], Game._gridControl[0]._cubeControl.cubeSprite[1].color);
		MoveBlockControl piece = Game._moveBlockControl[Game.moveBlockNum[0]];
		Assert.Equal(Game.cubeColor[piece.blockNum * 4 + 2], piece._spriteRenderer[2].color);
		Assert.True(Game.themeCheckButton[4].activeSelf);
		Assert.False(Game.themeCheckButton[1].activeSelf);
		// A relaunch on the same prefs, after waiting past the start, still has theme 4 applied.
		Launch();
		Run("wait 4");
		Assert.Equal(Game.cubeColor_4[7], Game.cubeColor[7]);
		Assert.True(Game.themeCheckButton[4].activeSelf);
	}

	[Fact]
	public void WatchedVideoOpensAndAppliesALockedTheme()
	{
		LaunchToMenu();
		// Video reward 6 unlocks theme 4: its use icon replaces its open button, theme 0 keeps its
		// open button, and check mark 6 shows.
		Run("wait 0.5", "tap HeyzapManager.ShowVideo 6");
		Assert.Equal(1, PlayerPrefs.GetInt("THEME_OPEN_4", 0));
		Assert.True(Game.themaUseButtonIcon[4].activeSelf);
		Assert.False(Game.themaOpenButton[4].activeSelf);
		Assert.True(Game.themaOpenButton[0].activeSelf);
		Assert.True(Game.themeCheckButton[6].activeSelf);
	}

	[Fact]
	public void LanguageSetsTextsFontsCombosAndLinksAndIsKept()
	{
		LaunchToMenu();
		Text combo = Game.comboStringText[0];
		// Language 6 swaps texts, combo strings and font and shows the Weibo button instead of
		// Facebook. Language 9 sets size 36 on the combo text and the stage label's maximum and
		// shows Facebook again. Language 0 sets size 40.
		Run("tap LanguageManager.LanguageSet 6");
		Assert.Equal("不错", combo.text);
		Assert.Equal("关卡", Game._stageManager.levelLabelEmpty.text);
		Assert.Equal("很棒", Game.comboString[2]);
		Assert.Equal("font_6", combo.font.name);
		LanguageManager language = Player.Find<LanguageManager>();
		Assert.True(language.weiboButton[0].activeSelf);
		Assert.False(language.facebookButton[0].activeSelf);
		Run("tap LanguageManager.LanguageSet 9");
		Assert.Equal("좋아요", combo.text);
		Assert.Equal(36, combo.fontSize);
		Assert.Equal(36, Game._stageManager.stageLabel[0].resizeTextMaxSize);
		Assert.True(language.facebookButton[0].activeSelf);
		Run("tap LanguageManager.LanguageSet 0");
		Assert.Equal("Amazing", Game.comboString[20]);
		Assert.Equal(40, combo.fontSize);
		// Language 7 is saved and applied on the next launch.
		Run("tap LanguageManager.LanguageSet 7");
		Launch();
		Run("wait 4");
		Assert.Equal("不錯", Game.comboStringText[0].text);
	}

	[Fact]
	public void FirstLaunchPicksTheSystemLanguage()
	{
		// With no saved choice, a zh-CN system picks CN_S and stores language 6.
		CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("zh-CN");
		LaunchToMenu();
		Assert.Equal("CN_S", Player.Find<LanguageManager>().language);
		Assert.Equal(6, PlayerPrefs.GetInt("LANGUAGE", -1));
	}

	[Fact]
	public void SoundOnOffMutesEverySourceAndIsKept()
	{
		LaunchToMenu();
		Run("tap UIManager.SoundOnOff");
		// Inactive objects are included, so every audio source, shown or not, must be muted.
		UnityEngine.Object[] sources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource), true);
		foreach (AudioSource source in sources)
			Assert.True(source.mute);
		Assert.True(UI.soundOnOff[1].activeSelf);
		Launch();
		Run("wait 4");
		Assert.True(Game._audioSource.mute);
		Assert.True(UI.soundSource[0].mute);
		// Unmuting prints the click sound, and both the game and UI sources are unmuted
		// afterwards.
		Assert.Contains("Sound: click", Fresh("tap UIManager.SoundOnOff"));
		Assert.False(Game._audioSource.mute);
		Assert.False(UI.soundSource[0].mute);
	}

	[Fact]
	public void BackKeyPressesEachWindowsBackButtonButNotUnderTheMask()
	{
		StartEndless();
		UI.PreviousOpenWindowSave();
		// backTo[w] is the window the back key leads to from window w, for windows 0 to 16.
		int[] backTo = { 4, 2, 1, 0, 0, 0, 1, 1, 1, 0, 1, 0, 0, 1, 1, 5, 1 };
		for (int window = 0; window < backTo.Length; window++)
		{
			UI.OpenWindowSet(window);
			Run("back");
			Assert.Equal(backTo[window], UI.openWindow);
		}
		UI.OpenWindowSet(0);
		Run("back");
		// On window 0 the back key opens the quit window instead.
		Assert.True(UI.quitWindow.activeSelf);
		UI.OpenWindowSet(1);
		// While the touch mask is on, openWindow reads -2 even after back, and 0.6 seconds later
		// window 1 is restored.
		Run("tap UIManager.TouchMaskOn", "back");
		Assert.Equal(-2, UI.openWindow);
		Run("wait 0.6");
		Assert.Equal(1, UI.openWindow);
	}

	[Fact]
	public void ShareSendsTheScreenshotOrAsksForPermission()
	{
		StartEndless();
		// Game over saves the screenshot that sharing sends.
		Run("tap GameManager.GameOver", "wait 4");
		Assert.Equal(3, UI.openWindow);
		string file = Player.Find<UniShare>().screenshotFile;
		Assert.True(File.Exists(file));
		Assert.Contains("Share sheet: " + file, Fresh("tap UIManager.Share"));
		// With the permission refused, sharing opens permission window 16 instead, and back
		// returns to game-over window 3.
		AndroidRuntimePermissions.granted = false;
		Assert.DoesNotContain("Share sheet", Fresh("tap UIManager.Share"));
		Assert.Equal(16, UI.openWindow);
		Assert.True(UI.permissionWindow.activeSelf);
		Run("back");
		Assert.Equal(3, UI.openWindow);
		// The screenshot is deleted so it does not outlive the test.
		File.Delete(file);
	}

	[Fact]
	public void TwelfthRateTapOpensTheRateWindow()
	{
		LaunchToMenu();
		// Eleven taps do not open the window; the twelfth opens rate window 13, and back returns
		// to menu window 0.
		for (int i = 0; i < 11; i++)
			Run("tap UIManager.RateWindowOpen");
		Assert.False(UI.rateWindow.activeSelf);
		Run("tap UIManager.RateWindowOpen");
		Assert.True(UI.rateWindow.activeSelf);
		Assert.Equal(13, UI.openWindow);
		Run("back");
		Assert.Equal(0, UI.openWindow);
	}

	[Fact]
	public void LinksPrintTheirAddressesAndQuitEndsTheApp()
	{
		LaunchToMenu();
		string[] links = { "ReviewURLOpen", "SendEmail", "OpenFaceBook", "OpenWeibo", "OpenLevelOne", "OpenPurchaseCancelRule", "OpenPrivacyPolicyLink", "OpenTermsOfService", "OpenADChoies" };
		string[] parts = { "play.google.com/store/apps/details", "mailto:", "facebook.com", "weibo.com", "apps/dev", "refund", "PrivacyPolicy", "TermsOfService", "AdvertisingChoices" };
		for (int i = 0; i < links.Length; i++)
			Assert.Contains(parts[i], Fresh("tap UIManager." + links[i]));
		Assert.False(player.quit);
		// Run returns false once QuitGame ends the app.
		Assert.False(player.Run("tap UIManager.QuitGame"));
	}

	[Fact]
	public void BestScoreAndAchievementsAreReportedAndShown()
	{
		StartEndless();
		// Before any game, no score is reported.
		Assert.Contains("Social: leaderboards: no scores", Fresh("tap GameCenterControl.LeaderBoardOpen"));
		Run("drag 0 44", "wait 1", "tap GameManager.GameOver");
		// The best minus the starting 123 is the value the leaderboard shows.
		int best = Game.bestScore - 123;
		Assert.True(best > 0);
		Assert.Contains("Social: leaderboard LEADERBOARD_ID: " + best, Fresh("tap GooglePlayManager.LeaderBoardOpen"));
		// An endless score of 75 and challenge stage 10 report achievements 1 and 2; a score of
		// 1000 then adds 5, three in all.
		Run("tap GooglePlayManager.EndelssAchievementSet 75", "tap GameCenterControl.ChallengeAchievementSet 10");
		string shown = Fresh("tap GameCenterControl.ShowAchievement");
		Assert.Contains("ACHIEVEMENT_ID_1: 100%", shown);
		Assert.Contains("ACHIEVEMENT_ID_2: 100%", shown);
		shown = Fresh("tap GooglePlayManager.EndelssAchievementSet 1000", "tap GameCenterControl.ShowAchievement");
		Assert.Contains("ACHIEVEMENT_ID_5: 100%", shown);
		Assert.Equal(3, Count(shown, "Social: achievement "));
	}

	[Fact]
	public void OnlyFiftyPointsAndTheSixMilestoneStagesReportAchievements()
	{
		LaunchToMenu();
		// A score of 49 and stages 2 and 299 are not milestones, so nothing is reported.
		Run("tap GooglePlayManager.EndelssAchievementSet 49", "tap GooglePlayManager.AchievementCheck 2", "tap GooglePlayManager.AchievementCheck 299");
		Assert.Contains("achievements: none", Fresh("tap GooglePlayManager.ShowAchievement"));
		int[] stages = { 1, 10, 50, 100, 200, 300 };
		for (int i = 0; i < stages.Length; i++)
		{
			// Stages 1, 10, 50, 100, 200 and 300 each add one achievement, IDs 1 to 6 in that
			// order.
			string shown = Fresh("tap GooglePlayManager.AchievementCheck " + stages[i], "tap GooglePlayManager.ShowAchievement");
			Assert.Equal(i + 1, Count(shown, "Social: achievement "));
			Assert.Contains("ACHIEVEMENT_ID_" + (i + 1) + ": 100%", shown);
		}
		Run("tap GooglePlayManager.EndelssAchievementSet 50");
		// A score of 50 adds no seventh achievement.
		Assert.Equal(6, Count(Fresh("tap GooglePlayManager.ShowAchievement"), "Social: achievement "));
	}

	[Fact]
	public void AnalyticsPrintSessionsStartsAndPayments()
	{
		LaunchToMenu();
		Assert.Contains("AppsFlyer: started, key YOUR_APPSFLYER_KEY", Printed());
		Assert.Contains("Flurry: session started, key YOUR_FLURRY_ANDROID_KEY", Printed());
		// Starting endless mode and then stage 1 prints one start event per mode to both analytics
		// services.
		string started = Fresh("tap GameManager.GameModeSet 0", "tap GameManager.GameStart", "wait 1", "tap StageManager.StageModeStart 1", "wait 1");
		Assert.Contains("Flurry: ENDLESS_MODE_START", started);
		Assert.Contains("AppsFlyer: endless_mode_start {game_mode=endless_mode, endless_mode_start=1}", started);
		Assert.Contains("Flurry: STAGE_1_START", started);
		Assert.Contains("AppsFlyer: stage_mode_start {game_mode=stage_mode, stage_mode_start=stage_1}", started);
		StandardPurchasingModule.answerPaid = true;
		string[] products = { "hammer_5", "hammer_30", "rotate_10", "rotate_60", "refresh_10", "refresh_60", "revert_20", "revert_120" };
		for (int i = 0; i < products.Length; i++)
		{
			string paid = Fresh("tap InAppPurchaser.BuyProductID tencube_iap_0" + (i + 1));
			string price = i % 2 == 0 ? "0.99" : "4.99";
			// Odd-numbered products cost 0.99 and even ones 4.99, and each purchase reports name,
			// revenue in USD, content fields and a payment event.
			Assert.Contains("AppsFlyer: purchase {name=" + products[i] + ", revenue=" + price + ", currency=USD", paid);
			Assert.Contains("af_content_id=" + products[i] + ", af_content_type=item, af_revenue=" + price, paid);
			Assert.Contains("Flurry: payment {productName=" + products[i] + ", productId=10cube_iap_0" + (i + 1) + ", quantity=1, price=" + price, paid);
		}
	}

	[Fact]
	public void AdsStartThenSetListenersAndTheTopBannerAfterTwoSeconds()
	{
		// Plain Launch rather than LaunchToMenu, so the tutorial path runs; ads have started but
		// no banner shows at 2.5 seconds.
		Launch();
		Run("wait 2.5");
		Assert.Contains("Heyzap: started", Printed());
		Assert.DoesNotContain("banner", Printed());
		// Video reward 2 does not unlock theme 0, and by 3.5 seconds the top banner is placed.
		Run("tap HeyzapManager.ShowVideo 2");
		Assert.Equal(0, PlayerPrefs.GetInt("THEME_OPEN_0", 0));
		Assert.Contains("Heyzap: banner at the top", Fresh("wait 1"));
		Assert.Contains("Heyzap: mediation test suite", Fresh("tap HeyzapManager.TestMode"));
	}

	[Fact]
	public void InterstitialShowsEverySecondEndlessAndEveryThirdStageCall()
	{
		LaunchToMenu();
		Run("wait 0.5");
		string shown = "";
		for (int i = 0; i < 10; i++)
		{
			if (i == 4)
				Run("tap GameManager.GameModeSet 1");
			// Endless calls 1 to 4 show an ad on every second call; after the switch to mode 1,
			// calls 5 to 10 show on every third, giving .x.x..x..x.
			shown += Fresh("tap HeyzapManager.ShowInterstitial").Contains("interstitial shown") ? "x" : ".";
		}
		Assert.Equal(".x.x..x..x", shown);
	}

	[Fact]
	public void FirstFiveLaunchesScheduleTwoNotificationsInTheSystemLanguage()
	{
		CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("ko-KR");
		Launch();
		Run("wait 1.2");
		// Two notifications are scheduled one and three days out (86400 and 259200 seconds), in
		// Korean as the system language.
		Assert.Contains("Notifications: #1 in 86400 s: 10CUBE - 큐브를 맞춰요!", Printed());
		Assert.Contains("Notifications: #2 in 259200 s: 10CUBE - 큐브를 맞춰요!", Printed());
		// With the visit count set to 4, the next launch is the fifth and still schedules; the
		// sixth schedules none and leaves 6 stored.
		PlayerPrefs.SetInt("VISIT_TIME", 4);
		Launch();
		Run("wait 1.2");
		Assert.Equal(2, Count(Printed(), "Notifications: #"));
		Launch();
		Run("wait 1.2");
		Assert.DoesNotContain("Notifications", Printed());
		Assert.Equal(6, PlayerPrefs.GetInt("VISIT_TIME", 0));
	}
}
