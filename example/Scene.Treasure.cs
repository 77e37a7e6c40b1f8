// The treasure (s5_TreasureScene) and practice (s6_Survive, and s6_Survival for the older A6_SurvivalScript) scenes (see Scenes.cs).
using UnityEngine;

public static partial class Scenes {

	static partial void BuildTreasure() {
		QuestionTimer();
		A5_TreasureController treasure = Spawn<A5_TreasureController>("A5_TreasureController");
		AnswerButtons();
		Buttons<B_TreaureButtons>("playButton", "claim", "back", "next", "review", "nextQuestion", "prevQuestion", "revBack", "leaderboard",
			"gPlusButton", "closeBrainiacPopup");
		treasure.nextButton = Find("B_TreaureButtons.nextQuestion");
		treasure.prevButton = Find("B_TreaureButtons.prevQuestion");
		foreach (string popup in new[] { "questionScreen", "winScreen", "reviewScreen", "superBrainiacPopup", "superBrainiacButton", "errorBox" })
			Find(popup).SetActive(false);
	}

	// Practice: A3's playSurvivalMode and playTimeAttack set the mode this scene plays.
	static partial void BuildSurvive() {
		A62_Survive survive = Practice<A62_Survive>();
		survive.trueButton = Find("trueButton").GetComponent<B_TrueFalseTouched>();
		survive.falseButton = Find("falseButton").GetComponent<B_TrueFalseTouched>();
	}

	// The older practice scene: its controller plays the mode set in the editor (Survival); of the
	// buttons, whose controller is A62_Survive, only replay (a shared flag) reaches it.
	static void BuildSurvival() {
		A6_SurvivalScript survival = Practice<A6_SurvivalScript>();
		survival.trueButton = Find("trueButton").GetComponent<B_TrueFalseTouched>();
		survival.falseButton = Find("falseButton").GetComponent<B_TrueFalseTouched>();
	}

	// The question timer (20 s a question) on its text; it starts before the controller, which then sets it going.
	static void QuestionTimer() {
		Blank("answerQuestionTime");
		Spawn<B_TimerScript>("answerQuestionTime").timer = 20.9f;
	}

	static void AnswerButtons() {
		Spawn<B_TrueFalseTouched>("trueButton").touch = "T";
		Spawn<B_TrueFalseTouched>("falseButton").touch = "F";
	}

	// Both practice controllers' scene; its popups start hidden.
	static T Practice<T>() where T : MonoBehaviour {
		QuestionTimer();
		T practice = Spawn<T>(typeof(T).Name);
		AnswerButtons();
		Spawn<PlayerAnimator>("player").framesPerSecond = 12;
		Spawn<SharkAnimator>("shark").framesPerSecond = 12;
		Spawn<BulletEmitter>("bulletGuy").framesPerSecond = 12;
		Buttons<B_GameButtonsSurvive>("pause", "keepPlaying", "quit", "continue", "next", "learn", "backButton", "notes", "notes1", "notes2",
			"notes3", "replay", "video", "slideAudio", "hintOk");
		Spawn<B_ConfettiEmitter>("confettiEmitter");
		foreach (string popup in new[] { "hearts", "bullet", "gameWonPopup", "gameLostPopup", "quitPopup", "gamePerformancePopup", "learnNote" })
			Find(popup)?.SetActive(false);
		return practice;
	}
}
