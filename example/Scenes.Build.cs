// The scenes of the game as the scripts load them by name (see Scenes.cs).
using UnityEngine;

public static partial class Scenes {

	// One button object a name, each with the script T and its buttonName.
	static void Buttons<T>(params string[] names) where T : MonoBehaviour {
		foreach (string name in names) {
			T button = Spawn<T>(typeof(T).Name + "." + name);
			typeof(T).GetField("buttonName").SetValue(button, name);
		}
	}

	static partial void BuildLogin() {
		Spawn<LoginScript>("LoginScript");
		Spawn<RegistrationScreen>("RegistrationScreen");
		Spawn<A2_LoginSceneScript>("touchToContinue");
	}

	static partial void BuildChapters() {
		A22_ChapterSelectScript chapters = Spawn<A22_ChapterSelectScript>("A22_ChapterSelectScript");
		// The scroll holds thirteen chapter boxes, each the place it centres on.
		chapters.chapterBoxes.RemoveRange(13, chapters.chapterBoxes.Count - 13);
		for (int i = 0; i < 13; i++) {
			chapters.chapterBoxes[i].transform.parent = chapters.childCenter.transform;
			chapters.chapterBoxes[i].transform.localPosition = new Vector3(i * 4, 0, 0);
			chapters.toPos[i] = chapters.chapterBoxes[i].transform;
		}
		Buttons<B_ChapterPageButtons>("back", "button Leaderbaord", "button learning", "button knowledge", "button share", "button logout");
		Spawn<AchievementsManager>("AchievementsManager");
	}

	static partial void BuildStory() {
		A_Story story = Spawn<A_Story>("A_Story");
		story.nextBtn = Spawn<B_StoryBtns>("Next").gameObject;
		story.backBtn = Spawn<B_StoryBtns>("Back").gameObject;
		Spawn<B_StoryBtns>("Skip");
	}

	static partial void BuildMenu() {
		Spawn<A3_MenuController>("A3_MenuController");
		Spawn<PerformanceController>("PerformanceController");
		Spawn<TreasureRevision>("treasureRevisionPopup");
		Spawn<B_LampIcon>("lamp");
		Spawn<B_MenuShowLeaderboard>("leaderboard");
		Spawn<AchievementsManager>("AchievementsManager");
	}

	static partial void BuildGame() {
		A4_GameController game = Spawn<A4_GameController>("A4_GameController");
		game.trueButton = Spawn<B_TrueFalseTouched>("trueButton");
		game.falseButton = Spawn<B_TrueFalseTouched>("falseButton");
		Spawn<B_TimerScript>("answerQuestionTime");
		Buttons<B_GameButtons>("pause", "keepPlaying", "quit", "continue", "next", "learn", "backButton", "notes", "notes1", "notes2", "notes3",
			"replay", "video", "slideAudio", "powerupContinue", "hintOk", "powerup1", "powerup2", "powerup3", "powerup4", "powerup5",
			"powerup6", "powerup7", "powerup8", "leaderboard");
		Spawn<B_ConfettiEmitter>("confettiEmitter");
		Spawn<B_HeartsLeft>("hearts");
		Spawn<B_MusicScript>("music");
		Spawn<AchievementsManager>("AchievementsManager");
	}

	static partial void BuildTreasure() {
		Spawn<A5_TreasureController>("A5_TreasureController");
		Buttons<B_TreaureButtons>("playButton", "claim", "back", "next", "review", "nextQuestion", "prevQuestion", "revBack", "leaderboard",
			"gPlusButton", "closeBrainiacPopup");
	}

	// Practice: A3's playSurvivalMode and playTimeAttack set the mode this scene plays.
	static partial void BuildSurvive() {
		A62_Survive survive = Spawn<A62_Survive>("A62_Survive");
		survive.trueButton = Spawn<B_TrueFalseTouched>("trueButton");
		survive.falseButton = Spawn<B_TrueFalseTouched>("falseButton");
		survive.timerScript = Spawn<B_TimerScript>("answerQuestionTime");
		survive.scubaGuy = Spawn<PlayerAnimator>("player");
		survive.sharkGuy = Spawn<SharkAnimator>("shark");
		survive.bulletGuy = Spawn<BulletEmitter>("bulletGuy");
		Buttons<B_GameButtonsSurvive>("pause", "keepPlaying", "quit", "continue", "next", "learn", "backButton", "notes", "notes1", "notes2",
			"notes3", "replay", "video", "slideAudio", "hintOk");
		Spawn<B_ConfettiEmitter>("confettiEmitter");
	}

	static partial void BuildDemo() {
		Spawn<ControllerScript>("ControllerScript");
	}

	static partial void BuildGameOver() {
		Spawn<GameOverController>("GameOverController");
	}
}
