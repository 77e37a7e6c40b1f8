using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Practice: A62_Survive with B_GameButtonsSurvive in s6_Survive; the older A6_SurvivalScript in s6_Survival.
public class SurviveTests {

	public SurviveTests() {
		Scenes.Start();
		// Sounds are on so that each one played is recorded in Host.Played.
		GState.gameSound = true;
		GState.slideSound = true;
	}

	// The menu's practice button sets the mode and loads s6_Survive; the older s6_Survival is loaded after it.
	static MonoBehaviour Play(string scene, string mode = "Survival", int chapter = 2) {
		GState.chapterNum = chapter;
		// The question bank is loaded before the menu, which starts the practice from it.
		G_QuestionBank.questions = G_QuestionBank.getQuestionBank(chapter);
		Application.LoadLevel("s3_MenuScene");
		if (mode == "Time")
			Scenes.Find<A3_MenuController>().playTimeAttack();
		else
			Scenes.Find<A3_MenuController>().playSurvivalMode();
		// Both practice modes always open s6_Survive. The older s6_Survival scene is only reached
		// by loading it afterwards.
		Assert.Equal("s6_Survive", Application.loadedLevelName);
		if (scene != "s6_Survive")
			Application.LoadLevel(scene);
		// One frame runs the scene's start-up before the script is looked up.
		Host.Step();
		return Scenes.Find<A62_Survive>() ?? (MonoBehaviour)Scenes.Find<A6_SurvivalScript>();
	}

	static void Answer(bool right) {
		// "T" marks a true answer, so the button is chosen to match or to miss it.
		Scenes.Tap((GState.currentAnswer == "T") == right ? "trueButton" : "falseButton");
	}

	static string Text(string name) {
		return Scenes.Find(name).GetComponent<TextMesh>().text;
	}

	static string Sprite(string name) {
		return Scenes.Find(name).GetComponent<SpriteRenderer>().sprite?.name;
	}

	static bool Shown(string name) {
		return Scenes.Find(name).activeSelf;
	}

	// A right answer plays the jump, spawns five coins, then scores and moves on to the next question.
	[Theory]
	[InlineData("s6_Survive")]
	[InlineData("s6_Survival")]
	public void RightAnswerJumpsWithCoins(string scene) {
		MonoBehaviour practice = Play(scene);
		string question = Text("questionText");
		Answer(true);
		Assert.Contains("correctAnswerSnd", Host.Played);
		Assert.Equal("jumpFrames0", Sprite("player"));
		// collectCoins is private, so it is read by reflection.
		List<GameObject> coins = (List<GameObject>)practice.GetType().GetField("collectCoins", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(practice);
		Assert.Equal(5, coins.Count(c => c.activeSelf));
		// 2.3 s covers the jump and the coins before the next question. One right answer scores
		// 20.
		Host.Run(2.3f);
		Assert.Equal("20", Text("scoreText"));
		Assert.Equal(2, GState.levelNum);
		Assert.NotEqual(question, Text("questionText"));
		Assert.StartsWith("swimFrames", Sprite("player"));
	}

	// A wrong answer brings the shark and the bullet, costs a heart; replay goes on to the next question.
	[Theory]
	[InlineData("s6_Survive")]
	[InlineData("s6_Survival")]
	public void WrongAnswerBringsSharkAndBullet(string scene) {
		Play(scene);
		Answer(false);
		Assert.Contains("wrongAnswerSnd", Host.Played);
		Assert.True(Shown("bullet"));
		Host.Run(0.1f);
		Assert.Equal("frames1", Sprite("shark"));
		Host.Run(2f);
		// Three hearts less one mistake leaves 2.
		Assert.Equal((2, 1), (GState.heartsLeft, GState.mistakes));
		Scenes.Tap("B_GameButtonsSurvive.replay");
		Assert.Equal(2, GState.levelNum);
		Answer(true);
		Assert.Contains("correctAnswerSnd", Host.Played);
	}

	// The third mistake loses in Survival (replay then shows the lost popup), not in Time.
	[Theory]
	[InlineData("s6_Survive", "Survival", true)]
	[InlineData("s6_Survival", "Survival", true)]
	[InlineData("s6_Survive", "Time", false)]
	public void ThirdMistakeLosesInSurvival(string scene, string mode, bool lost) {
		MonoBehaviour practice = Play(scene, mode);
		// From the second answer on, replay moves to a new question before the next miss.
		for (int i = 0; i < 3; i++) {
			if (i > 0)
				Scenes.Tap("B_GameButtonsSurvive.replay");
			Answer(false);
			Host.Run(2.1f);
		}
		Assert.Equal(0, GState.heartsLeft);
		Assert.Equal(lost ? GState.eLevelState.LOSTSCREEN : GState.eLevelState.GAMESCREEN, GState.LevelState);
		if (!lost)
			return;
		if (practice is A6_SurvivalScript old)
			old.lostReplayPressed();
		else
			Scenes.Tap("B_GameButtonsSurvive.replay");
		Assert.True(Shown("gameLostPopup"));
		Assert.Equal(GState.eJumpToState.LOSTGAME, GState.JumpState);
		Assert.Contains("gameLostSnd", Host.Played);
	}

	// Answering every question of the chapter right wins, the popup showing the accuracy and the last
	// answer's points, which reach the score text only after it opens.
	[Theory]
	[InlineData("s6_Survive")]
	[InlineData("s6_Survival")]
	public void AllRightWinsWithAccuracy(string scene) {
		Play(scene);
		// Chapter 2 has 16 questions. Answering all right ends the level after the last one.
		for (int q = 0; q < 16; q++) {
			Answer(true);
			Host.Run(2.3f);
		}
		Assert.True(Shown("gameWonPopup"));
		Assert.Equal("16 / 16", Text("winAccuracyText"));
		Assert.Equal(Text("scoreText"), Text("winScoreText"));
		Assert.Equal(GState.eLevelState.WINSCREEN, GState.LevelState);
		Assert.Contains("gameWonSnd", Host.Played);
		Assert.False(Shown("player"));
	}

	// Replay on the last question opens the won popup with the timer stopped.
	[Fact]
	public void ReplayOnTheLastQuestionWinsWithTheTimerStopped() {
		Play("s6_Survival");
		for (int q = 0; q < 16; q++) {
			// The first 15 are right and the last is wrong, so only replay can end the level.
			Answer(q < 15);
			Host.Run(2.1f);
		}
		Scenes.Tap("B_GameButtonsSurvive.replay");
		Host.Run(1f);
		Assert.True(Shown("gameWonPopup"));
		Assert.Equal(GState.eTimer.FREEZETIME, GState.timeState);
	}

	// Time practice has no hearts and ends after 200 s with the won popup; continue goes back to the menu.
	[Fact]
	public void TimePracticeEndsAfter200Seconds() {
		Play("s6_Survive", "Time", 10);
		Assert.False(Shown("hearts"));
		Answer(true);
		// 190 s is short of the 200 s limit and 205 s is past it. The accuracy counts chapter 10's
		// 24 questions.
		Host.Run(190f, 0.5f);
		Assert.False(Shown("gameWonPopup"));
		Host.Run(15f, 0.5f);
		Assert.True(Shown("gameWonPopup"));
		Assert.Equal("1 / 24", Text("winAccuracyText"));
		Scenes.Tap("B_GameButtonsSurvive.continue");
		Assert.Equal(("s3_MenuScene", GState.eJumpToState.WONGAME), (Application.loadedLevelName, GState.JumpState));
	}

	// In Survival a question left to time out is a mistake.
	[Fact]
	public void TimeOutIsAMistakeInSurvival() {
		Play("s6_Survive");
		Assert.True(Shown("hearts"));
		// The timeout falls between 19 s and 23 s. It costs a heart, leaving 2 of 3.
		Host.Run(19f, 0.5f);
		Assert.DoesNotContain("wrongAnswerSnd", Host.Played);
		Host.Run(4f, 0.5f);
		Assert.Contains("wrongAnswerSnd", Host.Played);
		Assert.Equal(2, GState.heartsLeft);
	}

	// Pause opens the quit popup (answers wait), keep playing shrinks it away, quit goes to the menu.
	[Fact]
	public void PauseKeepPlayingAndQuit() {
		Play("s6_Survive");
		Scenes.Tap("B_GameButtonsSurvive.pause");
		Assert.True(Shown("quitPopup"));
		Answer(true);
		Assert.DoesNotContain("correctAnswerSnd", Host.Played);
		Scenes.Tap("B_GameButtonsSurvive.keepPlaying");
		Host.Run(0.5f);
		// After 0.5 s the popup has shrunk to zero scale.
		Assert.Equal(0f, Scenes.Find("quitPopup").transform.localScale.x);
		Assert.Equal(GState.eLevelState.GAMESCREEN, GState.LevelState);
		Scenes.Tap("B_GameButtonsSurvive.pause");
		Scenes.Tap("B_GameButtonsSurvive.quit");
		Assert.Equal(("s3_MenuScene", GState.eJumpToState.QUITGAME), (Application.loadedLevelName, GState.JumpState));
	}

	// On chapter 10 the video button opens the chapter's own video for the level.
	[Fact]
	public void VideoOnChapter10OpensItsLink() {
		Play("s6_Survive", "Survival", 10);
		Scenes.Tap("B_GameButtonsSurvive.video");
		// The table row is the chapter minus one, so chapter 10 is row 9.
		Assert.Equal(new[] { GRead.videoLinks[9, 0] }, Host.OpenedURLs);
	}

	// On chapter 8 (Coordinate Geometry) the video button opens a full web link.
	[Fact]
	public void VideoOnChapter8OpensAWebLink() {
		Play("s6_Survive", "Survival", 8);
		Scenes.Tap("B_GameButtonsSurvive.video");
		Assert.StartsWith("http://", Host.OpenedURLs.Single());
	}

	// Past the first level, the video button opens the video of the question's level.
	[Fact]
	public void VideoPastTheFirstLevelOpensThatLevelsLink() {
		Play("s6_Survive");
		for (int q = 0; q < 4; q++) {
			Answer(true);
			Host.Run(2.1f);
		}
		Assert.Equal(5, GState.levelNum);
		Scenes.Tap("B_GameButtonsSurvive.video");
		// At level 5 of chapter 2 the link is [1, 1], so the column is not simply the level minus
		// one.
		Assert.Equal(new[] { GRead.videoLinks[1, 1] }, Host.OpenedURLs);
	}

	// Notes show the slide and play the sound of the chapter's book code.
	[Theory]
	[InlineData("s6_Survive")]
	[InlineData("s6_Survival")]
	public void NotesShowTheChaptersSlide(string scene) {
		// Any of the four slides may be chosen, so all are registered and any one is accepted.
		for (int seed = 1; seed <= 4; seed++) {
			Resources.Register("slides/1.1." + seed, new UnityEngine.Sprite { name = "slide 1.1." + seed });
			Resources.Register("learnSnds/1.1." + seed, new AudioClip { name = "sound 1.1." + seed });
		}
		MonoBehaviour practice = Play(scene, "Survival", 10);
		if (practice is A6_SurvivalScript old)
			old.notesPressed();
		else
			Scenes.Tap("B_GameButtonsSurvive.notes");
		Assert.True(Shown("learnNote"));
		Assert.StartsWith("slide 1.1.", Sprite("contentImage"));
		Assert.Contains(Host.Played, p => p.StartsWith("sound 1.1."));
	}
}
