// The host's example: starts at the login, which shows the serial key screen, then plays the chapter
// list, the island map and one level of chapter 1 against the server stand-in, with taps on true and
// false, then prints what each screen showed and the log.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program {

	public static void Main(string[] args) {
		Scenes.Start();
		Application.LoadLevel("s2_LoginScene");
		Host.Step();
		LoginScript login = Scenes.Find<LoginScript>();
		login.autoLogin();
		Host.Run(1f);
		Show("Login, serial key screen " + (login.serialScreen.activeSelf ? "shown" : "hidden"));

		// Behind the gate, as a registered device would go on.
		Application.LoadLevel("s2_1_Chapters");
		Host.Run(2f);
		Show("Chapter list");

		// ChapterClicked reads GState.sliderNum. The chapter list sets it from GState.chapterNum
		// only after a 0.4 s delay, so the wait before this call must be longer.
		Scenes.Find<A22_ChapterSelectScript>().ChapterClicked();
		Host.Run(1f);
		Show("Story");
		// The story opens only while chapter 1's showStory preference is 0. Otherwise LoadChapter
		// goes straight to the menu scene.
		Scenes.Tap("Skip");
		Host.Run(2f);
		Show("Island map");

		A3_MenuController menu = Scenes.Find<A3_MenuController>();
		menu.lockedIslandPressed(1, Vector2.zero);
		Host.Run(1f);
		Show("Island popup");
		menu.playGameButtonPressed();
		Host.Run(2f);

		// The loop stops early once the level leaves the game screen.
		for (int question = 0; question < 8 && GState.LevelState == GState.eLevelState.GAMESCREEN; question++) {
			Show("Question " + (question + 1));
			Scenes.Tap(GState.currentAnswer == "T" ? "trueButton" : "falseButton");
			Host.Run(6f);
		}
		Host.Run(3f);
		Show("Level end");

		Console.WriteLine("== Log");
		foreach (string line in Host.Log)
			Console.WriteLine(line);
	}

	// The texts on the screen: every text mesh and label of the scene with something to say.
	static void Show(string screen) {
		Console.WriteLine("== " + screen + " (" + Application.loadedLevelName + ")");
		foreach (string line in Scenes.Texts())
			Console.WriteLine("  " + line);
	}
}
