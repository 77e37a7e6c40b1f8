using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class A6_SurvivalScript : MonoBehaviour {
	private enum eCamState
	{
		FOCUS_QUESTION,
		FOCUS_PLAYER,
		FOCUS_TRANSITION,
		FOCUS_SWITCH,
		FOCUS_PERFORMANCE
	}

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
	private List<string> answerList;
	private List<string> solutionList;
	private List<int> qIndexList;
	private int currentQIndex;
	private string currentQuestion, currentAnswer, currentSolution;

	private int currentSeed;
	////--- Q_SCRIPT ---////

	private Sprite slideSprite;
	private AudioClip slideAudio;
	
	private int tpqSpeed, tpqAttempt;

	private eCamState camState;
	private List<GameObject> collectCoins;

	void Start ()
	{
		currentQIndex = 0;

		Xkcd.levelNum = 1;
		Xkcd.LevelState = Xkcd.eLevelState.GAMESCREEN;
		Xkcd.answeredCorrectOrWrong = Xkcd.eCorrectWrong.IDLE; 
		Xkcd.tfTouchState = Xkcd.eTouchTrueFalse.TOUCHABLE;
		Xkcd.mistakes = 0;
		Xkcd.heartsLeft = 3;
		Xkcd.heartsLeftScore = 0;
		Xkcd.levelScore = 0;
		Xkcd.levelTotalScore = 0;
		Xkcd.levelTPQ = 0;
		Xkcd.levelHighScore = PlayerPrefs.GetInt ("levelHighscore"+Xkcd.levelNum);		
		Xkcd.currentQuestionNum = 1;
		Xkcd.scoreMultiplier = 1;

		GenerateQuestions();
		ShowQuestion();

		
		Xkcd.timeState = Xkcd.eTimer.STARTTIME;
		Xkcd.resetLevelState = false;		
		Xkcd.questionCount = 0;	
		Xkcd.fourInARow = 0;
		Xkcd.isPowerupClickable = true;

		tpqSpeed = 0;
		tpqAttempt = 0;
		scoreText.text = "0";
		k = 0;
		collectCoins = new List<GameObject>();
		for (int i=0; i<30; i++) {
			GameObject g = Instantiate(coinPrefab) as GameObject;
			g.SetActive(false);
			collectCoins.Add(g);
		}

		if (GAME_MODE == "Time")
			timerScript.timer = MAX_TIMER + 0.9f;

	}

	void Update ()
	{
		if (Xkcd.resetLevelState) {
			Xkcd.resetLevelState = false;
		}
		
		if (Xkcd.isReplayPressed) {
			if (Xkcd.LevelState != Xkcd.eLevelState.LOSTSCREEN) {
				Xkcd.isReplayPressed = false;
				resetButtonPressed();
			}
		}
		
		//----no time left
		if (Xkcd.timeState == Xkcd.eTimer.TIMEUP) {
			if(Xkcd.tfTouchState == Xkcd.eTouchTrueFalse.TOUCHABLE){
				Xkcd.tfTouchState = Xkcd.eTouchTrueFalse.NOTTOUCHABLE;
				
				if (GAME_MODE == "Survival") {
					answeredWrong();
				} else {
					if (Xkcd.gameSound) 
						GetComponent<AudioSource>().PlayOneShot(gameWonSnd, 1);
					openGameWonPopup();
				}

				iTween.MoveTo(hintBox.gameObject, iTween.Hash("position", new Vector3(solutionBox.transform.position.x, 8, 0.01f),
				                                                "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
			}			
		}
		

		if (winRays.activeSelf)
			winRays.transform.localRotation = Quaternion.Euler(0, 0, k++);
		if (lostRays.activeSelf)
			lostRays.transform.localRotation = Quaternion.Euler(0, 0, k++);
		if (winRays.activeSelf || lostRays.activeSelf)
			k %= 360;

		
		CheckAnswer();

	}


	int k;

	void GenerateQuestions ()
	{						
		questionList = new List<string>();
		answerList = new List<string>();
		solutionList = new List<string>();
		qIndexList = new List<int>();
		
		int qNum;
		int seed;
		
		int chapterStart = GRead.totalNumberOfLevels[Xkcd.chapterNum - 1];
		int levelStart = chapterStart * 4 ;
		int end = levelStart * 4;
		
		seed = UnityEngine.Random.Range (0, 4);
		currentSeed = seed;
		
		for (int i = 0; i < levelStart; i++) {
			qNum = seed + (i * 4);
			
			Debug.Log ("Selected qNum = " + qNum);
			
			string[] splitQuestion = G_QuestionBank.questions [qNum].Split ('@');
			questionList.Add (splitQuestion [0]);
			answerList.Add (splitQuestion [1]);
			solutionList.Add (splitQuestion [2]);
			
			qIndexList.Add (qNum);
		}
	}

	void CheckAnswer ()
	{
		if (Xkcd.answeredCorrectOrWrong == Xkcd.eCorrectWrong.CORRECT) {
			Xkcd.answeredCorrectOrWrong = Xkcd.eCorrectWrong.IDLE;
			Xkcd.questionCount++;
			answeredRight ();
		}
		
		if (Xkcd.answeredCorrectOrWrong == Xkcd.eCorrectWrong.WRONG) {
			Xkcd.answeredCorrectOrWrong = Xkcd.eCorrectWrong.IDLE;
			Xkcd.questionCount++;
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
		if (Xkcd.gameSound) 
			GetComponent<AudioSource>().PlayOneShot (correctAnswerSnd, 1);
		
		answerList [currentQIndex] = "V";
		Xkcd.fourInARow++;
		
		int num = Mathf.RoundToInt (Xkcd.timeLeft * 0.5f) * Xkcd.scoreMultiplier + 10;
		Xkcd.levelScore += num;

		tpqAttempt ++;
		tpqSpeed += 20 - Xkcd.timeLeft;

		SpawnCoins();

		Xkcd.openScorePopups = true;
		StartCoroutine (waitForAWhileNUpdateScore(2.2f));

		PlayJumpAnim();
	}

	public void PlayJumpAnim()
	{
		print("Homer: WOHOO");
		scubaGuy.PlayAnim();
		bubbleEmitter.SetActive(false);
		iTween.MoveTo(player, iTween.Hash("time", 1f, "position", playerJumpPos, 
		                                  "oncomplete", "MovePlayerDown",  "oncompletetarget", gameObject));
	}

	public void MovePlayerDown()
	{
		print("Homer: BOOOO");
		scubaGuy.PlayGoingDown();
		iTween.MoveTo(player, iTween.Hash("time", 0.75f, "position", playerNormalPos, "delay", 0.25f,
		                                  "oncomplete", "NextQuestion", "oncompletetarget", gameObject, "easeType", iTween.EaseType.linear));
	}

	public void NextQuestion()
	{
		scubaGuy.FinishedGoingDown();
		bubbleEmitter.SetActive(true);

		currentQIndex++;
		Xkcd.levelNum = currentQIndex + 1;

		if (currentQIndex == questionList.Count) {
			openGameWonPopup();

			if (Xkcd.gameSound) 
				GetComponent<AudioSource>().PlayOneShot (gameWonSnd, 1);
		}
		else {
			Xkcd.qBoxState = Xkcd.eQuestionBoxState.CHANGE;
			ShowQuestion();
			ResetVars();
		}
	}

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
	
	void answeredWrong ()
	{
		if (Xkcd.gameSound) 
			GetComponent<AudioSource>().PlayOneShot (wrongAnswerSnd, 1);

		tpqAttempt ++;
		tpqSpeed += 20 - Xkcd.timeLeft;

		if (Xkcd.mistakes < 3 || GAME_MODE == "Time") {
			answerList [currentQIndex] = "X";

			Handheld.Vibrate ();
			StartCoroutine (waitAfterWrongAnswer(2f));
			
			sharkGuy.PlayAnim();
			bulletGuy.FireBullet();
		}
		
		if (Xkcd.mistakes == 2 && GAME_MODE == "Survival") {
			Xkcd.LevelState = Xkcd.eLevelState.LOSTSCREEN;
			Xkcd.timeState = Xkcd.eTimer.FREEZETIME;
			Debug.Log ("game over you lost");
		}
	}

	IEnumerator waitAfterWrongAnswer (float time)
	{
		yield return new WaitForSeconds (time);
		Xkcd.heartsLeft--;
		Xkcd.mistakes = 3 - Xkcd.heartsLeft;
		
		iTween.MoveTo(solutionBox.gameObject, iTween.Hash("position", new Vector3(solutionBox.transform.position.x, 0, 0.01f), 
		                                                  "time", 0.5f, "easeType", iTween.EaseType.easeOutExpo));
	}

	
	void ShowQuestion ()
	{
		currentQuestion = Xkcd.formatTextToBoxSize (questionList [currentQIndex], questionText, 4.7f);
		currentAnswer = answerList [currentQIndex];
		currentSolution = Xkcd.formatTextToBoxSize (solutionList [currentQIndex], solutionText, 4.7f);
		
		Xkcd.currentAnswer = currentAnswer;
		
		Debug.Log("--> " + currentAnswer);
		
		questionText.text = currentQuestion;
		solutionText.text = currentSolution;
		
		int chapterNum = currentQIndex/4;
		
		string slideFileName = "slides/" + GRead.bookCode[Xkcd.chapterNum - 1] + "." + (chapterNum+1).ToString() + "." + (currentSeed+1).ToString();
		string audioFileName = "learnSnds/" + GRead.bookCode[Xkcd.chapterNum - 1] + "." + (chapterNum+1).ToString() + "." + (currentSeed+1).ToString();
		
		slideSprite = Resources.Load(slideFileName, typeof(Sprite)) as Sprite;
		slideAudio = Resources.Load(audioFileName, typeof(AudioClip)) as AudioClip;
		
		Debug.Log ("Loaded Slide: " + slideFileName);
		Debug.Log ("Loaded Audio: " + audioFileName);
	}

	void ResetVars ()
	{		
		Xkcd.tfTouchState = Xkcd.eTouchTrueFalse.TOUCHABLE;
		Xkcd.answeredCorrectOrWrong = Xkcd.eCorrectWrong.IDLE; 
		if (GAME_MODE == "Survival")
			Xkcd.timeState = Xkcd.eTimer.RESETTIME;

		Xkcd.resetLevelState = true;
		
		trueButton.resetToOrange ();
		falseButton.resetToOrange ();

		Xkcd.scoreMultiplier = 1;
		Xkcd.isPowerupClickable = true;

	}

	void openGameWonPopup ()
	{
		answerQuestionTime.SetActive (false);
		Xkcd.timeState = Xkcd.eTimer.FREEZETIME;
		Xkcd.LevelState = Xkcd.eLevelState.WINSCREEN;
		winScoreText.text = scoreText.text;
		winAccuracyText.text = Xkcd.fourInARow + " / " + questionList.Count;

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
	
	
	IEnumerator waitForAWhileNUpdateScore (float time)
	{
		yield return new WaitForSeconds (time);
		
		scoreText.text = Xkcd.levelScore.ToString();
			
		if (Xkcd.fourInARow == questionList.Count && GAME_MODE == "Survival") {
			scoreText.text = (Xkcd.heartsLeftScore + Xkcd.levelScore).ToString();
			Debug.Log ("New score shows: " + scoreText.text);
		}
		winScoreText.text = scoreText.text;
	}
	
	
	
	
	//----------------------- Button Function Old -------------------------------
	
	
	
	public void openQuitPopup ()
	{
		Xkcd.LevelState = Xkcd.eLevelState.PAUSESCREEN;
		quitPopup.SetActive (true);
		quitPopup.transform.localScale = new Vector3 (0, 0, 1);
		
		iTween.ScaleTo(quitPopup, iTween.Hash ("scale", new Vector3 (0.6f, 0.6f, 1), 
		                                       "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
	}
	
	public void closeQuitPopup ()
	{
		Xkcd.LevelState = Xkcd.eLevelState.GAMESCREEN;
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
		Xkcd.JumpState = Xkcd.eJumpToState.QUITGAME;
		loadTheMenuLevel();
	}
	
	public void continuePressed ()
	{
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
		contentImage.GetComponent<SpriteRenderer>().sprite = slideSprite;

		solutionBox.SetActive (false);
		answerQuestionTime.SetActive (false);
		learnNote.SetActive (true);

		GetComponent<AudioSource > ().Stop ();
		if (Xkcd.slideSound)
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
		Xkcd.LevelState = Xkcd.eLevelState.GAMESCREEN;
		
		if (Xkcd.gameSound) 
			GetComponent<AudioSource>().PlayOneShot (gameLostSnd, 1);
		
		answerQuestionTime.SetActive (false);
		gameLostPopup.SetActive (true);
		gameLostPopup.transform.localScale = new Vector3 (0, 0, 1);
		
		
		Xkcd.timeState = Xkcd.eTimer.FREEZETIME;
		
		iTween.MoveTo(solutionBox.gameObject, iTween.Hash("position", new Vector3(solutionBox.transform.position.x, 8, 0.01f), 
		                                                  "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
		player.gameObject.SetActive(false);
		shark.gameObject.SetActive(false);
		
		iTween.ScaleTo(gameLostPopup.gameObject, iTween.Hash("scale", new Vector3(0.6f, 0.6f, 1), 
		                                                     "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
		
		Xkcd.JumpState = Xkcd.eJumpToState.LOSTGAME;
	}

	public void gameOverNotesPressed (int num)
	{
		gamePerformancePopup.SetActive (false);
		
		contentImage.GetComponent<SpriteRenderer>().sprite = slideSprite;

		solutionBox.SetActive (false);
		answerQuestionTime.SetActive (false);
		learnNote.SetActive (true);
		
		GetComponent<AudioSource>().Stop ();
		if (Xkcd.slideSound)
			GetComponent<AudioSource > ().PlayOneShot (slideAudio);
		
		
		camState = eCamState.FOCUS_PERFORMANCE;
	}
	
	public void slidePlayPressed ()
	{
		GetComponent<AudioSource > ().Stop ();
		if (camState == eCamState.FOCUS_QUESTION){
			if (Xkcd.slideSound)
				GetComponent<AudioSource > ().PlayOneShot (slideAudio);
		}
		else if(camState == eCamState.FOCUS_PERFORMANCE){
			if (Xkcd.slideSound)
				GetComponent<AudioSource > ().PlayOneShot (slideAudio);
		}				
	}

	public void backButtonPressed ()
	{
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
		iTween.MoveTo(hintBox.gameObject, iTween.Hash("position", new Vector3(solutionBox.transform.position.x, 8, 0.01f), 
		                                                  "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
		Xkcd.LevelState = Xkcd.eLevelState.GAMESCREEN;

	}
	
	void resetButtonPressed ()
	{
		iTween.MoveTo(solutionBox.gameObject, iTween.Hash("position", new Vector3(solutionBox.transform.position.x, 8, 0.01f), 
		                                                  "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
		Xkcd.qBoxState = Xkcd.eQuestionBoxState.CHANGE;
		ResetVars();
		NextQuestion ();
	}
	//------------------------ Buttons ----------------------------------------
}
