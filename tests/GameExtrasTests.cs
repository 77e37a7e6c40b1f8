using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The level's power-ups, popups and scenery (see Level in GameTests.cs).
public class GameExtrasTests {

	public GameExtrasTests() {
		Scenes.Start();
	}

	// +5 s adds five seconds; the power-up is used up and saved, and a second one waits for
	// the next question.
	[Fact]
	public void TimerPowerupAddsFiveSeconds() {
		// With power-ups on, keys powerup10 to powerup17 each hold one, so button powerupN uses
		// powerup1(N-1).
		Level.Play(1, true);
		Host.Run(4f);
		int left = GState.timeLeft;
		Scenes.Tap("B_GameButtons.powerup1");
		Host.Step();
		Assert.Equal(left + 5, GState.timeLeft);
		Assert.False(Level.Shown("B_GameButtons.powerup1"));
		// powerup10 is the +5 s key.
		Assert.Equal(0, PlayerPrefs.GetInt("powerup10"));
		// A second power-up on the same question stays unused: its button remains and the
		// multiplier stays 1.
		Level.Tap("powerup8");
		Assert.True(Level.Shown("B_GameButtons.powerup8"));
		Assert.Equal(1, GState.scoreMultiplier);
	}

	// The hint shows the question's hint until ok; answers wait meanwhile.
	[Fact]
	public void HintPowerupShowsTheHint() {
		Level.Play(1, true);
		Level.Tap("powerup2");
		// The hint box sits at y 0.18 while open and is parked at 8.
		Assert.Equal(0.18f, Level.Y("hintBox"), 2);
		// rowNum counts from 1.
		string entry = G_QuestionBank.questions[GState.rowNum - 1];
		Assert.Equal(entry.Split('@')[2], Level.Text("hintTextMesh").Replace("\n", " "));
		Level.Answer(true);
		// The answer given while the hint is open does not count.
		Assert.Equal(0, GState.fourInARow);
		Level.Tap("hintOk");
		Assert.Equal(8f, Level.Y("hintBox"), 2);
		Assert.Equal(GState.eLevelState.GAMESCREEN, GState.LevelState);
	}

	// The bird flies to the right answer's button.
	[Fact]
	public void BirdPowerupPointsAtTheAnswer() {
		Level.Play(1, true);
		Level.Tap("powerup3");
		Host.Run(0.3f);
		string answer = GState.currentAnswer == "T" ? "trueButton" : "falseButton";
		Assert.Equal(Scenes.Find(answer).transform.position, Scenes.Find("powerupBird").transform.position);
	}

	// The booster answers for the player and speeds the boat on, scoring nothing.
	[Fact]
	public void BoosterPowerupSpeedsToTheNextQuestion() {
		Level.Play(1, true);
		Level.Tap("powerup4");
		Host.Run(1.6f);
		// The booster leaves one in a row, question 2 and a score of 0.
		Assert.Equal((1, 2, 0), (GState.fourInARow, GState.currentQuestionNum, GState.levelScore));
		Assert.False(GState.isBooster);
	}

	// Flip asks another variant of the same concept.
	[Fact]
	public void FlipPowerupAsksAnotherVariant() {
		Level.Play(1, true);
		int row = GState.rowNum;
		Level.Tap("powerup5");
		Host.Run(0.5f);
		Assert.NotEqual(row, GState.rowNum);
		Assert.Equal(1, GState.currentQuestionNum);
		Assert.Equal(G_QuestionBank.questions[GState.rowNum - 1].Split('@')[0], Level.Text("questionTextMesh").Replace("\n", " "));
	}

	// The ice block freezes the shark and the clock for five seconds.
	[Fact]
	public void IceBlockPowerupStopsTheClock() {
		Level.Play(1, true);
		Level.Tap("powerup6");
		int left = GState.timeLeft;
		Assert.True(Level.Shark().iceBlock.activeSelf);
		// The clock holds for the first 4 s. By 6 s the five-second freeze is over and time runs
		// again.
		Host.Run(4f);
		Assert.Equal(left, GState.timeLeft);
		Host.Run(2f);
		Assert.False(Level.Shark().iceBlock.activeSelf);
		Assert.True(GState.timeLeft < left);
	}

	// The shield takes a wrong answer as right for ten points; the net goes with the question.
	[Fact]
	public void ShieldPowerupSavesAWrongAnswer() {
		Level.Play(1, true);
		Level.Tap("powerup7");
		Assert.True(Level.Shark().net.activeSelf);
		Level.Answer(false);
		Host.Run(4.5f);
		// Hearts stay at 3 and the saved answer scores a flat 10, against 20 for a prompt right
		// answer.
		Assert.Equal((3, 1, 10, 2), (GState.heartsLeft, GState.fourInARow, GState.levelScore, GState.currentQuestionNum));
		Assert.False(GState.isNet);
		Assert.False(Level.Shark().net.activeSelf);
	}

	// 2X doubles the time points of the answer.
	[Fact]
	public void DoubleScorePowerup() {
		Level.Play(1, true);
		Level.Tap("powerup8");
		Level.Answer(true);
		Host.Run(2.5f);
		// A prompt right answer gives 10 plus 10 time points, and 2X doubles only the time part:
		// 10 + 2 × 10 = 30.
		Assert.Equal("30", Level.Text("scoreText"));
	}

	// On a won even level the boat collects its power-up, which is kept for the next levels.
	[Fact]
	public void CollectedPowerupIsKept() {
		// Level 2 is even, so the boat collects a power-up.
		Level.Play(2);
		for (int i = 0; i < 3; i++)
			Level.Right();
		Level.Answer(true);
		Host.Run(4f);
		Assert.True(Level.Shown("uBg"));
		// The game is paused while the power-up popup shows.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Timer", Level.Text("uTitleText"));
		Level.Tap("powerupContinue");
		Host.Run(6f);
		Assert.True(Level.Shown("gameWonPopup"));
		// The collected Timer is saved under powerup10.
		Assert.Equal(1, PlayerPrefs.GetInt("powerup10"));
		Level.Play(3);
		// Level 3 shows only the kept Timer.
		Assert.True(Level.Shown("B_GameButtons.powerup1"));
		Assert.False(Level.Shown("B_GameButtons.powerup2"));
	}

	// Pause opens the quit popup (answers and notes wait), keep playing closes it, Escape
	// opens it again and quit goes to the menu.
	[Fact]
	public void PauseKeepPlayingAndQuit() {
		Level.Play(1);
		Level.Tap("pause");
		Assert.True(Level.Shown("quitPopup"));
		Assert.True(Level.Shown("blackBackDrop"));
		// Answers and notes are ignored while paused.
		Level.Answer(true);
		Level.Tap("notes");
		Assert.Equal(0, GState.fourInARow);
		Assert.False(Level.Shown("learnNote"));
		Level.Tap("keepPlaying");
		Assert.False(Level.Shown("quitPopup"));
		Assert.Equal(GState.eLevelState.GAMESCREEN, GState.LevelState);
		Host.Key(KeyCode.Escape);
		Host.Run(0.6f);
		Assert.True(Level.Shown("quitPopup"));
		Level.Tap("quit");
		Assert.Equal(("s3_MenuScene", GState.eJumpToState.QUITGAME), (Application.loadedLevelName, GState.JumpState));
	}

	// Notes show the concept's slide with its sound; the sound button mutes and replays it;
	// back returns to the question.
	[Fact]
	public void NotesShowTheSlide() {
		Level.Play(1);
		Level.Tap("notes");
		Assert.True(Level.Shown("learnNote"));
		Assert.False(Level.Shown("answerQuestionTime"));
		Assert.Same(GState.slideSprites[Level.Slide("C", 1, 1)], Scenes.Find("contentImage").GetComponent<SpriteRenderer>().sprite);
		// Opening the notes plays the sound once.
		Assert.Equal(1, Host.Played.Count(clip => clip == "slide1"));
		Level.Tap("slideAudio");
		Assert.Equal((false, 0, "on"), (GState.slideSound, PlayerPrefs.GetInt("slideAudio"), Level.Image("B_GameButtons.slideAudio")));
		// Unmuting replays the clip, which brings the count to two.
		Level.Tap("slideAudio");
		Assert.Equal((true, "off"), (GState.slideSound, Level.Image("B_GameButtons.slideAudio")));
		Assert.Equal(2, Host.Played.Count(clip => clip == "slide1"));
		Level.Tap("backButton");
		Assert.False(Level.Shown("learnNote"));
		Assert.True(Level.Shown("answerQuestionTime"));
	}

	// The video button opens the level's video, the leaderboard button the chapter's board.
	[Fact]
	public void VideoAndLeaderboard() {
		Level.Play(4);
		Level.Tap("video");
		Level.Tap("leaderboard");
		// Both indexes of videoLinks count from 0, so [0, 3] is chapter 1, level 4.
		Assert.Equal(GRead.videoLinks[0, 3], Host.OpenedURLs.Single());
		Assert.Equal(GRead.learningLeaderBoard[0], PlayGamesPlatform.Instance.leaderboardShown.Single());
	}

	// Backdrop, waves and clouds scroll in loops, fish swim out one a second, the animal bobs.
	[Fact]
	public void SceneryScrollsAndSpawns() {
		Level.Play(1);
		Transform cloud = Scenes.Find("cloud").transform;
		// Starting the cloud at the left edge forces it to wrap within the 6 s.
		cloud.localPosition = new Vector3(-7.5f, 1, 0);
		Host.Run(6f);
		float bg1 = Scenes.Find("bg1").transform.position.x, bg2 = Scenes.Find("bg2").transform.position.x;
		Assert.InRange(bg1, -7.8f, 7.8f);
		// The two backdrops keep about one screen (7.5 to 7.8) apart as they loop.
		Assert.InRange(System.Math.Abs(bg1 - bg2), 7.5f, 7.8f);
		Assert.InRange(cloud.localPosition.x, 4f, 7.67f);
		Transform fish = Scenes.Find("fishEmitter").transform;
		// Ten fish are pooled, and one swims out each second, so 5 or 6 are active after 6 s.
		Assert.Equal(10, fish.childCount);
		Assert.Equal("levelFish0(Clone)", fish.GetChild(0).name);
		Assert.InRange(Enumerable.Range(0, 10).Count(i => fish.GetChild(i).gameObject.activeSelf), 5, 6);
		Assert.InRange(Level.Y("animalIsland"), -2.4f, -2f);
		Assert.Equal("jumpSprites8", Level.Image("animalIsland"));
	}

	// A right answer lights its circle; the question box leaves right and comes back from the left.
	[Fact]
	public void QuestionBoxSlidesToTheNextQuestion() {
		Level.Play(1);
		Level.Answer(true);
		Assert.Equal("won1", Level.Image("questionCircles"));
		float min = 0, max = 0;
		// 150 frames cover the slide out to the right and the return from the left.
		for (int i = 0; i < 150; i++) {
			Host.Step();
			min = System.Math.Min(min, Scenes.Find("questionBox").transform.position.x);
			max = System.Math.Max(max, Scenes.Find("questionBox").transform.position.x);
		}
		Assert.True(max >= 7 && min < -5);
		Assert.Equal(0f, Scenes.Find("questionBox").transform.position.x, 2);
		Assert.Equal(GState.eQuestionBoxState.IDLE, GState.qBoxState);
	}

	// The music loops at 0.7, silent with the music off.
	[Theory]
	[InlineData(1, 0.7f)]
	[InlineData(0, 0f)]
	public void MusicPlaysAtItsVolume(int music, float volume) {
		PlayerPrefs.SetInt("gameMusic", music);
		Level.Play(1);
		Host.Step();
		AudioSource source = Scenes.Find("music").GetComponent<AudioSource>();
		Assert.Equal((volume, true, "gameSoundLoop"), (source.volume, source.loop, source.clip.name));
	}

	// Question, question-only and solution images come from GSave's dictionaries.
	[Fact]
	public void QuestionImagesFromTheDictionaries() {
		Level.Play(1);
		// With the dictionaries empty there is no image.
		Assert.Null(Level.Image("questionBox"));
		Sprite picture = Sprite.Create(new Texture2D(1, 1), new Rect(), Vector2.zero);
		GSave.qImageSpriteList = GSave.qImageOnlySpriteList = GSave.solutionSpriteList = new[] { picture };
		GSave.qImageDict[new QImageTuple(1, 1)] = 0;
		// These keys include the current row, so only the variant on screen gets the picture.
		GSave.qImageOnlyDict[new QImageTriple(1, 1, GState.rowNum)] = 0;
		GSave.solutionDict[new QImageTriple(1, 1, GState.rowNum)] = 0;
		Host.Step();
		foreach (string box in new[] { "questionBox", "questionOnlyImage", "solutionBox" })
			Assert.Same(picture, Scenes.Find(box).GetComponent<SpriteRenderer>().sprite);
		// With a question image shown, the text anchors at the top at y 3.8.
		Assert.Equal((TextAnchor.UpperCenter, 3.8f), (Scenes.Find("questionTextMesh").GetComponent<TextMesh>().anchor, Level.Y("questionTextMesh")));
	}

	// Effects end themselves: the cloud puff grows and goes after a second, the chain plays
	// its frames once, the error box closes after 5 s or on a click.
	[Fact]
	public void EffectsEndThemselves() {
		Level.Play(1);
		B_CloudExpandScript puff = Scenes.Spawn<B_CloudExpandScript>("puff");
		B_ChainAnim chain = Scenes.Spawn<B_ChainAnim>("chain");
		B_ErrorBoxClicked error = Scenes.Spawn<B_ErrorBoxClicked>("errorBox");
		// Host.Click needs a collider to hit.
		error.gameObject.AddComponent<BoxCollider2D>();
		Host.Run(0.8f);
		// After 0.8 s the puff has scaled to 0.8.
		Assert.Equal(0.8f, puff.transform.localScale.x, 2);
		Assert.Equal("chains11", chain.chainObject.sprite2D.name);
		Host.Run(3.7f);
		// At 4.5 s the puff and the chain are gone. The error box lasts until 5 s.
		Assert.Equal((false, false, true), (puff.gameObject.activeSelf, chain.gameObject.activeSelf, error.gameObject.activeSelf));
		Host.Run(1f);
		Assert.False(error.gameObject.activeSelf);
		error.gameObject.SetActive(true);
		Host.Click(error.gameObject);
		Host.Run(0.1f);
		Assert.False(error.gameObject.activeSelf);
	}
}
