using System.Linq;
using GameServer;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ChaptersTests {

	/// <summary>
	/// Each test starts from a fresh scene host with chapter 1 chosen. Tests that need another
	/// chapter set it after this runs.
	/// </summary>
	public ChaptersTests() {
		Scenes.Start();
		GState.chapterNum = 1;
	}

	/// <summary>
	/// Runs one second after loading so the page's start-up requests and UI setup finish before
	/// anything is asserted.
	/// </summary>
	static A22_ChapterSelectScript Chapters() {
		Application.LoadLevel("s2_1_Chapters");
		Host.Run(1f);
		return Scenes.Find<A22_ChapterSelectScript>();
	}

	/// <summary>
	/// The server-side record that the chapter page reports snapshots and chapter times to.
	/// </summary>
	static GameServer.User Player() {
		return Server.users["player-1"];
	}

	// The chapter list shows the learning currency and the chapters with their seasons, schedules the
	// reminders, sends the saved snapshots (cleared once saved) and the time spent in each chapter.
	[Fact]
	public void ChapterListShowsCurrencyAndSendsSnapshotsAndTimes() {
		// Together these saved values produce the currency text of 150 asserted below, so changing
		// any of them changes that expectation.
		PlayerPrefs.SetInt("leaderHighScore1", 1200);
		PlayerPrefs.SetInt("leaderHighScore4", 400);
		PlayerPrefs.SetInt("LCSwords", 1);
		PlayerPrefs.SetInt("PromoLC", 50);
		// Snapshots are numbered from 1 up to the count. Once they are sent, the count is set back
		// to 0 (asserted below).
		PlayerPrefs.SetInt("numAttemptSnapshots", 2);
		PlayerPrefs.SetString("attemptSnapshot1", "{\"a\":1}");
		PlayerPrefs.SetString("attemptSnapshot2", "{\"a\":2}");
		PlayerPrefs.SetInt("numTreasureAttemptSnapshots", 1);
		PlayerPrefs.SetString("treasureAttemptSnapshot1", "{\"t\":1}");
		// The time keys start at 1, while chapterCode starts at 0, so TotalTime2 arrives as
		// chapterTimes[chapterCode[1]].
		PlayerPrefs.SetFloat("TotalTime2", 90f);
		A22_ChapterSelectScript chapters = Chapters();

		Assert.Equal("150", chapters.learningCurrencyText.text);
		Assert.Equal("Polynomials", chapters.chapterNames[1].text);
		// Season names are indexed from 0, so index 9 holds Season 10.
		Assert.Equal("Season 10:\nBattle Beast", chapters.uiSeasonNames[9].text);
		Assert.Same(chapters.uiSprites[3], chapters.uiIconSprites[3].sprite2D);
		// Boxes 0 to 9 show and box 10 stays hidden, which matches the ten chapter times asserted
		// below.
		Assert.True(chapters.chapterBoxes[9].activeSelf);
		Assert.False(chapters.chapterBoxes[10].activeSelf);
		// Reminders go out 432000 s (five days) apart, so entry 73 sits at 72 such steps.
		Assert.Equal(74, AndroidNotificationManager.instance.scheduled.Count);
		Assert.Equal(432000 * 72, AndroidNotificationManager.instance.scheduled[73].seconds);
		Assert.Equal(new[] { "{\"a\":1}", "{\"a\":2}" }, Player().attemptSnapshots);
		Assert.Equal(new[] { "{\"t\":1}" }, Player().treasureSnapshots);
		Assert.Equal(0, PlayerPrefs.GetInt("numAttemptSnapshots"));
		Assert.Equal(0, PlayerPrefs.GetInt("numTreasureAttemptSnapshots"));
		Assert.Equal("90", Player().chapterTimes[GRead.chapterCode[1]]);
		Assert.Equal(10, Player().chapterTimes.Count);
		Assert.False(chapters.updatePopup.activeSelf);
	}

	// With the server out of reach the snapshots stay saved for the next visit and nothing fails.
	[Fact]
	public void UnsentSnapshotsAreKept() {
		PlayerPrefs.SetInt("numAttemptSnapshots", 1);
		PlayerPrefs.SetString("attemptSnapshot1", "{\"a\":1}");
		// Every request fails while this flag is set.
		Server.unreachable = true;
		A22_ChapterSelectScript chapters = Chapters();
		Assert.Equal(1, PlayerPrefs.GetInt("numAttemptSnapshots"));
		Assert.False(chapters.updatePopup.activeSelf);
		// A failure caught and logged by the host would not fail the test by itself, so the log is
		// checked.
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("Exception"));
	}

	// A newer version on the server (compared part by part) opens the update popup, closable unless below the minimum.
	[Theory]
	[InlineData("14.4", "14.0", false, false)]
	[InlineData("15.0", "14.0", true, true)]
	[InlineData("15.0", "15.0", true, false)]
	[InlineData("14.10", "14.0", true, true)]
	[InlineData("14.4.1", "14.4.1", true, false)]
	public void VersionCheckOpensTheUpdatePopup(string version, string minVersion, bool popup, bool closable) {
		// The row 14.4 shows no popup but 14.10 does, so the parts compare as numbers. As strings,
		// "14.10" would sort first. The running version is at least 14.4 and below 14.4.1, so a
		// third part makes a version newer. The popup can be closed only when the running version
		// is not below minVersion.
		Server.version = version;
		Server.minVersion = minVersion;
		A22_ChapterSelectScript chapters = Chapters();
		Assert.Equal(popup, chapters.updatePopup.activeSelf);
		// Whether the popup can be closed means something only when it shows.
		if (popup)
			Assert.Equal(closable, chapters.closePopupBtn.activeSelf);
	}

	// The first two reminders turn into "come back" ones once every chapter's treasure is unlocked.
	[Theory]
	[InlineData(9, "You have almost reached the Top")]
	[InlineData(10, "Hey, you haven't played in a while!")]
	public void RemindersFollowTheUnlockedTreasures(int unlocked, string first) {
		// The treasure flags are numbered from 1. Nine of ten flags are not enough to switch the
		// reminders.
		for (int i = 1; i <= unlocked; i++)
			PlayerPrefs.SetInt("bTreasurePlayed" + i, 2);
		Chapters();
		(string title, string message, int seconds) reminder = AndroidNotificationManager.instance.scheduled[0];
		Assert.StartsWith(first, reminder.message);
		Assert.Equal(GRead.productName, reminder.title);
		// 172800 s is two days.
		Assert.Equal(172800, reminder.seconds);
	}

	// Centering chapter 4 selects it; choosing it loads its questions and plays its story the first
	// time only; the story is marked seen for chapter 4, not for chapter 5.
	[Fact]
	public void ChosenChapterLoadsItsQuestionsAndItsStoryOnce() {
		A22_ChapterSelectScript chapters = Chapters();
		// toPos and sliderNum count from 0, so toPos[3] gives sliderNum 3, and clicking it sets
		// chapterNum 4.
		chapters.childCenter.CenterOn(chapters.toPos[3]);
		Host.Run(1f);
		Assert.Equal(3, GState.sliderNum);
		// Boxes that are not centred shrink to 0.7.
		Assert.Equal(0.7f, chapters.chapterBoxes[0].transform.localScale.x);
		chapters.ChapterClicked();
		Assert.Equal(4, GState.chapterNum);
		Assert.Same(G_QuestionBank.questions4, G_QuestionBank.questions);
		Assert.Same(G_QuestionBank.treasureList4A, G_QuestionBank.treasureListA);
		Assert.Equal("s2_5_story", Application.loadedLevelName);
		// Host.Step lets the story scene start before Skip is tapped.
		Host.Step();
		Scenes.Tap("Skip");
		Assert.Equal("s3_MenuScene", Application.loadedLevelName);
		// The flag is kept per chapter, which is why chapter 5 still plays its story below.
		Assert.Equal(1, PlayerPrefs.GetInt("showStory4"));

		// Chosen again, the seen story is skipped and the menu loads directly.
		Chapters().ChapterClicked();
		Assert.Equal("s3_MenuScene", Application.loadedLevelName);
		chapters = Chapters();
		chapters.childCenter.CenterOn(chapters.toPos[4]);
		chapters.ChapterClicked();
		Assert.Equal(5, GState.chapterNum);
		Assert.Equal("s2_5_story", Application.loadedLevelName);
	}

	// The leaderboard popup toggles, the learning and knowledge boards show, share, logout; back has
	// no action of its own.
	[Fact]
	public void PageButtonsShowLeaderboardsShareAndLogOut() {
		A22_ChapterSelectScript chapters = Chapters();
		// The first tap opens the popup and the second closes it.
		Scenes.Tap("B_ChapterPageButtons.button Leaderbaord");
		Assert.True(chapters.ldrBg.activeSelf);
		Scenes.Tap("B_ChapterPageButtons.button Leaderbaord");
		Assert.False(chapters.ldrBg.activeSelf);
		Scenes.Tap("B_ChapterPageButtons.button Leaderbaord");
		// Reopened, the popup closes again when a board button is pressed.
		Scenes.Tap("B_ChapterPageButtons.button learning");
		Assert.False(chapters.ldrBg.activeSelf);
		Scenes.Tap("B_ChapterPageButtons.button knowledge");
		// Each board button shows its own board, in the order tapped.
		Assert.Equal(new[] { GRead.overallLearningLeaderboardCurrency, GRead.overallKnowledgeLeaderboardCurrency }, PlayGamesPlatform.Instance.leaderboardShown);
		Scenes.Tap("B_ChapterPageButtons.button share");
		// Single() also checks that exactly one share happened.
		Assert.StartsWith("Join your friend " + GSave.pName + " in Knowledge Kombat quest.", Host.SharedTexts.Single());
		Scenes.Tap("B_ChapterPageButtons.back");
		Assert.Equal("s2_1_Chapters", Application.loadedLevelName);
		Scenes.Tap("B_ChapterPageButtons.button logout");
		Assert.True(PlayGamesPlatform.Instance.signedOut);
		Assert.Equal("s2_LoginScene", Application.loadedLevelName);
	}

	// The notices show one after another, each marked watched, blocking the page buttons until the last
	// is closed; a notice opens its link.
	[Fact]
	public void NoticesShowOneAfterAnotherAndOpenTheirLinks() {
		// Two notices make it possible to check that they show in turn.
		Server.notices.Add(new Notice { notificationID = 7, link = "https://example.org/a", image = "a.png" });
		Server.notices.Add(new Notice { notificationID = 8, link = "https://example.org/b", image = "b.png" });
		// This flag turns notices on, and it reads 0 after the last notice closes.
		PlayerPrefs.SetInt("Notification", 1);
		A22_ChapterSelectScript chapters = Chapters();
		Assert.NotNull(chapters.noticeSprite.sprite2D);
		// A notice is marked watched when it shows, not when it is queued, so notice 8 is absent
		// until the first one closes.
		Assert.Equal(1, Player().watched[7]);
		Assert.False(Player().watched.ContainsKey(8));
		Assert.False(chapters.menuBtns[0].GetComponent<BoxCollider2D>().enabled);
		chapters.ClickNotice();
		chapters.CloseNotice();
		Assert.Equal(1, Player().watched[8]);
		chapters.ClickNotice();
		chapters.CloseNotice();
		// Lets the closing fade end, so alpha reads 0.
		Host.Run(0.5f);
		Assert.Equal(new[] { "https://example.org/a", "https://example.org/b" }, Host.OpenedURLs);
		Assert.Equal(2, Player().watched.Count);
		Assert.True(chapters.menuBtns[0].GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0f, chapters.noticeSprite.alpha);
		Assert.Equal(0, PlayerPrefs.GetInt("Notification"));
	}

	// With the server out of reach no notice shows and the buttons stay free.
	[Fact]
	public void NoNoticeWhenTheServerIsOutOfReach() {
		Server.notices.Add(new Notice { notificationID = 7, link = "https://example.org/a", image = "a.png" });
		Server.unreachable = true;
		PlayerPrefs.SetInt("Notification", 1);
		A22_ChapterSelectScript chapters = Chapters();
		Assert.Null(chapters.noticeSprite.sprite2D);
		Assert.True(chapters.menuBtns[0].GetComponent<BoxCollider2D>().enabled);
		// The failure is logged, not thrown.
		Assert.Contains(Host.Log, line => line.StartsWith("-- get_notifications Request Failed"));
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("Exception"));
	}

	// Escape (back) asks to exit; YES quits, Cancel stays.
	[Theory]
	[InlineData(AndroidDialogResult.YES, true)]
	[InlineData(AndroidDialogResult.NO, false)]
	public void EscapeAsksToExit(AndroidDialogResult answer, bool quits) {
		Chapters();
		// The answer is set before Escape so the dialog resolves without input.
		AndroidDialog.hostAnswer = answer;
		Host.Key(KeyCode.Escape);
		Host.Run(0.2f);
		Assert.Equal(new[] { "Exit?" }, AndroidDialog.shown);
		Assert.Equal(quits, Host.quitCalled);
	}

	// The LC popup hides the chapter scroll while open; the update popup's button opens the store page.
	[Fact]
	public void LcAndUpdatePopupsOpenAndClose() {
		A22_ChapterSelectScript chapters = Chapters();
		chapters.ShowLCPopup();
		Host.Run(0.5f);
		Assert.False(chapters.scrollUI.activeSelf);
		// After the 0.5 s fade, the value is fully in (1) or fully out (0).
		Assert.Equal(1f, chapters.lcPopup.GetComponent<TweenAlpha>().value);
		chapters.CloseLCPopup();
		Host.Run(0.5f);
		Assert.True(chapters.scrollUI.activeSelf);
		Assert.Equal(0f, chapters.lcPopup.GetComponent<TweenAlpha>().value);
		chapters.OpenUpdatePopup(false);
		Assert.True(chapters.updatePopup.activeSelf);
		chapters.UpdateButtonPressed();
		// The update button opens the store page (rateUrl).
		Assert.Equal(new[] { GRead.rateUrl }, Host.OpenedURLs);
		chapters.CloseUpdatePopup();
		Assert.False(chapters.updatePopup.activeSelf);
	}

	// The story shows the chapter's title and its season's comic pages; Next and Back move through them,
	// Next on the last page goes on to the menu.
	[Fact]
	public void StoryPagesMoveWithNextAndBack() {
		// Only page 1 of season 2 gets a sprite, so the assertion can tell the registered page
		// apart.
		Texture2D blank = new Texture2D(8, 8);
		Sprite page = Sprite.Create(blank, new Rect(0, 0, 8, 8), Vector2.zero);
		Resources.Register("Start of season 2/2-Comic-Page-1", page);
		GState.chapterNum = 2;
		Application.LoadLevel("s2_5_story");
		Host.Step();
		A_Story story = Scenes.Find<A_Story>();
		// chapterNames counts from 0 and chapterNum from 1, so chapter 2 titles "Polynomials",
		// like chapterNames[1].
		Assert.Equal("Polynomials...\nBegins now!", story.gameNameText.text);
		Assert.Equal(2, story.pages.Count(p => p.activeSelf));
		Assert.Same(page, story.pages[0].GetComponent<SpriteRenderer>().sprite);
		Assert.False(story.backBtn.activeSelf);
		// The seen flag is set when the story opens, not when it finishes.
		Assert.Equal(1, PlayerPrefs.GetInt("showStory2"));

		// The first Next only hides the title text; the second moves the camera.
		Scenes.Tap("Next");
		Assert.False(story.textObjects.activeSelf);
		Scenes.Tap("Next");
		Host.Run(2f);
		Assert.True(story.backBtn.activeSelf);
		// The camera glides, so positions are compared to two decimals after the 2 s move.
		Assert.Equal(story.pages[1].transform.position.x, Camera.main.transform.position.x, 2);
		Scenes.Tap("Back");
		Host.Run(2f);
		Assert.False(story.backBtn.activeSelf);
		Assert.Equal(story.pages[0].transform.position.x, Camera.main.transform.position.x, 2);
		Scenes.Tap("Next");
		Host.Run(2f);
		Scenes.Tap("Next");
		Assert.Equal("s3_MenuScene", Application.loadedLevelName);
	}

	// GState: a season's creature, three seasons each of shark, croc and walrus, then the monster.
	[Theory]
	[InlineData(1, 0)]
	[InlineData(3, 0)]
	[InlineData(4, 1)]
	[InlineData(7, 2)]
	[InlineData(9, 2)]
	[InlineData(10, 3)]
	[InlineData(13, 3)]
	public void SeasonCreature(int season, int creature) {
		// Seasons 1–3 give 0, 4–6 give 1, 7–9 give 2, and 10 or later give 3.
		Assert.Equal(creature, GState.getGameInt(season));
	}

	// GState: text breaks between words to fit the box; a word wider than the box keeps its line.
	[Theory]
	[InlineData("Real Numbers", 4.3f, "Real\nNumbers")]
	[InlineData("Circles", 4.3f, "Circles")]
	[InlineData("Area of a Cone", 8f, "Area of a\nCone")]
	[InlineData("Area of a Cone", 12f, "Area of a Cone")]
	public void TextBreaksToFitTheBox(string text, float width, string lines) {
		TextMesh mesh = new GameObject("mesh").AddComponent<TextMesh>();
		// At width 4.3, "Real Numbers" breaks but "Circles" fits on one line.
		Assert.Equal(lines, GState.formatTextToBoxSize(text, mesh, width));
	}
}
