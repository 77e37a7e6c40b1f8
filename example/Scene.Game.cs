// The level scene (s4_Game), as the scripts load it by name (see Scenes.cs).
using UnityEngine;

public static partial class Scenes {

	static partial void BuildGame() {
		// The timer and the question circles run before the controller: it starts the timer and
		// clears the answer the circles show in the same frame.
		Blank("answerQuestionTime");
		Spawn<B_TimerScript>("answerQuestionTime").timer = 20.9f;
		Spawn<B_QuestionNumberCircles>("questionCircles");
		A4_GameController game = Spawn<A4_GameController>("A4_GameController");
		game.trueButton = Spawn<B_TrueFalseTouched>("trueButton");
		game.trueButton.touch = "T";
		game.falseButton = Spawn<B_TrueFalseTouched>("falseButton");
		game.falseButton.touch = "F";
		Buttons<B_GameButtons>("pause", "replay", "video", "leaderboard", "hintOk", "keepPlaying", "quit", "continue", "next",
			"notes1", "notes2", "notes3", "learn", "notes", "backButton", "slideAudio", "powerupContinue");
		Popup(game.quitPopup, 0, "keepPlaying", "quit");
		Popup(game.gameWonPopup, 1, "continue");
		Popup(game.gamePerformancePopup, 2, "next", "notes1", "notes2", "notes3");
		Popup(game.gameLostPopup, 3, "learn");
		Popup(game.learnNote, 4, "backButton", "slideAudio");
		Popup(game.uBg, 5, "powerupContinue");
		game.notes1 = Find("B_GameButtons.notes1");
		game.notes2 = Find("B_GameButtons.notes2");
		game.notes3 = Find("B_GameButtons.notes3");
		game.powerupButtons = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			Buttons<B_GameButtons>("powerup" + (i + 1));
			game.powerupButtons[i] = Find("B_GameButtons.powerup" + (i + 1));
			game.powerupButtons[i].SetActive(false);
		}
		foreach (GameObject hidden in new[] { game.notes1, game.notes2, game.notes3, game.winRays, game.lostRays, game.bonusCoin })
			hidden.SetActive(false);
		// Boxes wait above the screen, the boat and creature on the water, the collectables off its path.
		game.solutionBox.transform.position = new Vector3(0, 8, 0.01f);
		game.hintBox.transform.position = new Vector3(0, 8, 0.01f);
		game.questionBox.transform.position = new Vector3(0, 2.5f, -1);
		game.playerObj.transform.position = new Vector3(1.25f, -2.2f, 0);
		game.childCreature.transform.position = new Vector3(-5, -2.2f, 0);
		game.bonusCoin.transform.position = new Vector3(0, -2.2f, 0);
		game.objPowerUpFish.transform.position = new Vector3(-100, -2.2f, 0);
		game.uPowerupCollect.transform.position = new Vector3(-100, -2.2f, 0);
		Collectable("bonusCoin");
		Collectable("uPowerupCollect");
		Spawn<B_ConfettiEmitter>("confettiEmitter");
		Spawn<B_HeartsLeft>("hearts");
		Spawn<B_MusicScript>("music");
		Spawn<B_QuestionBoxMove>("questionBox");
		Spawn<B_QuestionImageScript>("questionTextMesh");
		Spawn<B_QuestionImageOnlyScript>("questionImage").questionBox = Blank("questionOnlyImage");
		Spawn<B_SolutionImageScript>("solutionTextMesh");
		Spawn<B_FishEmitter>("fishEmitter");
		Spawn<B_AnimalJumpScript>("animalIsland");
		B_BgControlScript bg = Spawn<B_BgControlScript>("background");
		foreach (GameObject layer in new[] { bg.bg1, bg.bg2, bg.wave1, bg.wave2, bg.land1, bg.land2 })
			layer.AddComponent<Rigidbody2D>();
		B_CloudMoveScript cloud = Spawn<B_CloudMoveScript>("cloud");
		cloud.xVel = -0.5f;
		cloud.gameObject.AddComponent<Rigidbody2D>();
		cloud.transform.parent = game.clouds.transform;
		Spawn<AchievementsManager>("AchievementsManager");
	}

	// A popup of the level, shut, at its own place away from the play, its buttons in a row on it.
	static void Popup(GameObject popup, int place, params string[] buttons) {
		popup.transform.position = new Vector3(100 + 20 * place, 0, 0);
		for (int i = 0; i < buttons.Length; i++) {
			Transform button = Find("B_GameButtons." + buttons[i]).transform;
			button.position = popup.transform.position + new Vector3(2 * i, 0, 0);
			button.parent = popup.transform;
		}
		popup.SetActive(false);
	}

	// The bonus coin and the power-up the boat collects as it passes.
	static void Collectable(string name) {
		B_BonusCoinScript item = Spawn<B_BonusCoinScript>(name);
		item.objName = name == "bonusCoin" ? "bonusCoin" : "powerup";
		item.gameObject.AddComponent<Rigidbody2D>();
		item.gameObject.AddComponent<BoxCollider2D>();
	}
}
