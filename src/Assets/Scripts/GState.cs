/*
 * Holds the game's shared state as static fields: level, jump, answer, question-box, timer and
 * touch states, the current chapter, level and question numbers, scores, flags, note caches and
 * time-in-app arrays. Static fields start at zero, false or null, except those given initial
 * values below: chapterNum is 1, the sound flags are true and the two slide dictionaries exist
 * empty. The helper methods map a chapter to a season and creature, wrap text to fit a TextMesh
 * box, send an analytics event and open a leaderboard after sign-in.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;

// Global game state, shared by every scene
public static class GState {

	//----------- STATES -----------
	public enum eLevelState { MENUSCREEN, GAMESCREEN, HINTSCREEN, LOSTSCREEN, WINSCREEN, PAUSESCREEN, NOTESSCREEN, PERFORMANCESCREEN, PRACTICESCREEN, RANKSCREEN, REVIEWSCREEN };
	public enum eJumpToState { NONE, MENUSTARTED, WONGAME, QUITGAME, LOSTGAME };
	public enum eCorrectWrong { IDLE, CORRECT, WRONG };
	public enum eQuestionBoxState { IDLE, CHANGE };
	public enum eTimer { STARTTIME, RESETTIME, FREEZETIME, TIMEUP };
	// TOUCHABLE is the idle state: waiting for a true/false touch
	public enum eTouchTrueFalse { IDLE, TOUCHABLE = IDLE, NOTTOUCHABLE, TRUE, FALSE };

	/// <summary>
	/// Being zero-initialised, LevelState starts as MENUSCREEN, timeState as STARTTIME and
	/// tfTouchState as IDLE, which is also TOUCHABLE.
	/// </summary>
	public static eLevelState LevelState;
	public static eJumpToState JumpState;
	public static eCorrectWrong answeredCorrectOrWrong;
	public static eQuestionBoxState qBoxState;
	public static eTimer timeState;
	public static eTouchTrueFalse tfTouchState;

	//----------- CHAPTER AND LEVEL -----------
	public static int chapterNum = 1;
	public static int levelNum;
	public static int sliderNum;
	public static int currentIslandNum;
	public static int currentQuestionNum;
	public static int rowNum;
	public static int islandToLoad;
	public static string currentAnswer;
	public static string noteValue; // "level.question"
	public static string practiceLevelType;
	public static List<QuestionData> levelQuestionData;

	//----------- SCORES -----------
	public static int fourInARow;
	public static int heartsLeft;
	public static int heartsLeftScore;
	public static int mistakes;
	public static int levelScore;
	public static int levelTotalScore;
	public static int levelTPQ;
	public static int levelHighScore;
	public static int questionCount;
	public static int scoreMultiplier;
	public static int timeLeft;
	public static int totalCoins;

	//----------- FLAGS -----------
	public static bool gameSound = true;
	public static bool gameMusic = true;
	public static bool slideSound = true;
	public static bool add5ToTimer;
	public static bool isReplayPressed;
	public static bool resetLevelState;
	public static bool isPowerupClickable;
	public static bool isBooster;
	public static bool isNet;
	public static bool isPlayTreasure;
	public static bool bTimeTrackingEnabled;
	public static bool bTreasureRevision;
	public static bool revisePressed;
	public static bool openScorePopups;

	//----------- NOTES -----------
	public static int slideNum;
	public static int perfNoteNumPressed;
	public static Sprite notesStatusCircle;
	public static Dictionary<string, Sprite> slideSprites = new Dictionary<string, Sprite>();
	public static Dictionary<string, AudioClip> slideAudios = new Dictionary<string, AudioClip>();
	public static List<string> spritesInBundle;
	public static List<string> audiosInBundle;

	//----------- TIME IN APP (G_AppTimeCount) -----------
	public static float[] ttlTimeInApp;
	public static string[] ttlStringTimeInApp;
	public static int[] happyTime;

	// Season of the chapter, 1-based
	public static int getGameLevel (int chapterNum) {
		return chapterNum;
	}

	// Creature of the season: three seasons each of shark, croc, walrus, then monster
	public static int getGameInt (int gameLevel) {
		// Integer division groups seasons in threes: 1 to 3 give 0, 4 to 6 give 1 and 7 to 9 give
		// 2. The cap holds season 13 (12 / 3 = 4) at 3.
		return Mathf.Min((gameLevel - 1) / 3, 3);
	}

	public static string seasonNameWithNewLine (int chapterNum, bool isChapterList) {
		// The index is the season minus one, so chapterNum must lie between 1 and the length of
		// seasonName. Each ": " becomes ":\n", so "A: B" turns into "A:" and "B" on separate
		// lines.
		return GRead.seasonName[getGameLevel(chapterNum) - 1].Replace(": ", ":\n");
	}

	// World width of one line: characters x characterSize x font size (16 when unset) x 0.05 x the x scale
	static float textWidth (string line, TextMesh mesh) {
		// For example, 10 characters with characterSize 0.1, fontSize 0 (so 16) and x scale 1 give
		// 10 × 0.1 × 16 × 0.05 = 0.8.
		return line.Length * mesh.characterSize * (mesh.fontSize > 0 ? mesh.fontSize : 16) * 0.05f * mesh.transform.lossyScale.x;
	}

	// Breaks the text between words so no line is wider than boxWidth
	public static string formatTextToBoxSize (string text, TextMesh mesh, float boxWidth) {
		string result = "";
		string line = "";
		foreach (string word in text.Split(' ')) {
			string longer = line == "" ? word : line + " " + word;
			// Because of the empty-line check, a single word wider than the box stays on its own
			// line and no empty line is emitted.
			if (line != "" && textWidth(longer, mesh) > boxWidth) {
				result += line + "\n";
				line = word;
			}
			else {
				line = longer;
			}
		}
		return result + line;
	}

	public static bool isTheTitleTooLong (string title, TextMesh mesh) {
		// With characterSize 0.1, font 16 and scale 1, each character is 0.08 wide, so 43
		// characters (3.44) pass and 44 (3.52) count as too long.
		return textWidth(title, mesh) > 3.5f;
	}

	public static void sendAnalytic (string category, string action, string label) {
		// The event is named after the category and carries a single entry, action mapped to
		// label.
		UnityEngine.Analytics.Analytics.CustomEvent(category, new Dictionary<string, object> { { action, label } });
	}

	public static void signInToGooglePlayLeaderboard (string leaderboardId) {
		if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
			return;
		}
		// If authentication fails, nothing is shown.
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
			}
		});
	}
}
