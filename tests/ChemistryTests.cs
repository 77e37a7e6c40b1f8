using UnityEngine;
using Xunit;

public class ChemistryTests {
	ControllerScript quiz;
	string path = "";
	string sets = "";

	public ChemistryTests() {
		Scenes.Start();
		// A fixed seed keeps the question order, and so the set sequences in the theory rows,
		// repeatable.
		Random.InitState(3);
		// These static results carry over between tests unless cleared.
		EditMe.path = EditMe.winLose = null;
		Application.LoadLevel("DemoScene");
		Host.Step();
		quiz = Scenes.Find<ControllerScript>();
	}

	// The bank entry of the question on screen.
	string[] Shown() {
		// Entries split on '@'. Field 0 is the question text, 5 is the right option letter and 7
		// is the tag written to the path.
		foreach (string entry in EditMe.QuestionBank)
			if (entry.Split('@')[0] == quiz.questionText.text)
				return entry.Split('@');
		return null;
	}

	// Presses the right (R) or a wrong (W) option of each question in turn, as the option buttons do,
	// noting the set each question came from (by the sets' bank indexes in ControllerScript) and the path.
	void Play(string answers) {
		foreach (char c in answers) {
			string[] q = Shown();
			int index = System.Array.FindIndex(EditMe.QuestionBank, e => e.Split('@')[7] == q[7]);
			// Bank index to set: 0–3 give set 1, 4–7 set 2, 16–18 set 3, and 10, 11 and 14 set 5.
			// Any other index is set 4.
			sets += index < 4 ? "1" : index < 8 ? "2" : index >= 16 && index <= 18 ? "3" : index == 10 || index == 11 || index == 14 ? "5" : "4";
			// A wrong answer presses the other of a and b.
			string letter = c == 'R' ? q[5] : q[5] == "a" ? "b" : "a";
			path += q[7] + (c == 'R' ? "1" : "0") + ", ";
			quiz.answerOptionPressed(Scenes.Find("option_" + letter));
			// Waits out the answer display before the next question is read.
			Host.Run(1.1f);
		}
	}

	// Four right answers (sets 1, 2, 3, then 4 worth 20) make 50 points; game over shows the path and the win; restart plays again.
	[Fact]
	public void FiftyPointsWinAndGameOverShowsThePath() {
		Play("RRRR");
		Assert.Equal("1234", sets);
		Host.Run(3f);
		Assert.Equal("GameOver", Application.loadedLevelName);
		Host.Step();
		Assert.Equal(path, Scenes.Find<GameOverController>().path.text);
		Assert.Contains("winLoseText: You win!", Scenes.Texts());
		Scenes.Find<GameOverController>().restartGame();
		Assert.Equal("DemoScene", Application.loadedLevelName);
	}

	// The next set follows answerOptionPressed's rules; a wrong answer repeats the set, two sets
	// with mistakes send set 3 on to set 5, a used-up set goes on with set 5, 50 points or more win,
	// and the third mistake loses.
	[Theory]
	[InlineData("WRWRRRR", "1122355", "You win!")]
	[InlineData("RRWRRR", "123335", "You win!")]
	[InlineData("RWRRRR", "122334", "You win!")]
	[InlineData("WWW", "111", "You lose!")]
	[InlineData("RRWWW", "12333", "You lose!")]
	public void AnswersChooseTheNextSet(string answers, string expectedSets, string result) {
		Play(answers);
		Assert.Equal(expectedSets, sets);
		Assert.Equal(result, quiz.winLostText.text);
		Assert.Equal(result, EditMe.winLose);
		Assert.Equal(path, EditMe.path);
		// For "RRWRRR" this gives 1 mistake and 3 in a row. With no W, LastIndexOf returns -1 and
		// the run is the whole length.
		int mistakes = answers.Split('W').Length - 1, inARow = answers.Length - answers.LastIndexOf('W') - 1;
		Assert.Equal("Mistakes: " + mistakes + ", Correct in a row: " + inARow, quiz.correctWrongText.text);
	}

	// A second press while the answer is shown counts nothing.
	[Fact]
	public void PressWhileTheAnswerIsShownIsIgnored() {
		string[] q = Shown();
		quiz.answerOptionPressed(Scenes.Find("option_" + q[5]));
		// The second press lands while the first answer is shown.
		quiz.answerOptionPressed(Scenes.Find("option_" + (q[5] == "a" ? "b" : "a")));
		Host.Step();
		Assert.Equal("Mistakes: 0, Correct in a row: 1", quiz.correctWrongText.text);
	}
}
