/*
 * Runs one quiz round. It builds a question list from the chapter's bank and shows each question
 * with its learning slide and audio. Right and wrong answers change the score, coins, animations
 * and hearts until the list runs out or the player loses. Answers arrive through shared GState
 * flags that Update polls each frame through CheckAnswer. A correct answer moves on only when the
 * iTween chain PlayJumpAnim, MovePlayerDown, NextQuestion finishes, while after a wrong answer the
 * next question comes from the replay flag handled in Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class A6_SurvivalScript : MonoBehaviour {
	/// <summary>
	/// Which view the notes slide was opened from. The field starts at FOCUS_QUESTION,
	/// gameOverNotesPressed sets FOCUS_PERFORMANCE and backButtonPressed sets FOCUS_SWITCH.
	/// </summary>
	private enum eCamState
	{
		FOCUS_QUESTION,
		FOCUS_PLAYER,
		FOCUS_TRANSITION,
		FOCUS_SWITCH,
		FOCUS_PERFORMANCE
	}

	/// <summary>
	/// Compared by exact string, and only "Survival" and "Time" are tested. At time-up every value
	/// other than "Survival" ends the round as a win.
	/// </summary>
	public string GAME_MODE = "Survival";
	public float MAX_TIMER = 200;

	public B_TimerScript timerScript;
	public B_TrueFalseTouched trueButton, falseButton;

	public B_ConfettiEmitter confettiEmitter;

	public GameObject solutionBox;
	public GameObject answerQuestionTime;

	public GameObject scoreCircles;
	public GameObject coinPrefab;

	public TextMesh questionText;
	public TextMesh solutionText;

	public TextMesh scoreText, timeText;
	public AudioClip correctAnswerSnd, wrongAnswerSnd, gameWonSnd, gameLostSnd;
	
	public  GameObject player, shark;
	public  GameObject bubbleEmitter;
	/// <summary>
	/// The player tweens up to playerJumpPos on a correct answer, then back down to playerNormalPos
	/// before the next question.
	/// </summary>
	public Vector3 playerNormalPos, playerJumpPos;

	
	public  GameObject gameWonPopup;
	public  GameObject gameLostPopup;
	public  GameObject quitPopup;
	public  GameObject gamePerformancePopup;
	
	public  GameObject clouds;
	public  GameObject waves;
	public  GameObject contentImage;
	public  GameObject learnNote;
	public GameObject hintBox;
	
	public BulletEmitter bulletGuy;
	public PlayerAnimator scubaGuy;
	public SharkAnimator sharkGuy;

	public TextMesh winScoreText, winAccuracyText, lostAccuracyText;
	public GameObject winRays, lostRays;

	
	////--- Q_SCRIPT ---////
	private List<string> questionList;
	/// <summary>
	/// Parallel to questionList and indexed by currentQIndex. Once a question is answered, its
	/// answerList entry is overwritten with "V" or "X".
	/// </summary>
	private List<string> answerList;
	private List<string> solutionList;
	private List<int> qIndexList;
	private int currentQIndex;
	private string currentQuestion, currentAnswer, currentSolution;

	/// <summary>
	/// The 0–3 offset chosen in GenerateQuestions, which ShowQuestion reuses as the last part of
	/// the slide and audio resource names.
	/// </summary>
	private int currentSeed;
	////--- Q_SCRIPT ---////

	private Sprite slideSprite;
	private AudioClip slideAudio;
	
	/// <summary>
	/// tpqAttempt counts every answered question, and tpqSpeed adds 20 minus the seconds left at
	/// each answer.
	/// </summary>
	private int tpqSpeed, tpqAttempt;

	private eCamState camState;
	/// <summary>
	/// Pool of 30 inactive coins created in Start and reused by SpawnCoins rather than instantiated
	/// per answer.
	/// </summary>
	private List<GameObject> collectCoins;

	/// <summary>
	/// Resets the shared GState round values, then builds and shows the first question.
	/// GenerateQuestions must run before ShowQuestion, which indexes the lists it fills.
	/// </summary>
	void Start ()
	{
		currentQIndex = 0;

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
		// The high score is stored per level under a key such as "levelHighscore1", since levelNum
		// is 1 at this point.
		GState.levelHighScore = PlayerPrefs.GetInt ("levelHighscore"+GState.levelNum);		
		GState.currentQuestionNum = 1;
		GState.scoreMultiplier = 1;

		GenerateQuestions();
		ShowQuestion();

		
		GState.timeState = GState.eTimer.STARTTIME;
		GState.resetLevelState = false;		
		GState.questionCount = 0;	
		GState.fourInARow = 0;
		GState.isPowerupClickable = true;

		tpqSpeed = 0;
		tpqAttempt = 0;
		scoreText.text = "0";
		k = 0;
		collectCoins = new List<GameObject>();
		for (int i=0; i<30; i++) {
			GameObject g = Instantiate(coinPrefab);
			g.SetActive(false);
			collectCoins.Add(g);
		}

		if (GAME_MODE == "Time")
			timerScript.timer = MAX_TIMER + 0.9f;

	}

	void Update ()
	{
		// ResetVars sets this flag, and it stays true until the next Update of this script clears
		// it.
		if (GState.resetLevelState) {
			GState.resetLevelState = false;
		}
		
		if (GState.isReplayPressed) {
			// Replay is ignored while the lost screen is up. The flag stays set and is handled
			// once LevelState changes, as lostReplayPressed does by setting GAMESCREEN.
			if (GState.LevelState != GState.eLevelState.LOSTSCREEN) {
				GState.isReplayPressed = false;
				resetButtonPressed();
			}
		}
		
		//----no time left
		if (GState.timeState == GState.eTimer.TIMEUP) {
			if(GState.tfTouchState == GState.eTouchTrueFalse.TOUCHABLE){
				// Locking touch first makes this branch run once per time-up, because later frames
				// find NOTTOUCHABLE until ResetVars.
				GState.tfTouchState = GState.eTouchTrueFalse.NOTTOUCHABLE;
				
				if (GAME_MODE == "Survival") {
					answeredWrong();
				} else {
					if (GState.gameSound) 
						GetComponent<AudioSource>().PlayOneShot(gameWonSnd, 1);
					openGameWonPopup();
				}

				iTween.MoveTo(hintBox.gameObject, iTween.Hash("position", new Vector3(solutionBox.transform.position.x, 8, 0.01f),
				                                                "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
			}			
		}
		

		// k is the shared angle in degrees. With both ray objects active it advances two degrees
		// per frame, and the modulo keeps it in 0–359.
		if (winRays.activeSelf)
			winRays.transform.localRotation = Quaternion.Euler(0, 0, k++);
		if (lostRays.activeSelf)
			lostRays.transform.localRotation = Quaternion.Euler(0, 0, k++);
		if (winRays.activeSelf || lostRays.activeSelf)
			k %= 360;

		
		CheckAnswer();

	}


	/// <summary>
	/// Ray rotation counter used by Update, set to 0 in Start.
	/// </summary>
	int k;

	/// <summary>
	/// Takes every fourth bank entry from a random offset. With seed 2 and a 3-level chapter,
	/// numberOfQuestions is 12 and qNum runs 2, 6, 10 … 46, one entry from each group of four.
	/// </summary>
	void GenerateQuestions ()
	{						
		questionList = new List<string>();
		answerList = new List<string>();
		solutionList = new List<string>();
		qIndexList = new List<int>();
		
		int qNum;
		int seed;
		
		// chapterNum is 1-based, hence the - 1.
		int totalLevels = GRead.totalNumberOfLevels[GState.chapterNum - 1];
		int numberOfQuestions = totalLevels * 4 ;
		int end = numberOfQuestions * 4;
		
		seed = UnityEngine.Random.Range (0, 4);
		currentSeed = seed;
		
		for (int i = 0; i < numberOfQuestions; i++) {
			qNum = seed + (i * 4);
			
			Debug.Log ("Selected qNum = " + qNum);
			
			// Each bank entry must hold at least three '@'-separated parts (question, answer,
			// solution), or the indexing below throws IndexOutOfRangeException.
			string[] splitQuestion = G_QuestionBank.questions [qNum].Split ('@');
			questionList.Add (splitQuestion [0]);
			answerList.Add (splitQuestion [1]);
			solutionList.Add (splitQuestion [2]);
			
			qIndexList.Add (qNum);
		}
	}

	/// <summary>
	/// Consumes the answer flag. Resetting it to IDLE first means each flagged answer is scored
	/// once, and questionCount counts both outcomes.
	/// </summary>
	void CheckAnswer ()
	{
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

	/// <summary>
	/// Scores a correct answer and starts the jump animation, whose completion callbacks lead to
	/// NextQuestion.
	/// </summary>
	void answeredRight ()
	{
		if (GState.gameSound) 
			GetComponent<AudioSource>().PlayOneShot (correctAnswerSnd, 1);
		
		answerList [currentQIndex] = "V";
		// fourInARow is reset only in Start, so it counts all correct answers in the round and
		// becomes the accuracy numerator on the win popup.
		GState.fourInARow++;
		
		// With 12 seconds left and multiplier 1 this is round(6) × 1 + 10 = 16.
		int scoreChange = Mathf.RoundToInt (GState.timeLeft * 0.5f) * GState.scoreMultiplier + 10;
		GState.levelScore += scoreChange;

		tpqAttempt ++;
		tpqSpeed += 20 - GState.timeLeft;

		SpawnCoins();

		GState.openScorePopups = true;
		// The displayed score updates 2.2 s later, after the jump chain has had time to run.
		StartCoroutine (waitForAWhileNUpdateScore(2.2f));

		PlayJumpAnim();
	}

	/// <summary>
	/// First step of the jump chain: the player rises for 1 s, then iTween calls MovePlayerDown by
	/// name on this object, so that method must keep its name.
	/// </summary>
	public void PlayJumpAnim()
	{
		print("Homer: WOHOO");
		scubaGuy.PlayAnim();
		bubbleEmitter.SetActive(false);
		iTween.MoveTo(player, iTween.Hash("time", 1f, "position", playerJumpPos, 
		                                  "oncomplete", "MovePlayerDown",  "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Waits 0.25 s and sinks the player over 0.75 s, then calls NextQuestion. The whole chain
	/// takes about 2 s after a correct answer.
	/// </summary>
	public void MovePlayerDown()
	{
		print("Homer: BOOOO");
		scubaGuy.PlayGoingDown();
		iTween.MoveTo(player, iTween.Hash("time", 0.75f, "position", playerNormalPos, "delay", 0.25f,
		                                  "oncomplete", "NextQuestion", "oncompletetarget", gameObject, "easeType", iTween.EaseType.linear));
	}

	/// <summary>
	/// levelNum becomes the 1-based question number. Reaching questionList.Count ends the round as
	/// a win; otherwise the next question is shown and input re-armed.
	/// </summary>
	public void NextQuestion()
	{
		scubaGuy.FinishedGoingDown();
		bubbleEmitter.SetActive(true);

		currentQIndex++;
		GState.levelNum = currentQIndex + 1;

		if (currentQIndex == questionList.Count) {
			openGameWonPopup();

			if (GState.gameSound) 
				GetComponent<AudioSource>().PlayOneShot (gameWonSnd, 1);
		}
		else {
			GState.qBoxState = GState.eQuestionBoxState.CHANGE;
			ShowQuestion();
			ResetVars();
		}
	}

	/// <summary>
	/// Activates up to five pooled coins in two alternating rows. i = 0, 2, 4 land at x 1.5, 1.9,
	/// 2.3 on y -2.41, and i = 1, 3 land at x 1.4, 1.8 on y -2. Each takes the first inactive coin,
	/// and a coin is skipped when none is free.
	/// </summary>
	void SpawnCoins()
	{
		bool first = false;
		int number = 5;
		for (int i=0; i<number; i++) {
			if (first) {
				for (int j=0; j<collectCoins.Count; j++) {
					if (!collectCoins[j].activeInHierarchy) {
						collectCoins[j].transform.position = new Vector3(1.2f+i*0.2f, -2f, 0);
						collectCoins[j].SetActive(true);
						break;
					}
				}
			}
			if (!first) {				
				for (int j=0; j<collectCoins.Count; j++) {
					if (!collectCoins[j].activeInHierarchy) {
						collectCoins[j].transform.position = new Vector3(1.5f+i*0.2f, -2.41f, 0);
						collectCoins[j].SetActive(true);
						break;
					}
				}
			}
			first = !first;
		}
	}
	
	/// <summary>
	/// Handles a wrong answer or a Survival time-out. The question stays on screen and advances
	/// only through the replay path in Update.
	/// </summary>
	void answeredWrong ()
	{
		if (GState.gameSound) 
			GetComponent<AudioSource>().PlayOneShot (wrongAnswerSnd, 1);

		tpqAttempt ++;
		tpqSpeed += 20 - GState.timeLeft;

		// In Time mode the penalty plays on every wrong answer; in Survival it plays only while
		// fewer than three mistakes are recorded.
		if (GState.mistakes < 3 || GAME_MODE == "Time") {
			answerList [currentQIndex] = "X";

			Handheld.Vibrate ();
			StartCoroutine (waitAfterWrongAnswer(2f));
			
			sharkGuy.PlayAnim();
			bulletGuy.FireBullet();
		}
		
		// mistakes is raised only two seconds later, in waitAfterWrongAnswer, so this check sees
		// the count before the current answer. The third wrong answer therefore finds 2 and loses
		// the round.
		if (GState.mistakes == 2 && GAME_MODE == "Survival") {
			GState.LevelState = GState.eLevelState.LOSTSCREEN;
			GState.timeState = GState.eTimer.FREEZETIME;
			Debug.Log ("game over you lost");
		}
	}

	IEnumerator waitAfterWrongAnswer (float time)
	{
		yield return new WaitForSeconds (time);
		GState.heartsLeft--;
		// Mistakes are derived from hearts, so 3 hearts dropping to 2 gives 1 mistake. The
		// solution box then slides down to y 0.
		GState.mistakes = 3 - GState.heartsLeft;
		
		iTween.MoveTo(solutionBox.gameObject, iTween.Hash("position", new Vector3(solutionBox.transform.position.x, 0, 0.01f), 
		                                                  "time", 0.5f, "easeType", iTween.EaseType.easeOutExpo));
	}

	
	void ShowQuestion ()
	{
		currentQuestion = GState.formatTextToBoxSize (questionList [currentQIndex], questionText, 4.7f);
		currentAnswer = answerList [currentQIndex];
		currentSolution = GState.formatTextToBoxSize (solutionList [currentQIndex], solutionText, 4.7f);
		
		// Exposes the expected answer through shared GState.
		GState.currentAnswer = currentAnswer;
		
		Debug.Log("--> " + currentAnswer);
		
		questionText.text = currentQuestion;
		solutionText.text = currentSolution;
		
		// Four questions share one level, so index 9 with seed 2 gives levelIndex 2 and resource
		// names ending ".3.3".
		int levelIndex = currentQIndex/4;
		
		string slideFileName = "slides/" + GRead.bookCode[GState.chapterNum - 1] + "." + (levelIndex+1).ToString() + "." + (currentSeed+1).ToString();
		string audioFileName = "learnSnds/" + GRead.bookCode[GState.chapterNum - 1] + "." + (levelIndex+1).ToString() + "." + (currentSeed+1).ToString();
		
		// Resources.Load returns null when no asset exists at the path, leaving the slide or audio
		// empty when notes are opened.
		slideSprite = Resources.Load(slideFileName, typeof(Sprite)) as Sprite;
		slideAudio = Resources.Load(audioFileName, typeof(AudioClip)) as AudioClip;
		
		Debug.Log ("Loaded Slide: " + slideFileName);
		Debug.Log ("Loaded Audio: " + audioFileName);
	}

	/// <summary>
	/// Re-arms input for a new question. Only Survival restarts the timer, so in Time mode one
	/// timer runs across the whole round.
	/// </summary>
	void ResetVars ()
	{		
		GState.tfTouchState = GState.eTouchTrueFalse.TOUCHABLE;
		GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE; 
		if (GAME_MODE == "Survival")
			GState.timeState = GState.eTimer.RESETTIME;

		GState.resetLevelState = true;
		
		trueButton.resetToOrange ();
		falseButton.resetToOrange ();

		GState.scoreMultiplier = 1;
		GState.isPowerupClickable = true;

	}

	/// <summary>
	/// Freezes the timer and copies the current score and correct count into the win popup. It then
	/// hides the gameplay objects and scales the popup up from zero.
	/// </summary>
	void openGameWonPopup ()
	{
		answerQuestionTime.SetActive (false);
		GState.timeState = GState.eTimer.FREEZETIME;
		GState.LevelState = GState.eLevelState.WINSCREEN;
		winScoreText.text = scoreText.text;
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

		iTween.ScaleFrom (gameWonPopup.gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 0), 
		                                                        "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
	}
	
	
	/// <summary>
	/// On the last question the win popup opens at about 2 s, before this runs at 2.2 s, so
	/// winScoreText is refreshed here with the final score.
	/// </summary>
	IEnumerator waitForAWhileNUpdateScore (float time)
	{
		yield return new WaitForSeconds (time);
		
		scoreText.text = GState.levelScore.ToString();
			
		// Only a round with every answer correct in Survival adds heartsLeftScore, and only to the
		// displayed text, not to levelScore.
		if (GState.fourInARow == questionList.Count && GAME_MODE == "Survival") {
			scoreText.text = (GState.heartsLeftScore + GState.levelScore).ToString();
			Debug.Log ("New score shows: " + scoreText.text);
		}
		winScoreText.text = scoreText.text;
	}
	
	
	
	
	//----------------------- Button Function Old -------------------------------
	
	
	
	public void openQuitPopup ()
	{
		// Pauses by setting PAUSESCREEN and grows the quit popup from zero to 0.6 scale.
		GState.LevelState = GState.eLevelState.PAUSESCREEN;
		quitPopup.SetActive (true);
		quitPopup.transform.localScale = new Vector3 (0, 0, 1);
		
		iTween.ScaleTo(quitPopup, iTween.Hash ("scale", new Vector3 (0.6f, 0.6f, 1), 
		                                       "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
	}
	
	public void closeQuitPopup ()
	{
		// Returns to GAMESCREEN at once, but the popup is deactivated only when the shrink tween
		// calls quitPopupClosed.
		GState.LevelState = GState.eLevelState.GAMESCREEN;
		iTween.ScaleTo(quitPopup.gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 1), 
		                                                  "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce, 
		                                                  "oncomplete", "quitPopupClosed", "oncompletetarget", gameObject));
	}
	
	void quitPopupClosed ()
	{
		quitPopup.SetActive (false);
	}
	
	public void quitPressed ()
	{
		GState.JumpState = GState.eJumpToState.QUITGAME;
		loadTheMenuLevel();
	}
	
	public void continuePressed ()
	{
		// Shrinks the win popup, and the performance popup, started at zero scale, begins growing
		// after 0.4 s, as the first tween ends.
		confettiEmitter.startTheConfetti();

		iTween.ScaleTo(gameWonPopup.gameObject, iTween.Hash ("scale", new Vector3 (0, 0, 1),
		                                                     "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce,
		                                                     "oncomplete", "wonPopupClosed", "oncompletetarget", gameObject));

		gamePerformancePopup.SetActive (true);
		gamePerformancePopup.transform.localScale = new Vector3 (0, 0, 1);
		iTween.ScaleTo(gamePerformancePopup.gameObject, iTween.Hash ("scale", new Vector3 (0.6f, 0.6f, 1), 
		                                                             "time", 0.4f,  "delay", 0.4f, "easeType", iTween.EaseType.easeOutBounce));		
	}

	void wonPopupClosed ()
	{
		// Reactivates the scene objects openGameWonPopup hid, except the shark, bullet and bubble
		// emitters.
		player.SetActive (true);
		answerQuestionTime.gameObject.SetActive (true);
		waves.SetActive (true);
		clouds.SetActive (true);
		gameWonPopup.SetActive (false);
	}

	public void performanceNextPressed ()
	{
		loadTheMenuLevel();
	}

	public void notesPressed ()
	{
		// Shows the current question's slide and, when slide sound is on, replaces any playing
		// sound with its audio.
		contentImage.GetComponent<SpriteRenderer>().sprite = slideSprite;

		solutionBox.SetActive (false);
		answerQuestionTime.SetActive (false);
		learnNote.SetActive (true);

		GetComponent<AudioSource > ().Stop ();
		if (GState.slideSound)
			GetComponent<AudioSource > ().PlayOneShot (slideAudio);
	}

	void loadTheMenuLevel ()
	{
		L_LoadingScreen.resetAndLoad();
		
		Application.LoadLevel ("s3_MenuScene");
	}

	public void lostLearnPressed ()
	{
		loadTheMenuLevel();
	}

	public void lostReplayPressed ()
	{
		// Setting GAMESCREEN lets Update handle a pending replay flag again. The method then shows
		// the lost popup, freezes the timer, moves the solution box up and records LOSTGAME as the
		// jump state.
		GState.LevelState = GState.eLevelState.GAMESCREEN;
		
		if (GState.gameSound) 
			GetComponent<AudioSource>().PlayOneShot (gameLostSnd, 1);
		
		answerQuestionTime.SetActive (false);
		gameLostPopup.SetActive (true);
		gameLostPopup.transform.localScale = new Vector3 (0, 0, 1);
		
		
		GState.timeState = GState.eTimer.FREEZETIME;
		
		iTween.MoveTo(solutionBox.gameObject, iTween.Hash("position", new Vector3(solutionBox.transform.position.x, 8, 0.01f), 
		                                                  "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
		player.gameObject.SetActive(false);
		shark.gameObject.SetActive(false);
		
		iTween.ScaleTo(gameLostPopup.gameObject, iTween.Hash("scale", new Vector3(0.6f, 0.6f, 1), 
		                                                     "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
		
		GState.JumpState = GState.eJumpToState.LOSTGAME;
	}

	public void gameOverNotesPressed (int num)
	{
		gamePerformancePopup.SetActive (false);
		
		contentImage.GetComponent<SpriteRenderer>().sprite = slideSprite;

		solutionBox.SetActive (false);
		answerQuestionTime.SetActive (false);
		learnNote.SetActive (true);
		
		GetComponent<AudioSource>().Stop ();
		if (GState.slideSound)
			GetComponent<AudioSource > ().PlayOneShot (slideAudio);
		
		
		// Makes backButtonPressed return to the performance popup.
		camState = eCamState.FOCUS_PERFORMANCE;
	}
	
	public void slidePlayPressed ()
	{
		// Replays the slide audio only for FOCUS_QUESTION or FOCUS_PERFORMANCE. After FOCUS_SWITCH
		// it only stops the sound.
		GetComponent<AudioSource > ().Stop ();
		if (camState == eCamState.FOCUS_QUESTION){
			if (GState.slideSound)
				GetComponent<AudioSource > ().PlayOneShot (slideAudio);
		}
		else if(camState == eCamState.FOCUS_PERFORMANCE){
			if (GState.slideSound)
				GetComponent<AudioSource > ().PlayOneShot (slideAudio);
		}				
	}

	public void backButtonPressed ()
	{
		// From the performance view it returns to the performance popup once and switches to
		// FOCUS_SWITCH. Every later press restores the question view instead.
		if (camState != eCamState.FOCUS_PERFORMANCE) {
			GetComponent<AudioSource > ().Stop ();
			solutionBox.SetActive (true);
			answerQuestionTime.SetActive (true);
			learnNote.SetActive (false);
		} else if (camState == eCamState.FOCUS_PERFORMANCE) {
			GetComponent<AudioSource > ().Stop ();
			learnNote.SetActive (false);
			gamePerformancePopup.SetActive (true);
			camState = eCamState.FOCUS_SWITCH;
		}
	}

	public void hintOkPressed ()
	{
		// Slides the hint box up to y 8 and resumes GAMESCREEN.
		iTween.MoveTo(hintBox.gameObject, iTween.Hash("position", new Vector3(solutionBox.transform.position.x, 8, 0.01f), 
		                                                  "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
		GState.LevelState = GState.eLevelState.GAMESCREEN;

	}
	
	void resetButtonPressed ()
	{
		// ResetVars runs here and again inside NextQuestion, unless that call ends the round as a
		// win.
		iTween.MoveTo(solutionBox.gameObject, iTween.Hash("position", new Vector3(solutionBox.transform.position.x, 8, 0.01f), 
		                                                  "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
		GState.qBoxState = GState.eQuestionBoxState.CHANGE;
		ResetVars();
		NextQuestion ();
	}
	//------------------------ Buttons ----------------------------------------
}
