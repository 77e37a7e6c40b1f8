using System.Collections.Generic;
using System.Linq;
using GameServer;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// A level of chapter 1, started as the island map leaves it (A22.ChapterClicked, A3.lockedIslandPressed).
static class Level {

	public static void Play(int level, bool powerups = false) {
		// Seeding by level keeps each level's question choice repeatable.
		Random.InitState(level);
		GState.sliderNum = 0;
		GState.chapterNum = 1;
		GState.levelNum = level;
		GState.isNet = GState.isBooster = false;
		// Writes keys powerup10 to powerup17.
		for (int i = 0; powerups && i < 8; i++)
			PlayerPrefs.SetInt("powerup1" + i, 1);
		// Four slides per level. Clips are named slide1 to slide4 so that played sounds can be
		// counted.
		for (int i = 1; i <= 4; i++) {
			GState.slideSprites[Slide("C", level, i)] = Sprite.Create(new Texture2D(1, 1), new Rect(), Vector2.zero);
			GState.slideAudios[Slide("A", level, i)] = new AudioClip();
			GState.slideAudios[Slide("A", level, i)].name = "slide" + i;
		}
		// The load order follows the island map: the question bank first, then saves and skill
		// data for every level of chapter 1.
		G_QuestionBank.questions = G_QuestionBank.getQuestionBank(1);
		GSave.init();
		GSave.loadGlobalData();
		GSave.loadPowerupValues();
		for (int i = 1; i <= GRead.totalNumberOfLevels[0]; i++)
			GSave.loadSkillData(i);
		GSave.loadPreviousScores();
		Application.LoadLevel("s4_Game");
		Host.Step();
	}

	/// <summary>
	/// For example, kind "C", level 1, n 1 gives chapterCode[0].C.bookCode[0].1.1.
	/// </summary>
	public static string Slide(string kind, int level, int n) {
		return GRead.chapterCode[0] + "." + kind + "." + GRead.bookCode[0] + "." + level + "." + n;
	}

	public static void Answer(bool right) {
		// currentAnswer "T" means true is the right answer.
		Scenes.Tap((GState.currentAnswer == "T") == right ? "trueButton" : "falseButton");
	}

	// A right answer and the boat's trip to the next screen, where the next question waits.
	public static void Right() {
		Answer(true);
		// 4.5 s covers the scoring and the boat's trip to the next screen.
		Host.Run(4.5f);
	}

	public static void Win() {
		for (int i = 0; i < 3; i++)
			Right();
		Answer(true);
		// 6 s lets the last answer reach the won popup.
		Host.Run(6f);
	}

	public static void Wrong(bool replay) {
		Answer(false);
		// 1.5 s covers the bite and the solution box.
		Host.Run(1.5f);
		if (replay) {
			Scenes.Tap("B_GameButtons.replay");
			Host.Run(1f);
		}
	}

	public static void Tap(string button) {
		Scenes.Tap("B_GameButtons." + button);
		// Each tap gets 0.6 s for its popup to move.
		Host.Run(0.6f);
	}

	public static string Text(string name) {
		return Scenes.Find(name).GetComponent<TextMesh>().text;
	}

	public static string Image(string name) {
		Sprite sprite = Scenes.Find(name).GetComponent<SpriteRenderer>().sprite;
		return sprite == null ? null : sprite.name;
	}

	public static bool Shown(string name) {
		// Uses activeInHierarchy, so an object under a hidden parent counts as hidden.
		return Scenes.Find(name).activeInHierarchy;
	}

	public static float Y(string name) {
		return Scenes.Find(name).transform.position.y;
	}

	public static P_SharkControllerScript Shark() {
		// The shark is the camera's first child.
		return Camera.main.transform.GetChild(0).GetComponent<P_SharkControllerScript>();
	}

	public static (string url, Dictionary<string, string> fields)[] Sent(string action) {
		// Requests without an action field never match.
		return Server.requests.Where(r => r.fields.GetValueOrDefault("action") == action).ToArray();
	}
}

public class GameTests {

	public GameTests() {
		Scenes.Start();
	}

	// Four right answers win: the boat reaches the next screen each time, the level is saved,
	// the finish attempt sent, the leaderboard told; continue shows the performance, next the menu.
	[Fact]
	public void FourRightAnswersWinTheLevel() {
		Level.Play(1);
		for (int n = 1; n <= 3; n++) {
			Level.Right();
			// The boat moves 12 units for each question.
			Assert.Equal(12 * n, Scenes.Find("answerQuestionTime").transform.position.x);
			Assert.Equal(n + 1, GState.currentQuestionNum);
		}
		Level.Answer(true);
		Host.Run(6f);
		Assert.True(Level.Shown("gameWonPopup"));
		Assert.False(Level.Shown("bonusCoin"));
		Assert.Equal("100", Level.Text("wonScoreText"));
		Assert.Equal(2, PlayerPrefs.GetInt("skillState11"));
		Assert.Equal(100, PlayerPrefs.GetInt("levelTotalScore11"));
		Assert.Equal(100, PlayerPrefs.GetInt("oldScores104"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentIslandNum1"));
		Assert.Equal(4, Level.Sent("attempt_question").Count(r => r.fields["result"] == "1"));
		var finish = Level.Sent("finish_skill_attempt").Single().fields;
		Assert.Equal(("1", "100", "3"), (finish["success"], finish["learningCurrency"], finish["stars"]));
		Assert.Equal(100, PlayGamesPlatform.Instance.scores[GRead.learningLeaderBoard[0]]);
		Assert.Equal(0, PlayerPrefs.GetInt("numAttemptSnapshots"));

		Level.Tap("continue");
		Assert.True(Level.Shown("gamePerformancePopup"));
		// 20 heart points plus 80 skill points make 100.
		Assert.Equal(("20/20", "80/80", "100/100"), (Level.Text("pHeartScore"), Level.Text("pSkillScore"), Level.Text("pTotalScore")));
		Assert.StartsWith("Strong conceptual Clarity!", Level.Text("feedbackText").Replace("\n", " "));
		Assert.False(Level.Shown("B_GameButtons.notes1"));
		Level.Tap("next");
		Assert.Equal("s3_MenuScene", Application.loadedLevelName);
	}

	// A right answer scores ten and half the seconds left (rounded), shown when the boat has moved.
	[Theory]
	[InlineData(0f, 20)]
	[InlineData(6.3f, 17)]
	[InlineData(18.2f, 11)]
	public void RightAnswerScoresByTimeLeft(float wait, int score) {
		// The score is 10 plus half the seconds left of 20, rounded. A wait of 6.3 gives 10 +
		// round(6.85) = 17, and 18.2 gives 10 + round(0.9) = 11.
		Level.Play(1);
		Host.Run(wait);
		Level.Answer(true);
		// The score updates only once the boat has moved.
		Assert.Equal("0", Level.Text("scoreText"));
		Host.Run(2.5f);
		Assert.Equal(score.ToString(), Level.Text("scoreText"));
	}

	// A finish the server does not take is kept as a snapshot: refused (no attempt id, the
	// server was down at the start) or not reached (down at the end).
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void UnfinishedAttemptIsKeptAsSnapshot(bool downAtStart) {
		Server.unreachable = downAtStart;
		Level.Play(1);
		// The server is reachable at exactly one of the start and the finish.
		Server.unreachable = !downAtStart;
		Level.Win();
		Assert.Equal(1, PlayerPrefs.GetInt("numAttemptSnapshots"));
		string snapshot = PlayerPrefs.GetString("attemptSnapshot1");
		Assert.Contains("\"success\":true", snapshot);
		Assert.Contains("\"skillID\":" + GRead.chapterSkillStartValue[0], snapshot);
		Assert.Equal(4, snapshot.Split("\"result\":1").Length - 1);
	}

	// A wrong answer or time up costs a heart after the shark's bite and shows the solution;
	// taps then count for nothing; replay asks another variant of the same concept.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WrongAnswerOrTimeUpCostsAHeart(bool timeUp) {
		Level.Play(1);
		int row = GState.rowNum;
		// 21.5 s runs out the 20 s clock.
		if (timeUp)
			Host.Run(21.5f);
		else
			Level.Answer(false);
		Host.Run(1.5f);
		Assert.Equal(2, GState.heartsLeft);
		Assert.Equal("lostHeart", Level.Image("heart1"));
		// After the bite the shark sits 0.21 left of the camera.
		Assert.Equal(Camera.main.transform.position.x - 0.21f, Level.Shark().transform.position.x, 2);
		Assert.Equal(0.18f, Level.Y("solutionBox"), 2);
		Assert.Equal("-1", Level.Sent("attempt_question").Single().fields["result"]);
		// A tap after the mistake neither scores nor costs a heart.
		Level.Answer(true);
		Host.Run(1f);
		Assert.Equal((2, 0), (GState.heartsLeft, GState.fourInARow));

		Level.Tap("replay");
		Assert.Equal(8f, Level.Y("solutionBox"), 2);
		Assert.Equal(1, GState.currentQuestionNum);
		Assert.NotEqual(row, GState.rowNum);
		Assert.Equal("idle", Level.Image("questionCircles"));
		// The clock restarts at 20.
		Assert.Equal(20, GState.timeLeft);
	}

	// The third mistake loses; replay opens the lost popup, which saves the skill state 3 and
	// sends the lost attempt; learn goes back to the menu.
	[Fact]
	public void ThreeMistakesLoseTheLevel() {
		Level.Play(3);
		Level.Wrong(true);
		Level.Wrong(true);
		// The third mistake is not replayed. The later replay tap opens the lost popup.
		Level.Wrong(false);
		Assert.Equal(GState.eLevelState.LOSTSCREEN, GState.LevelState);
		Assert.Equal(0, GState.heartsLeft);
		Level.Tap("replay");
		Assert.True(Level.Shown("gameLostPopup"));
		Assert.Equal(3, PlayerPrefs.GetInt("skillState13"));
		Assert.Equal(1, PlayerPrefs.GetInt("lostThrice"));
		var finish = Level.Sent("finish_skill_attempt").Single().fields;
		Assert.Equal(("0", "0", "0"), (finish["success"], finish["learningCurrency"], finish["stars"]));
		Level.Tap("learn");
		Assert.Equal("s3_MenuScene", Application.loadedLevelName);
	}

	// A level won after a mistake shows its note on the performance popup; the note opens the
	// concept's slide and back returns to the popup.
	[Fact]
	public void MistakeNoteOpensItsSlide() {
		Level.Play(5);
		Level.Wrong(true);
		Level.Win();
		Level.Tap("continue");
		// One lost heart costs 10 of the 20 heart points.
		Assert.Equal("10/20", Level.Text("pHeartScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("notes150"));
		Assert.True(Level.Shown("B_GameButtons.notes1"));
		Assert.False(Level.Shown("B_GameButtons.notes2"));
		Level.Tap("notes1");
		Assert.True(Level.Shown("learnNote"));
		Assert.False(Level.Shown("gamePerformancePopup"));
		Assert.Same(GState.slideSprites[Level.Slide("C", 5, 1)], Scenes.Find("contentImage").GetComponent<SpriteRenderer>().sprite);
		Assert.Contains("slide1", Host.Played);
		Level.Tap("backButton");
		Assert.False(Level.Shown("learnNote"));
		Assert.True(Level.Shown("gamePerformancePopup"));
	}
}
