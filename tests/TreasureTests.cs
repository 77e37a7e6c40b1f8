/*
 * Drives chapter 10's treasure round end to end. The constructor seeds saved state and signs in.
 * Load takes the menu into the treasure scene, and Play starts the round and answers all ten
 * questions, recording the score after each. Assertions then read back the requests Server
 * received (filtered by their action field), the PlayerPrefs values, the Play Games scores and
 * leaderboards, and the texts and popups on screen. Every test calls Load before tapping anything
 * in the treasure scene.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using GameServer;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class TreasureTests {

	// Chapter 10's treasure; its six levels scored 100 coins each; the player signed in to Play Games.
	public TreasureTests() {
		Scenes.Start();
		GState.chapterNum = 10;
		GState.gameSound = true;
		G_QuestionBank.treasureListA = G_QuestionBank.treasureList10A;
		G_QuestionBank.treasureListB = G_QuestionBank.treasureList10B;
		GSave.init();
		GSave.pEmail = "asha@mail.example";
		// Every saved level score is set to 100, so the six levels total 600, the base of the coin
		// sum checked in the first test.
		for (int i = 0; i < GSave.levelTotalScore.Length; i++)
			GSave.levelTotalScore[i] = 100;
		// The callback ignores the sign-in result; the tests later read scores posted to
		// PlayGamesPlatform.Instance.
		Social.localUser.Authenticate(ok => { });
		Host.Step();
	}

	// The unlocked treasure's popup on the island map; its play button loads the treasure scene.
	static void Load() {
		PlayerPrefs.SetInt("bTreasurePlayed10", 1);
		Application.LoadLevel("s3_MenuScene");
		Host.Step();
		A3_MenuController menu = Scenes.Find<A3_MenuController>();
		// The label press has to come before playGameButtonPressed, and the assertion checks that
		// the scene switch has happened by the time the call returns.
		menu.treasureLabelPressed(Vector2.zero);
		menu.playGameButtonPressed();
		Assert.Equal("s5_TreasureScene", Application.loadedLevelName);
		Host.Step();
	}

	static void Answer(bool right) {
		Scenes.Tap((GState.currentAnswer == "T") == right ? "trueButton" : "falseButton");
	}

	// Plays the ten questions, the first `wrong` ones answered wrongly; the score shown after each answer.
	static List<string> Play(int wrong) {
		Scenes.Tap("B_TreaureButtons.playButton");
		List<string> ladder = new List<string>();
		// The score is read right after each tap, before Host.Run moves to the next question. With
		// wrong = 2, questions 0 and 1 are answered wrongly and 2 to 9 rightly.
		for (int q = 0; q < 10; q++) {
			Answer(q >= wrong);
			ladder.Add(Text("scoreTextMesh"));
			Host.Run(1.1f);
		}
		return ladder;
	}

	static string Text(string name) {
		return Scenes.Find(name).GetComponent<TextMesh>().text;
	}

	static bool Shown(string name) {
		return Scenes.Find(name).activeSelf;
	}

	static List<Dictionary<string, string>> Sent(string action) {
		// A request with no action field yields null from GetValueOrDefault, so it never matches.
		return Server.requests.Select(r => r.fields).Where(f => f.GetValueOrDefault("action") == action).ToList();
	}

	// Ten right answers climb the ladder to 1000; the end saves and reports it and names a super brainiac.
	[Fact]
	public void TenRightAnswersWinTheScholarship() {
		Load();
		List<string> ladder = Play(0);
		// Each right answer adds 100, so ten give 1000.
		Assert.Equal(new[] { "100", "200", "300", "400", "500", "600", "700", "800", "900", "1000" }, ladder);
		Assert.Equal("10M0001", Sent("attempt_treasure_level").Single()["chapterID"]);
		Assert.All(Sent("attempt_treasure_question"), f => Assert.Equal(("1", "1"), (f["treasureAttemptID"], f["result"])));
		Assert.Equal(10, Sent("attempt_treasure_question").Count);
		Assert.Equal("1000", Sent("finish_treasure_level_attempt").Single()["knowledgeCurrency"]);
		Assert.Equal(1000, PlayerPrefs.GetInt("treasureScholarship10"));
		// Worked number: 600 + 6 * 600 / 10 = 600 + 360 = 960, the same figure expected in
		// rankCoinText and coinText.
		Assert.Equal(600 + 6 * 600 / 10, PlayerPrefs.GetInt("treasureCoins10"));
		Assert.Equal(("1000", "960"), (Text("rupeeText"), Text("rankCoinText")));
		Assert.Contains(GRead.knowledgeLeaderBoard[9], PlayGamesPlatform.Instance.leaderboardShown);
		Assert.Equal(1000, PlayGamesPlatform.Instance.scores[GRead.knowledgeLeaderBoard[9]]);
		Dictionary<string, string> brain = Server.superBrain["asha@mail.example"];
		Assert.Equal(("1000", "Y", "1"), (brain["t_kc"], brain["super_brainiac"], brain["trasure_played"]));
		Assert.Equal("Data updated", Text("errorText"));
		Assert.True(Shown("superBrainiacPopup"));
		Assert.False(Shown("winScreen"));
		Scenes.Tap("B_TreaureButtons.closeBrainiacPopup");
		Host.Run(1f);
		Assert.True(Shown("winScreen"));
		Assert.Equal("960", Text("coinText"));
	}

	// The super brainiac popup comes at 900 or more, and only the first time.
	[Theory]
	[InlineData(1, false, true)]
	[InlineData(2, false, false)]
	[InlineData(0, true, false)]
	public void SuperBrainiacPopupAt900Once(int wrong, bool alreadySuper, bool popup) {
		PlayerPrefs.SetInt("isSuperBrainiac", alreadySuper ? 1 : 0);
		Load();
		// wrong = 1 ends on 900, the lowest score that brings the popup; wrong = 2 ends on 800,
		// which does not.
		Assert.Equal(((10 - wrong) * 100).ToString(), Play(wrong).Last());
		Assert.Equal(popup, Shown("superBrainiacPopup"));
		Assert.Equal(!popup, Shown("winScreen"));
		// When the player was already a super brainiac, there is no popup, but the button, the
		// saved flag and the server's "Y" all stay.
		Assert.Equal(popup || alreadySuper, Shown("superBrainiacButton"));
		Assert.Equal(popup || alreadySuper ? 1 : 0, PlayerPrefs.GetInt("isSuperBrainiac"));
		Assert.Equal(popup || alreadySuper ? "Y" : "N", Server.superBrain["asha@mail.example"]["super_brainiac"]);
		// A wrong answer is reported as "-1", whereas a timed-out question is reported as "0".
		Assert.Equal(Enumerable.Repeat("-1", wrong), Sent("attempt_treasure_question").Take(wrong).Select(f => f["result"]));
	}

	// A question left to time out counts as unanswered; review steps through the ten with next and previous.
	[Fact]
	public void ReviewShowsEachAnswerAfterATimeOut() {
		PlayerPrefs.SetInt("isSuperBrainiac", 1);
		Load();
		Scenes.Tap("B_TreaureButtons.playButton");
		// The first answer is read before the timeout, because after the wait currentAnswer
		// belongs to a later question.
		string first = GState.currentAnswer == "T" ? "True" : "False";
		// 21 seconds with no tap lets the first question time out.
		Host.Run(21f);
		Assert.Equal("0", Sent("attempt_treasure_question").Single()["result"]);
		for (int q = 1; q < 10; q++) {
			Answer(true);
			Host.Run(1.1f);
		}
		Assert.Equal("900", Text("rupeeText"));
		Assert.Equal("lostMarker", Scenes.Find("questionMarkers0").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("wonMarker", Scenes.Find("questionMarkers1").GetComponent<SpriteRenderer>().sprite.name);
		Scenes.Tap("B_TreaureButtons.review");
		Assert.Equal(("1", "-", first), (Text("qNumText"), Text("yourAnsText"), Text("correctAnsText")));
		Assert.False(Shown("B_TreaureButtons.prevQuestion"));
		// Ten taps, one more than the nine needed to go from 1 to 10; the assertion shows the
		// extra tap leaves question 10 in place.
		for (int q = 2; q <= 11; q++)
			Scenes.Tap("B_TreaureButtons.nextQuestion");
		Assert.Equal("10", Text("qNumText"));
		// Question 10 was answered right, so both texts agree.
		Assert.Equal(Text("correctAnsText"), Text("yourAnsText"));
		Assert.False(Shown("B_TreaureButtons.nextQuestion"));
		Scenes.Tap("B_TreaureButtons.prevQuestion");
		Assert.Equal("9", Text("qNumText"));
		Assert.True(Shown("B_TreaureButtons.nextQuestion"));
		Scenes.Tap("B_TreaureButtons.revBack");
		Assert.True(Shown("winScreen"));
		Assert.False(Shown("reviewScreen"));
		Scenes.Tap("B_TreaureButtons.next");
		Assert.Equal("s3_MenuScene", Application.loadedLevelName);
	}

	// Back (the Escape key too) loads the menu before play, not during it.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BackLoadsTheMenuBeforePlay(bool playing) {
		Load();
		if (playing)
			Scenes.Tap("B_TreaureButtons.playButton");
		Host.Key(KeyCode.Escape);
		// One step lets the frame read the Escape key before the loaded scene is checked.
		Host.Step();
		Assert.Equal(playing ? "s5_TreasureScene" : "s3_MenuScene", Application.loadedLevelName);
	}

	// Offline, the finished attempt is kept as a snapshot to send later, and the player is told.
	[Fact]
	public void OfflineAttemptIsKeptAsSnapshot() {
		// Set before Load, so every request of the round fails.
		Server.unreachable = true;
		Load();
		Play(0);
		Assert.True(Shown("errorBox"));
		Assert.Equal("Please Connect to Internet", Text("errorText"));
		Assert.Equal(1000, PlayerPrefs.GetInt("treasureScholarship10"));
		Assert.Equal(1, PlayerPrefs.GetInt("numTreasureAttemptSnapshots"));
		// Snapshot keys are numbered from 1, and the count key above holds how many are stored.
		JsonElement snapshot = JsonDocument.Parse(PlayerPrefs.GetString("treasureAttemptSnapshot1")).RootElement;
		Assert.Equal(1000, snapshot.GetProperty("knowledgeCurrency").GetInt32());
		Assert.Equal("10M0001", snapshot.GetProperty("chapterID").GetString());
		Assert.Equal(10, snapshot.GetProperty("questions").GetArrayLength());
	}
}
