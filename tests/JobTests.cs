/// <summary>One test a job, each driving the host as a person would and reading what it prints.</summary>
public class JobTests
{
	[Fact]
	public void OptionsShowTheVolumesAndTheNextStartAppliesTheSavedOnes()
	{
		// Both runs share one data folder, so the second start must pick up the volumes the first
		// run set: sliders moved to 0.4 and 0.7 are expected back as bgm=40 and se=70.
		string data = HostRun.NewDataFolder();
		string first = HostRun.Run("click OptionButton\nshow OptionCanvas\nshow OptionCanvas/SliderBGM\n" +
			"slide OptionCanvas/SliderBGM 0.4\nslide OptionCanvas/SliderSE 0.7\nclick OptionCanvas/CloseButton\nshow OptionCanvas\n", data);
		Assert.Contains("[show] OptionCanvas: active=True canvas=True", first);
		// A fresh folder has no saved volume yet, so the BGM slider is expected at 1 before the
		// slide.
		Assert.Contains("[show] OptionCanvas/SliderBGM: active=True value=1", first);
		// After CloseButton the OptionCanvas object stays active, and only its Canvas component is
		// expected to be off.
		Assert.Contains("[show] OptionCanvas: active=True canvas=False", first);

		string second = HostRun.Run("wait 0.1\nshow ManagerObject/BelraLor_Audio\n", data);
		Assert.Contains("bgm=40 se=70", second);
	}

	[Fact]
	public void EscapeOpensTheQuitDialogWithTheRectangleAdAndQuitEndsTheApp()
	{
		string output = HostRun.Run("key Escape\nshow AppQuitCanvas\nclick AppQuitCanvas/NoButton\nshow AppQuitCanvas\n" +
			"key Escape\nclick AppQuitCanvas/YesButton\nwait 1\nshow AppQuitCanvas\n");
		// The expected text spans two lines, so the rectangle ad must be reported immediately
		// before the dialog's show output.
		Assert.Contains("[ad] rectangle shown\n[show] AppQuitCanvas: active=True canvas=True", output);
		Assert.Contains("[ad] rectangle hidden", output);
		Assert.Contains("[show] AppQuitCanvas: active=True canvas=False", output);
		// A final show is typed after the quit, yet the output must end with the quit line, so
		// nothing may be printed once Yes has quit the app.
		Assert.EndsWith("[app] quit\n", output);
	}

	[Fact]
	public void ARoundScoresGuardedHitsCracksOnMissesAndEndsOnTheFourthCrack()
	{
		// Two guarded attacks give the score of 2. The next swing is left unguarded, so the log
		// must report guard[False] and the first crack, and OverTap then cracks the shell the rest
		// of the way.
		string data = HostRun.NewDataFolder();
		string output = HostRun.Run("ad none\n" + "click StartButton\nwait 1.2\nshow GameStartCanvas/GameStartImage\n" +
			HostRun.CloseManual + HostRun.Guard(2) + "wait swing\nwait 0.5\nshow Canvas/ScoreText\nshow GameMain/TamagoAll/Kara\n" +
			HostRun.OverTap + "wait 6\nshow Canvas/ScoreText\n" +
			"click RetryButton\nwait 1.2\nshow GameStartCanvas/GameStartImage\n", data);
		Assert.Contains("[show] GameStartCanvas/GameStartImage: active=True image=GameManualImage(", output);
		Assert.Contains("[show] Canvas/ScoreText: active=True text=\"2\"", output);
		Assert.Contains("Attack!! : guard[False]", output);
		Assert.Contains("KaraHibiState=1", output);
		Assert.Contains("[scene] game_result", output);
		// After Retry the manual is expected to show GameManualImage02 rather than the
		// GameManualImage checked for the first round.
		Assert.Contains("[show] GameStartCanvas/GameStartImage: active=True image=GameManualImage02(", output);
	}

	[Fact]
	public void GuardsMakeTheMotherChangeToHyperMode()
	{
		// Sixteen guarded attacks must be enough for the mother's hyper change, both of its
		// triggers, its sound and its music to appear.
		string output = HostRun.Run(HostRun.StartRound + HostRun.Guard(16) + "wait 1\n");
		Assert.Contains("[clip] mother: OkanSuperChangeTrigger", output);
		Assert.Contains("[audio] se04", output);
		Assert.Contains("[audio] bgm04", output);
		Assert.Contains("[clip] mother: OkanSuperChangeSecondTrigger", output);
	}

	[Fact]
	public void WatchingTheMaioAdToTheEndRevivesTheEgg()
	{
		// One guard scores 1, OverTap cracks the egg, and after the maio ad the cracks are back at
		// 0. One more guard then makes 2, so the score survives the revive and no result scene
		// loads.
		string output = HostRun.Run(HostRun.StartRound + HostRun.Guard(1) + HostRun.OverTap +
			"wait 7\nshow RewardVideoCanvas/Window\nclick RewardVideoCanvas/Window/YesButton\nwait 8\n" +
			"show GameMain/TamagoAll/Kara\nshow Canvas/ScoreText\n" + HostRun.Guard(1) + "wait 1\nshow Canvas/ScoreText\n");
		Assert.Contains("[show] RewardVideoCanvas/Window: active=True", output);
		Assert.Contains("[ad] maio video watched to the end", output);
		Assert.Contains("KaraHibiState=0", output);
		Assert.Contains("[score] 2", output);
		Assert.DoesNotContain("[scene] game_result", output);
	}

	[Fact]
	public void SkippingTheAdMobAdLeadsToTheResult()
	{
		// Under zh-TW the reward window's text is expected in traditional Chinese, and a skipped
		// AdMob video must still lead to the result scene.
		string output = HostRun.Run("ad skip\n" + HostRun.StartRound + HostRun.OverTap +
			"wait 5\nshow RewardVideoCanvas/Window/Text\nclick RewardVideoCanvas/Window/YesButton\nwait 5\n", lang: "zh-TW");
		Assert.Contains("是否要觀賞廣告影片?", output);
		Assert.Contains("[ad] AdMob reward video skipped", output);
		Assert.Contains("[scene] game_result", output);
	}

	[Fact]
	public void DecliningTheAdLeadsToTheResult()
	{
		string output = HostRun.Run(HostRun.StartRound + HostRun.OverTap +
			"wait 5\nclick RewardVideoCanvas/Window/NoButton\nwait 5\n");
		// Declining must not start the maio ad at all.
		Assert.DoesNotContain("[ad] maio", output);
		Assert.Contains("[scene] game_result", output);
	}

	[Fact]
	public void TheResultShowsScoreRecordAndEarnedDishSavesItAndShares()
	{
		string data = HostRun.NewDataFolder();
		// Three guards in a fresh folder give a score of 3, a new record and the first dish. Each
		// share button must leave its own PNG in the data folder before sharing it.
		string output = HostRun.Run("ad none\n" + HostRun.StartRound + HostRun.Guard(3) + HostRun.OverTap + "wait 6\n" +
			"show Canvas/ScoreText\nshow NewRecord\nshow foodImage\nshow StarBadge\nshow EggDishName\n" +
			"click ShareButton\nwait 0.2\nclick ShareImageButton\nwait 0.2\n", data);
		Assert.Contains("[show] Canvas/ScoreText: active=True text=\"3\"", output);
		Assert.Contains("[show] NewRecord: active=True sprite=none shown=True", output);
		Assert.Contains("[show] foodImage: active=True sprite=TamagoGame/MesiImage/Big/01_目玉焼き.png(", output);
		Assert.Contains("[show] StarBadge: active=True", output);
		Assert.Contains("[show] EggDishName: active=True text=\"目玉焼き\"", output);
		Assert.Contains("[share] 3回成功！ #なるものか | url: none | image: " + Path.Combine(data, "shareImage.png") + " (exists)", output);
		Assert.Contains("[share] 3回成功！ #なるものか | url: none | image: " + Path.Combine(data, "tamagolastss.png") + " (exists)", output);
		// The round must also leave a savedataa file in the data folder.
		Assert.True(File.Exists(Path.Combine(data, "savedataa")));
	}

	[Fact]
	public void BestScoreAndDishesSurviveARestart()
	{
		string data = HostRun.NewDataFolder();
		// The first run only plays a three-guard round. The second must read its save, filling
		// dish icon 1 and leaving icon 2 without an image.
		HostRun.Run("ad none\n" + HostRun.StartRound + HostRun.Guard(3) + HostRun.OverTap + "wait 6\n", data);
		string output = HostRun.Run("click CollectionButton\nwait 1.2\nshow BestScoreNum\n" +
			"show ScrollView/Content/EggDishIcon(Clone)[1]\nshow ScrollView/Content/EggDishIcon(Clone)[2]\n", data);
		Assert.Contains("[show] BestScoreNum: active=True text=\"3\"", output);
		Assert.Contains("EggDishIcon(Clone)[1]: active=True image=TamagoGame/MesiImage/Small/01_目玉焼き_小.png(", output);
		Assert.Contains("EggDishIcon(Clone)[2]: active=True image=none", output);
	}

	[Fact]
	public void ChineseSystemLanguagePicksCnImagesNamesAndShareText()
	{
		// No guards are made, so the round ends at 0, which the share text checks. Under zh the
		// title, manual and result images are expected in their _cn forms.
		string output = HostRun.Run("wait 0.1\nshow TitleLogo\nshow Copyright\nad none\nclick StartButton\nwait 1.2\n" +
			"show GameStartCanvas/GameStartImage\n" + HostRun.CloseManual + HostRun.OverTap + "wait 6\nshow EggDishName\nshow BackImage\nclick ShareButton\nwait 0.2\n", lang: "zh");
		Assert.Contains("[show] TitleLogo: active=True sprite=title_logo_cn(", output);
		Assert.Contains("[show] Copyright: active=True text=\"守護雞蛋！\"", output);
		Assert.Contains("image=GameManualImage_cn(", output);
		Assert.Contains("[show] EggDishName: active=True text=\"生雞蛋\"", output);
		Assert.Contains("image=backImageResult_cn.png(", output);
		Assert.Contains("[share] 0次防禦成功了！ #不讓你吃咧", output);
	}

	[Fact]
	public void AFadeDisablesTheButtonsAndLoadsTheSceneBehindIt()
	{
		// The click on CollectionButton comes during the start fade and must be ignored: the start
		// button is already disabled, the title is still there at 0.3 seconds, the main scene
		// follows, and game_collection never loads.
		string output = HostRun.Run("wait 0.1\nclick StartButton\nshow StartButton\nclick CollectionButton\nwait 0.3\nshow GameTitleController\nwait 1\nshow GameMainController\n");
		Assert.Contains("[show] StartButton: active=True button=disabled", output);
		Assert.Contains("[show] GameTitleController: active=True", output);
		Assert.Contains("[show] GameMainController: active=True", output);
		Assert.DoesNotContain("game_collection", output);
	}

	[Fact]
	public void TheSpriteOptionButtonOpensTheOptionsAndTheCameraFitsTheScreen()
	{
		string output = HostRun.Run("wait 0.1\nshow Main Camera\nclick OptionButton\nshow OptionCanvas\n");
		// The camera's orthographic size is checked against the stub's fixed 640 by 960 screen.
		Assert.Contains("camera=4.8", output);
		Assert.Contains("[show] OptionCanvas: active=True canvas=True On=1", output);
	}
}

/// <summary>
/// SaveWith loads the managers inside this test process and sets the static persistentDataPath, so
/// these tests join the engine collection, whose definition turns parallel runs off.
/// </summary>
[Collection("engine")]
/// <summary>The jobs that start from a save written beforehand by the game's own Save.</summary>
public class SavedGameTests
{
	[Fact]
	public void TheTitleClosesItsSplashShowsItsBackgroundBannerAndBgmAndAGoldEggForABestOf1000()
	{
		// The save written here holds a best of 1000. By four seconds the splash canvas must be
		// gone, which the host reports as not found.
		string data = Engine.SaveWith(1000);
		string output = HostRun.Run("wait 4\nshow AppStartCanvas\nshow GameTitleController/title_bg_new\nshow TamagoGold\n", data);
		Assert.Contains("[ad] banner shown", output);
		Assert.Contains("[audio] bgm01 (loop)", output);
		Assert.Contains("[host] not found: AppStartCanvas", output);
		Assert.Contains("[show] GameTitleController/title_bg_new: active=True sprite=(640x960)", output);
		Assert.Contains("[show] TamagoGold: active=True", output);
	}

	[Fact]
	public void TheCollectionShowsTheBestScoreAndOpensAGotDishButNotAMissingOne()
	{
		// The save holds a best of 50 and only dish 9, so clicking icon 8 must leave EggInfoCanvas
		// off, while icon 9 turns it on.
		string data = Engine.SaveWith(50, 9);
		string output = HostRun.Run("click CollectionButton\nwait 1.2\nshow BestScoreNum\nshow ScrollView/Content/EggDishIcon(Clone)[9]\n" +
			"click ScrollView/Content/EggDishIcon(Clone)[8]\nshow EggInfoCanvas\nclick ScrollView/Content/EggDishIcon(Clone)[9]\n" +
			"show EggInfoCanvas\nshow EggInfoCanvas/Name\nshow EggInfoCanvas/Info\nshow EggInfoCanvas/EggImage\n" +
			"click EggInfoCanvas/CloseButton\nshow EggInfoCanvas\nclick BackButton\nwait 1.2\n", data);
		Assert.Contains("[show] BestScoreNum: active=True text=\"50\"", output);
		Assert.Contains("EggDishIcon(Clone)[9]: active=True image=TamagoGame/MesiImage/Small/09_", output);
		Assert.Matches(@"EggInfoCanvas: active=True canvas=False position.*\n\[show\] EggInfoCanvas: active=True canvas=True On=1", output);
		Assert.Matches("EggInfoCanvas/Name: active=True text=\"[^\"]+\"", output);
		// In the pattern the doubled backslashes match a literal backslash before n, so the
		// printed Info text must hold that escape after some text.
		Assert.Matches("EggInfoCanvas/Info: active=True text=\"[^\"]+\\\\n", output);
		Assert.Contains("EggInfoCanvas/EggImage: active=True image=TamagoGame/MesiImage/Big/09_", output);
		Assert.Contains("[show] EggInfoCanvas: active=True canvas=False On=0", output);
		// BackButton must lead from the collection scene back to the title scene, in that order.
		Assert.Matches(@"\[scene\] game_collection[\s\S]*\[scene\] game_title", output);
	}
}
