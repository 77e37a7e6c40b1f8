using System.Globalization;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests {

	/// <summary>
	/// GState, GSave and the dialog log are static, so leftovers from another test are cleared;
	/// dialogs answer YES unless a test says otherwise.
	/// </summary>
	public MenuTests() {
		Scenes.Start();
		GState.slideSprites.Clear();
		GState.slideAudios.Clear();
		GState.bTreasureRevision = false;
		GState.slideSound = true;
		GSave.achievementsUnlocked.Clear();
		AndroidDialog.shown.Clear();
		AndroidDialog.hostAnswer = AndroidDialogResult.YES;
	}

	// Chapter 1's islands opened from the chapter list (A22.ChapterClicked loads its saves); jump is how the menu is reached.
	static A3_MenuController Menu(GState.eJumpToState jump = GState.eJumpToState.MENUSTARTED) {
		Application.LoadLevel("s2_1_Chapters");
		Host.Step();
		GState.sliderNum = 0;
		PlayerPrefs.SetInt("showStory1", 1);
		// sliderNum and showStory1 are set before ChapterClicked reads the saves; JumpState is set
		// after it, so the menu scene starts in that state on the next step.
		Scenes.Find<A22_ChapterSelectScript>().ChapterClicked();
		GState.JumpState = jump;
		Host.Step();
		return Scenes.Find<A3_MenuController>();
	}

	static void Level(int level, int state, int hearts = 0, int score = 0) {
		// Keys join chapter 1 and the level number; for example, level 2 gives "skillState12".
		PlayerPrefs.SetInt("skillState1" + level, state);
		PlayerPrefs.SetInt("levelHearts1" + level, hearts);
		PlayerPrefs.SetInt("levelTotalScore1" + level, score);
	}

	/// <summary>
	/// For example, Slide("c", "2.4") gives "10m0010.c.10.2.4"; asset names are lower case while
	/// GState's keys are upper case.
	/// </summary>
	static string Slide(string kind, string note) { return "10m0010." + kind + ".10." + note; }

	// The revision list's rows (copies of its inactive row template).
	static ReviseButton[] Rows(TreasureRevision revision) {
		return Enumerable.Range(0, revision.transform.childCount).Select(i => revision.transform.GetChild(i).gameObject)
			.Where(row => row.activeSelf).Select(row => row.GetComponent<ReviseButton>()).ToArray();
	}

	/// <summary>
	/// Text meshes wrap with newlines, so lines are joined with spaces before comparing.
	/// </summary>
	static string Unwrapped(TextMesh mesh) { return mesh.text.Replace("\n", " "); }

	// Runs with chapter 1's bundles lacking a slide's picture and sound, or with no bundles at all (missing == null).
	static void WithBundles(string missing, System.Action run) {
		string shipped = Application.streamingAssetsPath;
		Application.streamingAssetsPath = Directory.CreateTempSubdirectory().FullName;
		// With null, nothing is copied, so the temporary folder has no bundles; otherwise both
		// listings are copied without the missing slide's lines.
		foreach (string bundle in missing == null ? new string[0] : new[] { "10mc10", "10ma10" })
			File.WriteAllLines(Path.Combine(Application.streamingAssetsPath, bundle),
				File.ReadAllLines(Path.Combine(shipped, bundle)).Where(name => !name.EndsWith("." + missing)));
		// The shipped path is restored even when run throws, so later tests see the real bundles.
		try { run(); } finally { Application.streamingAssetsPath = shipped; }
	}

	// The islands show the saved states, the totals go to the overall leaderboards, the third chapter played
	// unlocks its achievement; a lost island shows its score without a flag; the lamp opens the story.
	[Fact]
	public void IslandMapShowsSavedStates() {
		// State 2 shows a flag and state 3 only its score, as the checks below show.
		Level(1, 2, 2, 85);
		Level(2, 3, 0, 20);
		PlayerPrefs.SetInt("leaderHighScore1", 300);
		PlayerPrefs.SetInt("leaderHighScore2", 250);
		PlayerPrefs.SetInt("treasureScholarship3", 500);
		PlayerPrefs.SetInt("numChaptersPlayed", 2);
		PlayerPrefs.SetInt("chaptersPlayed1", 3);
		PlayerPrefs.SetInt("chaptersPlayed2", 4);
		A3_MenuController menu = Menu();
		Host.Step();

		Assert.Equal(menu.islandUnlockedSprites[0], menu.islands[0].GetComponent<SpriteRenderer>().sprite);
		Assert.Equal("85%", menu.coinsTexts[0].text);
		Assert.True(menu.flags[0].activeInHierarchy);
		Assert.Equal(menu.redHeartImg, menu.hearts2[0].GetComponent<SpriteRenderer>().sprite);
		// Two hearts make the second one red and leave the third not red.
		Assert.NotEqual(menu.redHeartImg, menu.hearts3[0].GetComponent<SpriteRenderer>().sprite);
		Assert.Equal("20%", menu.coinsTexts[1].text);
		Assert.False(menu.flags[1].activeSelf);
		Assert.NotEqual(menu.islandUnlockedSprites[2], menu.islands[2].GetComponent<SpriteRenderer>().sprite);
		// Chapter 1 has six levels, so a seventh island is hidden.
		Assert.False(menu.islands[6].activeSelf);
		Assert.Equal("Surface Area", menu.gameName.text);
		// 550 is leaderHighScore1 300 plus leaderHighScore2 250; the knowledge board gets
		// treasureScholarship3's 500.
		Assert.Equal(550, PlayGamesPlatform.Instance.scores[GRead.overallLearningLeaderboardCurrency]);
		Assert.Equal(500, PlayGamesPlatform.Instance.scores[GRead.overallKnowledgeLeaderboardCurrency]);
		Assert.Contains("ACHIEVEMENT_ID_THREE_CHAPTERS", PlayGamesPlatform.Instance.achievements.Keys);
		Assert.Contains("ACHIEVEMENT_ID_SCORE_500", PlayGamesPlatform.Instance.achievements.Keys);
		// Chapters 3 and 4 were played, so opening chapter 1 makes three and unlocks the
		// achievement.
		Assert.Equal(3, PlayerPrefs.GetInt("numChaptersPlayed"));
		Assert.False(menu.popup.activeSelf);

		Scenes.Tap("lamp");
		Assert.Equal("s2_5_story", Application.loadedLevelName);
	}

	// Back from a won level the marker sails the path to the next island, which unlocks.
	[Fact]
	public void WonLevelUnlocksTheNextIslandAlongItsPath() {
		Level(1, 2, 3, 90);
		A3_MenuController menu = Menu(GState.eJumpToState.WONGAME);
		// Five seconds is long enough for the marker to finish its path.
		Host.Run(5f);

		Assert.Equal(1, PlayerPrefs.GetInt("skillState12"));
		// The next level's state is saved both to prefs and to GSave.skillState, whose index
		// starts at 0.
		Assert.Equal(1, GSave.skillState[1]);
		Assert.Equal(menu.islandUnlockedSprites[1], menu.islands[1].GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(menu.islands[1].transform.position, menu.playerMarker.transform.position);
		Assert.True(menu.heartHolders[0].activeSelf);
	}

	// A new island's popup tells its story and mission; a played one its hearts and scores; another island
	// is ignored while the popup is open; play loads the island's notes and the level.
	[Fact]
	public void IslandPopupShowsTheIslandAndPlaysIt() {
		Level(1, 2, 2, 90);
		Level(2, 1);
		PlayerPrefs.SetInt("levelHeartScore11", 18);
		PlayerPrefs.SetInt("levelSkillScore11", 72);
		PlayerPrefs.SetInt("levelTPQ11", 6);
		PlayerPrefs.SetInt("levelHighscore11", 95);
		A3_MenuController menu = Menu();

		menu.lockedIslandPressed(1, Vector2.zero);
		Host.Run(0.5f);
		Assert.True(menu.popup.activeSelf);
		Assert.Equal("Area of familiar Solids", menu.popupSkillTitleText.text);
		// 90/100 is levelTotalScore, and 95% is levelHighscore; the other values are the
		// levelHeartScore, levelSkillScore and levelTPQ saves.
		Assert.Equal(new[] { "18/20", "72/80", "90/100", "6 Sec", "95%" }, new[] { menu.popupHeartScore.text, menu.popupSkillScore.text,
			menu.popupTotalScore.text, menu.popupTimeSpentPerQ.text, menu.popupBestScore.text });
		Assert.Equal(menu.popupHeartLostSprite, menu.pHearts[2].GetComponent<SpriteRenderer>().sprite);
		Assert.False(menu.popupFishImage.activeSelf);

		// While the popup is open, another island must leave its title unchanged.
		menu.lockedIslandPressed(2, Vector2.zero);
		Assert.Equal("Area of familiar Solids", menu.popupSkillTitleText.text);
		menu.closeLockedPopup();
		Host.Run(0.5f);
		menu.lockedIslandPressed(2, Vector2.zero);
		// The second island's row in the description table is offset from the chapter's start
		// index times 16.
		int entry = GRead.animalStartIndex[0] * 16 + 1;
		Assert.Equal(GRead.levelDescription[entry], Unwrapped(menu.popupContentText));
		Assert.Equal(GRead.levelMission[entry], Unwrapped(menu.popupContentMissionText));
		Assert.True(menu.popupPlayButton.activeSelf);
		Assert.False(menu.popupPerformance.activeSelf);

		menu.playGameButtonPressed();
		Host.Run(0.2f);
		Assert.Equal("s4_Game", Application.loadedLevelName);
		Assert.Equal(Slide("c", "2.4"), GState.slideSprites["10M0010.C.10.2.4"].name);
		Assert.Equal(Slide("a", "2.1"), GState.slideAudios["10M0010.A.10.2.1"].name);
	}

	// The notes show the island's four slides and say the first; a second press while loading is ignored;
	// a swipe highlights the slide and says it; back returns to the islands.
	[Fact]
	public void NotesShowTheSlidesAndSwipeSaysThem() {
		A3_MenuController menu = Menu();
		menu.lockedIslandPressed(1, Vector2.zero);
		menu.notesButtonPressed();
		// The second press while loading must be ignored; only one slide 1.1 sound is played.
		menu.notesButtonPressed();
		Host.Run(0.5f);

		Assert.True(menu.nGuiNotes.activeSelf);
		Assert.False(menu.allIslands.activeSelf);
		Assert.Equal(new[] { "1.1", "1.2", "1.3", "1.4" }.Select(n => Slide("c", n)), menu.nImgs.Select(i => i.sprite2D.name));
		Assert.Equal(new[] { Slide("a", "1.1") }, Host.Played);
		Assert.False(AndroidNativeUtility.preloaderShown);

		// Centring on the third image highlights the third ball and plays slide 1.3.
		menu.nCenter.CenterOn(menu.nImgs[2].transform);
		Assert.Equal(menu.ballHighlightedSprite, menu.balls[2].GetComponent<UI2DSprite>().sprite2D);
		Assert.Equal(menu.ballSprite, menu.balls[0].GetComponent<UI2DSprite>().sprite2D);
		Assert.Equal(Slide("a", "1.3"), Host.Played.Last());

		menu.backButtonPressed();
		Assert.True(menu.allIslands.activeSelf);
		Assert.False(menu.nGuiNotes.activeSelf);
		Assert.Equal(GState.eLevelState.MENUSCREEN, GState.LevelState);
	}

	// With a slide missing from the bundles, or the bundles failing to load, the notes open with the rest and
	// the loading ends.
	[Theory]
	[InlineData("1.3")]
	[InlineData(null)]
	public void NotesOpenWithoutAMissingSlide(string missing) {
		A3_MenuController menu = Menu();
		WithBundles(missing, () => {
			menu.lockedIslandPressed(1, Vector2.zero);
			menu.notesButtonPressed();
			Host.Run(0.5f);
		});
		Assert.True(menu.nGuiNotes.activeSelf);
		Assert.False(AndroidNativeUtility.preloaderShown);
		// Four slides less the missing one leave 3; with no bundles, none load.
		Assert.Equal(missing == null ? 0 : 3, menu.nImgs.Count(i => i.sprite2D != null));
	}

	// The performance screen grades each level and sums the chapter up; a level tab shows its hearts,
	// scores, times, feedback and mistake notes.
	[Fact]
	public void PerformanceShowsGradesAndALevelTab() {
		Level(1, 2, 2, 85);
		Level(2, 2, 1, 45);
		PlayerPrefs.SetInt("levelTPQ11", 5);
		PlayerPrefs.SetInt("levelQAttempted11", 12);
		PlayerPrefs.SetInt("levelQAttempted12", 9);
		PlayerPrefs.SetInt("notes110", 1);
		PlayerPrefs.SetInt("notes113", 3);
		// 3725 seconds is 62 min 5 s, shown as "01:02".
		PlayerPrefs.SetFloat("TotalTime1", 3725);
		A3_MenuController menu = Menu();
		GSave.oldScores[0, 3] = 60;
		GSave.oldSpeeds[0, 3] = 9;
		PerformanceController perf = Scenes.Find<PerformanceController>();

		menu.performanceButtonPressed();
		// 85 gives A2 and 45 gives C2; a level that was not played gets an empty grade.
		Assert.Equal(new[] { "A2", "C2", "" }, perf.sCircleText.Take(3).Select(t => t.text));
		Assert.Equal(perf.yellowCircle, perf.sCircle[1].sprite2D);
		// "2/6" counts the two levels in state 2 out of six; 65% is (85 + 45) / 2.
		Assert.Equal(new[] { "2/6", "65%", "01:02", "21" }, new[] { perf.goalCleared.text, perf.coinsEarned.text, perf.timeSpent.text, perf.scholarship.text });

		perf.enablePerfScreen(perf.perfLevel[0]);
		Assert.Equal("Area of familiar Solids", perf.titleText.text);
		Assert.True(perf.heart2.gameObject.activeSelf);
		Assert.False(perf.heart3.gameObject.activeSelf);
		Assert.Equal(new[] { "85%", "60%", "-", "5s", "9s" }, new[] { perf.currentAttemptScoreText.text, perf.attempt1ScoreText.text,
			perf.attempt2ScoreText.text, perf.currentAttemptTimeText.text, perf.attempt1TimeText.text });
		Assert.StartsWith("Good conceptual Clarity", perf.feedbackText.text);
		// Note keys are "notes" + chapter + level + note index: notes110 at 1 shows blank, and
		// notes113 at 3 shows a cross.
		Assert.Equal(perf.blankNote, perf.miniNoteStatus1.sprite2D);
		Assert.Equal(perf.crossNote, perf.miniNoteStatus2.sprite2D);
		Assert.False(perf.notes3.gameObject.activeSelf);
		Assert.Equal("", perf.noMoreHwText.text);
	}

	// The grade bands of a level's score.
	[Theory]
	[InlineData(90, "A1")] [InlineData(89, "A2")] [InlineData(70, "B1")] [InlineData(69, "B2")] [InlineData(50, "C1")]
	[InlineData(40, "C2")] [InlineData(33, "D")] [InlineData(32, "E1")] [InlineData(19, "E2")] [InlineData(0, "")]
	public void ScoreGetsItsGrade(int score, string grade) {
		// A score of 0 gets no grade at all.
		Level(1, 2, 3, score);
		A3_MenuController menu = Menu();
		PerformanceController perf = Scenes.Find<PerformanceController>();
		menu.performanceButtonPressed();
		perf.enablePerfScreen(perf.perfLevel[0]);
		Assert.Equal(grade, perf.sCircleText[0].text);
		Assert.Equal(grade, perf.circleText.text);
	}

	// A mistake note opens its slide (the island it loads is the note's, whatever was loaded before);
	// its question answered right clears it (2) and goes back to the tab, answered wrong shows the solution (3).
	[Theory]
	[InlineData(true, 2)]
	[InlineData(false, 3)]
	public void MistakeNoteQuestionClearsOrShowsSolution(bool right, int saved) {
		Level(2, 2, 1, 40);
		PlayerPrefs.SetInt("notes121", 1);
		A3_MenuController menu = Menu();
		PerformanceController perf = Scenes.Find<PerformanceController>();
		// A different island is loaded first, so the note must load its own island's slides.
		GState.islandToLoad = 1;
		menu.performanceButtonPressed();
		perf.enablePerfScreen(perf.perfLevel[1]);
		perf.notes1Pressed();
		Host.Run(0.5f);
		Assert.Equal(Slide("c", "2.2"), menu.noteImg.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(Slide("a", "2.2"), Host.Played.Last());

		menu.questionButtonPressed();
		Host.Run(1f);
		// Banks hold 16 entries per level, so 16 + 4 falls in level 2's block; entries read
		// question@T or F@solution@fourth part.
		string[] question = G_QuestionBank.questions1[16 + 4].Split('@');
		Assert.Equal(question[0], Unwrapped(menu.testQuestion));
		// The button matching the answer is tapped when right, and the other one when wrong.
		Scenes.Tap((question[1] == "T") == right ? "trueButton" : "falseButton");
		Host.Run(1.5f);

		Assert.Equal(saved, GSave.notes[1, 1]);
		Assert.Equal(saved, PlayerPrefs.GetInt("notes121"));
		Assert.Equal(question[2], Unwrapped(menu.testSolution));
		Assert.Equal(right, GState.LevelState == GState.eLevelState.PERFORMANCESCREEN);
		// Only a wrong answer moves the solution box to y = -1.22.
		Assert.Equal(!right, System.Math.Abs(menu.solutionBox.transform.position.y + 1.22f) < 0.01f);
		Assert.Equal(!right, menu.testQnA.activeSelf);
		Assert.Equal(right ? 1 : 0, PlayerPrefs.GetInt("revisedNotesCorrectly"));
	}

	// A mistake note whose slide the bundles lack, or whose bundles fail to load, opens without it and the
	// loading ends, also when the island's notes were opened before.
	[Theory]
	[InlineData("2.2", false)]
	[InlineData("2.2", true)]
	[InlineData(null, false)]
	public void MistakeNoteWithoutItsSlideStopsLoading(string missing, bool islandOpened) {
		Level(2, 2, 1, 40);
		PlayerPrefs.SetInt("notes121", 1);
		A3_MenuController menu = Menu();
		PerformanceController perf = Scenes.Find<PerformanceController>();
		WithBundles(missing, () => {
			if (islandOpened) {
				menu.lockedIslandPressed(2, Vector2.zero);
				menu.notesButtonPressed();
				Host.Run(0.5f);
				menu.backButtonPressed();
			}
			menu.performanceButtonPressed();
			perf.enablePerfScreen(perf.perfLevel[1]);
			perf.notes1Pressed();
			Host.Run(0.5f);
		});
		Assert.False(AndroidNativeUtility.preloaderShown);
		Assert.Null(menu.noteImg.GetComponent<SpriteRenderer>().sprite);
	}

	// A mistake note's question is the same where the device writes decimals with a comma.
	[Fact]
	public void NoteQuestionUnderACommaLocale() {
		A3_MenuController menu = Menu();
		GState.noteValue = "2.2";
		CultureInfo shipped = CultureInfo.CurrentCulture;
		// de-DE writes 2.2 as "2,2"; the note value must still pick the same question.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			menu.questionButtonPressed();
			Host.Run(1f);
		} finally {
			// The culture is restored even if the press throws, so other tests are unaffected.
			CultureInfo.CurrentCulture = shipped;
		}
		Assert.Equal(G_QuestionBank.questions1[16 + 4].Split('@')[0], Unwrapped(menu.testQuestion));
	}

	// The treasure is locked until the last island is cleared; once played it shows coins and scholarship,
	// and its review goes through the ten answers.
	[Fact]
	public void TreasureLockedThenPlayedWithReview() {
		A3_MenuController menu = Menu();
		menu.treasureLabelPressed(Vector2.zero);
		Assert.Equal(GRead.treasureDescriptionLocked.Trim(), Unwrapped(menu.popupContentText).Trim());
		Assert.False(menu.popupPlayButton.activeSelf);

		menu.closeLockedPopup();
		Host.Run(0.5f);
		// 2 marks the treasure as played; clearing all six levels sets 1 instead, as
		// TreasureRevisionClearsMistakesThenOpensTreasure shows.
		PlayerPrefs.SetInt("bTreasurePlayed1", 2);
		PlayerPrefs.SetInt("treasureCoins1", 700);
		PlayerPrefs.SetInt("treasureScholarship1", 900);
		for (int i = 0; i < 10; i++)
			PlayerPrefs.SetString("Review1" + i, "Question " + (i + 1) + "@" + (i % 2 == 0 ? "T" : "F") + "@Because " + i + "@True");
		menu.treasureLabelPressed(Vector2.zero);
		Assert.True(menu.popupTreasurePlayed.activeInHierarchy);
		Assert.Equal("700", menu.popupCoinsEarned.text);
		Assert.Equal("900", menu.popupScholarship.text);
		Assert.True(menu.popupReviewButton.activeSelf);

		menu.reviewButtonPressed();
		Host.Run(1f);
		Assert.False(menu.popup.activeSelf);
		Assert.Equal("Question 1", menu.questionText.text);
		Assert.False(menu.prevButton.activeSelf);
		// Nine nexts from question 1 reach question 10; one prev goes back to 9, whose solution is
		// "Because 8".
		for (int i = 0; i < 9; i++)
			menu.nextRevQuestion();
		Assert.Equal(new[] { "10", "Question 10", "False", "True" }, new[] { menu.qNumText.text, menu.questionText.text, menu.correctAnsText.text, menu.yourAnsText.text });
		Assert.False(menu.nextButton.activeSelf);
		menu.prevRevQuestion();
		Assert.Equal("Because 8", menu.solutionText.text);
		Assert.True(menu.nextButton.activeSelf);

		menu.backButtonPressed();
		Host.Run(0.5f);
		Assert.False(menu.reviewScreen.activeSelf);
	}

	// With the last island cleared and a mistake left, the treasure opens the revision list; revising the note
	// clears it and the treasure popup opens.
	[Fact]
	public void TreasureRevisionClearsMistakesThenOpensTreasure() {
		for (int level = 1; level <= 6; level++)
			Level(level, 2, 3, 90);
		// Note 3.1 is left in state 3, the one mistake on an otherwise cleared chapter.
		PlayerPrefs.SetInt("notes130", 3);
		A3_MenuController menu = Menu();
		Assert.Equal(1, PlayerPrefs.GetInt("bTreasurePlayed1"));
		TreasureRevision revision = Scenes.Find<TreasureRevision>();

		menu.treasureLabelPressed(Vector2.zero);
		Host.Step();
		Assert.True(revision.gameObject.activeSelf);
		Assert.False(menu.popup.activeSelf);
		ReviseButton[] rows = Rows(revision);
		Assert.Equal("3.1", rows.Single().conceptNumber.text);
		Assert.Equal(revision.crossNote, rows[0].statusIcon.sprite2D);
		// Six levels of four slides give 24; with the one mistake, 23 are cleared.
		Assert.Equal(23, revision.conceptsCleared);

		revision.reviseButtonPressed(Rows(revision).Single());
		Host.Run(0.5f);
		Assert.Equal(Slide("c", "3.1"), menu.noteImg.GetComponent<SpriteRenderer>().sprite.name);
		menu.questionButtonPressed();
		Host.Run(1f);
		Scenes.Tap(GState.currentAnswer == "T" ? "trueButton" : "falseButton");
		Host.Run(1.5f);

		// A right answer saves 2, which clears the mistake and lets the treasure popup open.
		Assert.Equal(2, PlayerPrefs.GetInt("notes130"));
		Assert.False(revision.gameObject.activeSelf);
		Assert.True(menu.popup.activeSelf);
		Assert.True(GState.isPlayTreasure);
		Assert.Equal(GRead.treasureDescriptionUnlocked, Unwrapped(menu.popupContentText));
		Assert.Equal(0, PlayerPrefs.GetInt("revisedNotesCorrectly"));
	}

	// Back goes from the notes to the islands, to the menu, from performance and practice to the menu,
	// and from the menu to the chapter list; the leaderboard button shows the chapter's board.
	[Fact]
	public void BackButtonWalksBackToTheChapterList() {
		A3_MenuController menu = Menu();
		menu.playButtonPressed();
		menu.lockedIslandPressed(1, Vector2.zero);
		menu.notesButtonPressed();
		Host.Run(0.5f);
		menu.backButtonPressed();
		Assert.True(menu.allIslands.activeSelf);
		Assert.True(menu.buttonBack.activeSelf);
		menu.backButtonPressed();
		Assert.False(menu.buttonBack.activeSelf);

		menu.performanceButtonPressed();
		menu.backButtonPressed();
		Assert.False(menu.performanceScreen.activeSelf);
		Assert.True(menu.firstPageMenu.activeSelf);
		menu.practiceButtonPressed();
		// Practice moves the camera to x = 20; back returns it to 0 after a step.
		Assert.Equal(20, Camera.main.transform.position.x);
		menu.backButtonPressed();
		Host.Step();
		Assert.Equal(0, Camera.main.transform.position.x);

		Scenes.Tap("leaderboard");
		Assert.Equal(new[] { GRead.learningLeaderBoard[0] }, PlayGamesPlatform.Instance.leaderboardShown);

		menu.backButtonPressed();
		Assert.Equal("s2_1_Chapters", Application.loadedLevelName);
		Assert.False(GState.bTimeTrackingEnabled);
	}

	// The first menu of a run asks for a rating on the third visit: Rate 5 opens the store and stops asking,
	// Maybe Later counts on.
	[Theory]
	[InlineData(AndroidDialogResult.YES, -1)]
	[InlineData(AndroidDialogResult.NO, 4)]
	public void RateDialogOnTheThirdVisit(AndroidDialogResult answer, int saved) {
		AndroidDialog.hostAnswer = answer;
		// Starting from 2, this visit is the third; Rate 5 saves -1 and Maybe Later saves 4.
		PlayerPrefs.SetInt("rateTheApp", 2);
		Menu(GState.eJumpToState.NONE);
		Host.Step();
		Assert.Equal(new[] { "Rate Us" }, AndroidDialog.shown);
		Assert.Equal(saved, PlayerPrefs.GetInt("rateTheApp"));
		Assert.Equal(answer == AndroidDialogResult.YES, Host.OpenedURLs.Contains(GRead.rateUrl));
	}

	// Log out and edit profile go to the login scene, marking which.
	[Fact]
	public void LogOutAndEditProfileLoadTheLogin() {
		Menu().LogOutClick();
		Assert.Equal("s2_LoginScene", Application.loadedLevelName);
		// The default of 1 means a 0 shows that log out wrote the key.
		Assert.Equal(0, PlayerPrefs.GetInt("GOOGLE", 1));
		Menu().editClick();
		Assert.Equal("s2_LoginScene", Application.loadedLevelName);
		// Edit marks LOGIN with 2, whereas the school form's success saves 1.
		Assert.Equal(2, PlayerPrefs.GetInt("LOGIN"));
	}

	// Every reachable chapter's bank has its levels' 16 entries and ten treasure entries each, in the shape the scripts split.
	[Fact]
	public void QuestionBanksHaveTheShapeTheScriptsIndex() {
		for (int chapter = 1; chapter <= GRead.numberOfChapters; chapter++) {
			string[] bank = G_QuestionBank.getQuestionBank(chapter);
			// getQuestionBank must return the chapter's own array, not a copy.
			Assert.Same(typeof(G_QuestionBank).GetField("questions" + chapter).GetValue(null), bank);
			Assert.Equal(GRead.totalNumberOfLevels[chapter - 1] * 16, bank.Length);
			foreach (string list in new[] { "A", "B" })
				Assert.Equal(10, ((string[])typeof(G_QuestionBank).GetField("treasureList" + chapter + list).GetValue(null)).Length);
			foreach (string entry in bank.Concat((string[])typeof(G_QuestionBank).GetField("treasureList" + chapter + "A").GetValue(null))
				.Concat((string[])typeof(G_QuestionBank).GetField("treasureList" + chapter + "B").GetValue(null))) {
				string[] parts = entry.Split('@');
				// Every entry must split into four parts, with a T or F answer and a non-empty
				// question, as the scripts index them.
				Assert.True(parts.Length == 4 && (parts[1] == "T" || parts[1] == "F") && parts[0] != "", "chapter " + chapter + ": " + entry);
			}
		}
	}
}
