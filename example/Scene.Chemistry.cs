// The chemistry quiz scenes (DemoScene, GameOver), as the scripts load them by name (see Scenes.cs).
using UnityEngine;

public static partial class Scenes {

	// The four answer buttons send their object to answerOptionPressed; its name ends in the option's letter.
	static partial void BuildDemo() {
		Spawn<ControllerScript>("ControllerScript");
		// answerOptionPressed reads the option from the name's last letter, so these names must
		// keep that ending.
		foreach (string letter in new[] { "a", "b", "c", "d" })
			Make("option_" + letter);
	}

	static partial void BuildGameOver() {
		Spawn<GameOverController>("GameOverController");
	}
}
