/*
 * Runs one quiz round in a Unity scene. At start it takes every fourth entry of the shared
 * question bank from a random offset and shows the questions one at a time. Update polls answer
 * flags that other scripts set in GState and routes them to answeredRight or answeredWrong. A
 * correct answer chains iTween callbacks PlayJumpAnim, then MovePlayerDown, then NextQuestion,
 * which moves to the next question or opens the win popup once the list is used up. In "Survival"
 * mode a timeout counts as a wrong answer and the third wrong answer sets the lost state;
 * otherwise a timeout wins the round.
 */
#define DEBUG
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

public class A62_Survive : MonoBehaviour
{

	/// <summary>
	/// Editor variables
	/// </summary>
	public string GAME_MODE;
	/// <summary>
	/// Used only in "Time" mode, where Start sets the timer to MAX_TIMER + 0.9, e.g. 200.9 for the
	/// default.
	/// </summary>
	public float MAX_TIMER = 200f;
	public B_TimerScript timerScript;
	public B_TrueFalseTouched trueButton, falseButton;
	public B_ConfettiEmitter confettiEmitter;
	public GameObject solutionBox, answerQuestionTime, scoreCircles, coinPrefab, hearts;
	public TextMesh questionText, solutionText, scoreText, timeText;
	public AudioClip correctAnswerSnd, wrongAnswerSnd, gameWonSnd, gameLostSnd;

	public GameObject player, shark, bubbleEmitter;
	public Vector3 playerNormalPos, playerJumpPos;
	public GameObject gameWonPopup, gameLostPopup, quitPopup, gamePerformancePopup;
	public GameObject clouds, waves, contentImage, learnNote, hintBox;
	public BulletEmitter bulletGuy;
	public PlayerAnimator scubaGuy;
	public SharkAnimator sharkGuy;
	public TextMesh winScoreText;
	public TextMesh winAccuracyText;
	public TextMesh lostAccuracyText;
	public GameObject winRays, lostRays;
	///////////////////////////


	//private members
	List<string> questionList;
	List<string> answerList;
	List<string> solutionList;
	/// <summary>
	/// Holds the bank index of each chosen question, in the same order as questionList.
	/// </summary>
	List<int> qIndexList;
	int currentQIndex;
	/// <summary>
	/// Random value from 0 to 3, picked once per round; it is the start offset into the bank and
	/// also the last number in the slide and sound file names.
	/// </summary>
	int currentSeed;
	string currentQuestion, currentAnswer, currentSolution;
	Sprite slideSprite;
	AudioClip slideAudio;
	/// <summary>
	/// Adds 20 - timeLeft for every answered question, right or wrong, while tpqAttempt counts
	/// those answers.
	/// </summary>
	int tpqSpeed;
	int tpqAttempt;
	/// <summary>
	/// Pool of coin objects, created inactive in Start; SpawnCoins turns free ones on instead of
	/// instantiating new ones.
	/// </summary>
	List<GameObject> collectCoins;
	/// <summary>
	/// Only FOCUS_PERFORMANCE and FOCUS_SWITCH are assigned in this class; camState starts at
	/// FOCUS_QUESTION, the enum's default value.
	/// </summary>
	enum eCamState {FOCUS_QUESTION, FOCUS_PLAYER, FOCUS_TRANSITION, FOCUS_SWITCH, FOCUS_PERFORMANCE};
	eCamState  camState;
	/// <summary>
	/// Rotation angle in degrees shared by both ray objects, wrapped to 0-359 in Update.
	/// </summary>
	int k;
	///////////////////

	// Use this for initialization
	void Start ()
	{
		// Replaces any value set in the Inspector with the mode chosen before the scene loaded.
		GAME_MODE = GState.practiceLevelType;
		currentQIndex = 0;

		//general setup
		GState.levelNum = 1;
		GState.LevelState = GState.eLevelState.GAMESCREEN;
		GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
		GState.tfTouchState = GState.eTouchTrueFalse.TOUCHABLE;
		GState.mistakes = 0;
		GState.heartsLeft = 3;
		GState.heartsLeftScore = 0;
		GState.levelScore = 0;
		GState.levelTotalScore = 0;
		GState.levelTPQ = 0;
		// levelNum was set to 1 just above, so this reads the key "levelHighscore1"; PlayerPrefs
		// returns 0 when the key is absent.
		GState.levelHighScore = PlayerPrefs.GetInt ("levelHighscore" + GState.levelNum);
		GState.currentQuestionNum = 1;
		GState.scoreMultiplier = 1;

		//generate questions
		GenerateQuestions ();
		//show question
		ShowQuestion ();
		//reset timer
		GState.timeState = GState.eTimer.STARTTIME;
		GState.resetLevelState = false;
		GState.questionCount = 0;
		GState.fourInARow = 0;
		GState.isPowerupClickable = true;
		////////////////
		tpqSpeed = 0;
		tpqAttempt = 0;
		scoreText.text = "0";
		k = 0;
		collectCoins = new List<GameObject> ();
		for (int i = 0; i < 30; i++) {
			GameObject go = Instantiate (coinPrefab);
			go.SetActive (false);
			collectCoins.Add (go);
		}
		// "Time" mode fills the countdown; every other mode shows the hearts display instead.
		if (GAME_MODE == "Time") {
			timerScript.timer = MAX_TIMER + 0.9f;
		} else {
			hearts.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// ResetVars raises this flag, and it stays true only until the next Update clears it.
		if (GState.resetLevelState == true) {
			GState.resetLevelState = false;
		}

		// A replay request is ignored while the lost screen is up.
		if (GState.isReplayPressed == true && GState.LevelState != GState.eLevelState.LOSTSCREEN) {
			GState.isReplayPressed = false;
			resetButtonPressed ();
		}

		if (GState.timeState == GState.eTimer.TIMEUP) {
			// Switching touch to NOTTOUCHABLE first makes this branch run once per timeout, not on
			// every frame the timer stays at TIMEUP.
			if (GState.tfTouchState == GState.eTouchTrueFalse.TOUCHABLE) {
				GState.tfTouchState = GState.eTouchTrueFalse.NOTTOUCHABLE;
				if (GAME_MODE == "Survival") {
					answeredWrong ();
				} else {
					if (GState.gameSound == true) {
						GetComponent<AudioSource> ().PlayOneShot (gameWonSnd, 1.0f);
					}
					openGameWonPopup ();
				}

				iTween.MoveTo (hintBox.gameObject, iTween.Hash ("position", new Vector3 (solutionBox.transform.position.x, 8f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
			}
		}
		// Each active ray object advances k, so with both active the angle moves 2 degrees per
		// frame.
		if(winRays.activeSelf == true){
			winRays.transform.localRotation = Quaternion.Euler (0f, 0f, k++);
		}
		if(lostRays.activeSelf == true){
			lostRays.transform.localRotation = Quaternion.Euler (0f, 0f, k++);
		}
		if(winRays.activeSelf == true || lostRays.activeSelf == true){
			k %= 360;
		}

	
		CheckAnswer ();

	}

	void GenerateQuestions(){
		questionList = new List<string> ();
		answerList = new List<string> ();
		solutionList = new List<string> ();
		qIndexList = new List<int> ();
		// chapterNum is 1-based, hence the -1 index.
		int totalLevels = (GAME_MODE == "Survival") ? GRead.totalNumberOfLevels [GState.chapterNum - 1] : GRead.totalNumberOfLevels [GState.chapterNum - 1];
		// Four questions per level, e.g. 3 levels give 12 questions.
		int numberOfQuestions = totalLevels * 4;
		int numberOfOptions = numberOfQuestions * 4;
		
		currentSeed = UnityEngine.Random.Range (0, 4);
		for (int i = 0; i < numberOfQuestions; i++) {
			
			// Steps through the bank in fours from the seed, e.g. seed 2 with 3 questions picks 2,
			// 6 and 10.
			int qNum = currentSeed + (i * 4);
			Debug.Log ("Selected qNum = " + qNum);
			// Each bank entry holds question, answer and solution separated by '@'; an entry with
			// fewer than three fields throws on the indexing below.
			string[] splitText = G_QuestionBank.questions [qNum].Split ('@');
			questionList.Add (splitText [0]);
			answerList.Add (splitText [1]);
			solutionList.Add (splitText [2]);
			qIndexList.Add (qNum);
			
		}
	}




	void CheckAnswer ()
	{
		// The flag goes back to IDLE before handling, so each answer is processed once.
		if (GState.answeredCorrectOrWrong == GState.eCorrectWrong.CORRECT) {
			GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
			GState.questionCount++;
			answeredRight ();
		}
		if (GState.answeredCorrectOrWrong == GState.eCorrectWrong.WRONG) {
			GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
			GState.questionCount++;
			answeredWrong ();
		}


	}

	public void PauseClicked ()
	{
	}

	public void TrueClicked ()
	{
		
	}

	public void FalseClicked ()
	{
		
	}


	void answeredRight ()
	{
		if (GState.gameSound == true) {
			GetComponent<AudioSource> ().PlayOneShot (correctAnswerSnd, 1.0f);
		}

		// currentAnswer was already copied in ShowQuestion, so the entry is overwritten with a
		// result mark ("V" here, "X" on a wrong answer).
		answerList [currentQIndex] = "V";
		// Counts correct answers across the whole round; it is reset only in Start and is the
		// numerator of the win accuracy text.
		GState.fourInARow++;

		int scoreChange;
		// e.g. timeLeft 15 and multiplier 2: RoundToInt(7.5) is 8 (Unity rounds halves to even), 8
		// * 2 + 10 = 26.
		scoreChange = Mathf.RoundToInt (GState.timeLeft * 0.5f) * GState.scoreMultiplier + 10;
		GState.levelScore = GState.levelScore + scoreChange;

		tpqAttempt++;
		tpqSpeed += (20 - GState.timeLeft);
		SpawnCoins ();

		GState.openScorePopups = true;

		// The score label changes only after 2.2 seconds.
		StartCoroutine (waitForAWhileNUpdateScore (2.2f));
		PlayJumpAnim ();
	}

	public void PlayJumpAnim ()
	{
		Debug.Log ("Homer: WOHOO");
		scubaGuy.PlayAnim ();
		bubbleEmitter.SetActive (false);
		// When the jump ends iTween calls MovePlayerDown on this object, which in turn calls
		// NextQuestion.
		iTween.MoveTo (player, iTween.Hash ("time", 1.0f, "position", playerJumpPos, "oncomplete", "MovePlayerDown", "oncompletetarget", this.gameObject));
	}

	public void MovePlayerDown ()
	{
		Debug.Log ("Homer: BOOOO");
		scubaGuy.PlayGoingDown ();
		iTween.MoveTo (player, iTween.Hash ("time", 0.75f, "position", playerNormalPos, "delay", 0.25f, "oncomplete", "NextQuestion", "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.linear));
	}

	public void NextQuestion ()
	{
		scubaGuy.FinishedGoingDown ();
		bubbleEmitter.SetActive (true);
		currentQIndex++;
		GState.levelNum = currentQIndex + 1;

		// When the last question has been answered the index equals Count, so ShowQuestion is
		// skipped and cannot index past the lists.
		if (currentQIndex == questionList.Count) {
			openGameWonPopup ();
			if (GState.gameSound == true) {
				GetComponent<AudioSource> ().PlayOneShot (gameWonSnd, 1.0f);
			}
		} else {
			GState.qBoxState = GState.eQuestionBoxState.CHANGE;
			ShowQuestion ();
			ResetVars ();
		}
	}

	void SpawnCoins(){
		bool  first = false;
		// Alternates two rows: i = 0, 2, 4 place coins at y -2.41 and x 1.50, 1.90, 2.30; i = 1, 3
		// at y -2 and x 1.40, 1.80. If no pooled coin is inactive, that coin is skipped.
		for (int i = 0, max = 5; i < max; i++) {
			if (first == true) {
				for (int j = 0; j < collectCoins.Count; j++) {
					if (collectCoins [j].activeInHierarchy == false) {
						collectCoins [j].transform.position = new Vector3 (1.20f + i * 0.20f, -2f, 0f);
						collectCoins [j].SetActive (true);
						break;
					}
				}
			}
			if (first == false) {
				for (int j = 0; j < collectCoins.Count; j++) {
					if (collectCoins [j].activeInHierarchy == false) {
						collectCoins [j].transform.position = new Vector3 (1.50f + i * 0.20f, -2.41f, 0f);
						collectCoins [j].SetActive (true);
						break;
					}
				}
			}
			first = !first; 

		}

	}


	void answeredWrong ()
	{
		if (GState.gameSound == true) {
			GetComponent<AudioSource> ().PlayOneShot (wrongAnswerSnd, 1.0f);
		}
		tpqAttempt++;
		tpqSpeed += (20 - GState.timeLeft);
		// In "Time" mode the wrong-answer effects play on every miss; in "Survival" mode only
		// while mistakes is below 3.
		if (GState.mistakes < 3 || GAME_MODE == "Time") {
			answerList [currentQIndex] = "X";
			Handheld.Vibrate ();
			StartCoroutine (waitAfterWrongAnswer (2.0f));
			sharkGuy.PlayAnim ();
			bulletGuy.FireBullet ();
		}
		// mistakes is updated two seconds after each miss, so a value of 2 here means this is the
		// third wrong answer.
		if (GState.mistakes == 2 && GAME_MODE == "Survival") {
			GState.LevelState = GState.eLevelState.LOSTSCREEN;
			GState.timeState = GState.eTimer.FREEZETIME;
			Debug.Log ("game over you lost");
		}
	}

	IEnumerator waitAfterWrongAnswer (float time)
	{
		yield return new WaitForSeconds (time);
		// mistakes is derived from hearts, e.g. hearts 3 to 2 gives mistakes 1.
		GState.heartsLeft--;
		GState.mistakes = 3 - GState.heartsLeft;
		// Slides the solution box down to y 0 so the solution is visible; other handlers move it
		// back up to y 8.
		iTween.MoveTo (solutionBox.gameObject, iTween.Hash ("position", new Vector3 (solutionBox.transform.position.x, 0, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeOutExpo));
		
	}

	void ShowQuestion ()
	{
		currentQuestion = GState.formatTextToBoxSize (questionList [currentQIndex], questionText, 4.7f);
		currentAnswer = answerList [currentQIndex];
		currentSolution = GState.formatTextToBoxSize (solutionList [currentQIndex], solutionText, 4.7f);
		GState.currentAnswer = currentAnswer;
		UnityEngine.Debug.Log ("--> " + currentAnswer);
		questionText.text = currentQuestion;
		solutionText.text = currentSolution;
		// Four consecutive questions share one slide, e.g. index 5 gives cIndex 1 and a file name
		// ending ".2.<seed+1>".
		int cIndex = currentQIndex / 4;
		string slideFilename = "slides/" + GRead.bookCode[GState.chapterNum - 1] + "." + (cIndex + 1) + "." + (currentSeed + 1);
		string slideSnd = "learnSnds/" + GRead.bookCode[GState.chapterNum - 1] + "." + (cIndex + 1) + "." + (currentSeed + 1);
		// Resources.Load returns null when no asset exists at that path.
		slideSprite = Resources.Load<Sprite> (slideFilename);
		slideAudio = Resources.Load<AudioClip> (slideSnd);
		Debug.Log ("Loaded Slide: " + slideFilename);
		Debug.Log ("Loaded Audio: " + slideSnd);



	}

	void ResetVars ()
	{
		GState.tfTouchState = GState.eTouchTrueFalse.TOUCHABLE;
		GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;

		// Only "Survival" restarts the timer per question; in "Time" mode it keeps running across
		// the round.
		if (GAME_MODE == "Survival") {
			GState.timeState = GState.eTimer.RESETTIME;
		}
		GState.resetLevelState = true;
		trueButton.resetToOrange ();
		falseButton.resetToOrange ();
		GState.scoreMultiplier = 1;
		GState.isPowerupClickable = true;

	}

	void openGameWonPopup ()
	{
		answerQuestionTime.SetActive (false);

		GState.timeState = GState.eTimer.FREEZETIME;
		GState.LevelState = GState.eLevelState.WINSCREEN;
		winScoreText.text = scoreText.text;
		// Shown as correct answers over total questions.
		winAccuracyText.text = GState.fourInARow + " / " + questionList.Count;
		confettiEmitter.createConfetti ();
		bulletGuy.gameObject.SetActive (false);
		bubbleEmitter.gameObject.SetActive (false);
		gameWonPopup.SetActive (true);
		shark.gameObject.SetActive (false);
		player.gameObject.SetActive (false);
		answerQuestionTime.gameObject.SetActive (false);
		waves.SetActive (false);
		clouds.SetActive (false);

		iTween.ScaleFrom (gameWonPopup.gameObject, iTween.Hash ("scale", new Vector3 (0f, 0f, 0f), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
	}

	IEnumerator waitForAWhileNUpdateScore (float time)
	{
		yield return new WaitForSeconds (time);
		scoreText.text = GState.levelScore.ToString ();

		// If every question was answered correctly in "Survival" mode, the hearts bonus is added
		// to the shown score.
		if (GState.fourInARow == questionList.Count && GAME_MODE == "Survival") {
			scoreText.text = (GState.heartsLeftScore + GState.levelScore).ToString ();
			Debug.Log ("New score shows: " + scoreText.text);
		}
		winScoreText.text = scoreText.text;
	}

	public void openQuitPopup ()
	{
		GState.LevelState = GState.eLevelState.PAUSESCREEN;
		quitPopup.SetActive (true);
		// The popup starts at zero scale and grows to 0.6 over 0.4 seconds.
		quitPopup.transform.localScale = new Vector3 (0.0f, 0.0f, 1.0f);
		iTween.ScaleTo (quitPopup, iTween.Hash ("scale", new Vector3 (0.6f, 0.6f, 1.0f), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
	}

	public void closeQuitPopup ()
	{
		GState.LevelState = GState.eLevelState.GAMESCREEN;
		// Once the shrink finishes, quitPopupClosed deactivates the popup.
		iTween.ScaleTo (quitPopup.gameObject, iTween.Hash ("scale", new Vector3 (0.0f, 0.0f, 1.0f), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "quitPopupClosed", "oncompletetarget", this.gameObject));
	}

	void quitPopupClosed ()
	{
		quitPopup.SetActive (false);
	}
	//ANY POPUP EVENTS HERE~~!
	public void quitPressed ()
	{
		GState.JumpState = GState.eJumpToState.QUITGAME;
		loadTheMenuLevel ();
	}

	public void continuePressed ()
	{
		GState.JumpState = GState.eJumpToState.WONGAME;
		loadTheMenuLevel ();
	}

	void wonPopupClosed ()
	{
		player.SetActive (true);
		answerQuestionTime.gameObject.SetActive (true);
		waves.SetActive (true);
		clouds.SetActive (true);
		gameWonPopup.SetActive (false);
	}

	public void performanceNextPressed(){
		loadTheMenuLevel ();
	}

	public void lostLearnPressed(){
		loadTheMenuLevel ();
	}

	/// <summary>
	/// Plays the lost sound, hides the question UI, the player and the shark, shows the lost popup
	/// and sets JumpState to LOSTGAME.
	/// </summary>
	public void lostReplayPressed(){
		GState.LevelState = GState.eLevelState.GAMESCREEN;
		if (GState.gameSound == true) {
			GetComponent<AudioSource> ().PlayOneShot (gameLostSnd, 1.0f);
		}
		answerQuestionTime.SetActive (false);
		gameLostPopup.SetActive (true);
		gameLostPopup.transform.localScale = new Vector3 (0.0f, 0.0f, 1.0f);
		GState.timeState = GState.eTimer.FREEZETIME;
		iTween.MoveTo (solutionBox.gameObject, iTween.Hash ("position", new Vector3 (solutionBox.transform.position.x, 8f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));

		player.gameObject.SetActive (false);
		shark.gameObject.SetActive (false);
		iTween.ScaleTo (gameLostPopup.gameObject, iTween.Hash ("scale", new Vector3 (0.6f, 0.6f, 1.0f), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
		GState.JumpState = GState.eJumpToState.LOSTGAME;
	}

	void loadTheMenuLevel ()
	{
		// The loading screen is reset before the menu scene loads.
		L_LoadingScreen.resetAndLoad();
		UnityEngine.Application.LoadLevel ("s3_MenuScene");
	}

	public void notesPressed ()
	{
		// Shows the slide and sound loaded for the current question in ShowQuestion.
		contentImage.GetComponent<SpriteRenderer> ().sprite = slideSprite;
		solutionBox.SetActive (false);
		answerQuestionTime.SetActive (false);
		learnNote.SetActive (true);
		GetComponent<AudioSource> ().Stop ();
		if (GState.slideSound == true) {
			GetComponent<AudioSource> ().PlayOneShot (slideAudio);
		}
	}

	public void gameOverNotesPressed (int num)
	{
		gamePerformancePopup.SetActive (false);

		contentImage.GetComponent<SpriteRenderer> ().sprite = slideSprite;
		solutionBox.SetActive (false);
		answerQuestionTime.SetActive (false);
		learnNote.SetActive (true);
		GetComponent<AudioSource> ().Stop ();
		if (GState.slideSound == true) {
			GetComponent<AudioSource> ().PlayOneShot (slideAudio);
		}

		// Marks the notes as opened from the performance popup so backButtonPressed returns there.
		camState = eCamState.FOCUS_PERFORMANCE;

	}

	public void slidePlayPressed ()
	{
		
		GetComponent<AudioSource> ().Stop ();
		// Replays only in FOCUS_QUESTION or FOCUS_PERFORMANCE; after going back from performance
		// notes camState is FOCUS_SWITCH and nothing plays.
		if (camState == eCamState.FOCUS_QUESTION) {
			if (GState.slideSound == true) {
				GetComponent<AudioSource> ().PlayOneShot (slideAudio);
			}
		} else if (camState == eCamState.FOCUS_PERFORMANCE) {
			if (GState.slideSound == true) {
				GetComponent<AudioSource> ().PlayOneShot (slideAudio);
			}
		}

	}

	public void backButtonPressed ()
	{
		// Any state other than FOCUS_PERFORMANCE returns to the question view; FOCUS_PERFORMANCE
		// returns to the performance popup.
		if (camState != eCamState.FOCUS_PERFORMANCE) {
			GetComponent<AudioSource> ().Stop ();
			solutionBox.SetActive (true);
			answerQuestionTime.SetActive (true);
			learnNote.SetActive (false);
		} else if (camState == eCamState.FOCUS_PERFORMANCE) {
			GetComponent<AudioSource> ().Stop ();
			learnNote.SetActive (false);
			gamePerformancePopup.SetActive (true);
			camState = eCamState.FOCUS_SWITCH;
		}


	}

	public void hintOkPressed(){
		iTween.MoveTo (hintBox.gameObject, iTween.Hash ("position", new Vector3 (solutionBox.transform.position.x, 8f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
		GState.LevelState = GState.eLevelState.GAMESCREEN;
	}

	void resetButtonPressed(){
		// Skips the current question: moves the solution box up out of view, advances with
		// NextQuestion, then clears the per-question state even if NextQuestion opened the win
		// popup.
		iTween.MoveTo (solutionBox.gameObject, iTween.Hash ("position", new Vector3 (solutionBox.transform.position.x, 8f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
		GState.qBoxState = GState.eQuestionBoxState.CHANGE;
		NextQuestion ();
		ResetVars ();
	}
}
