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
	List<int> qIndexList;
	int currentQIndex;
	int currentSeed;
	string currentQuestion, currentAnswer, currentSolution;
	Sprite slideSprite;
	AudioClip slideAudio;
	int tpqSpeed;
	int tpqAttempt;
	List<GameObject> collectCoins;
	enum eCamState {FOCUS_QUESTION, FOCUS_PLAYER, FOCUS_TRANSITION, FOCUS_SWITCH, FOCUS_PERFORMANCE};
	eCamState  camState;
	int k;
	///////////////////

	// Use this for initialization
	void Start ()
	{
		GAME_MODE = Xkcd.practiceLevelType;
		currentQIndex = 0;

		//general setup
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
		Xkcd.levelHighScore = PlayerPrefs.GetInt ("levelHighscore" + Xkcd.levelNum);
		Xkcd.currentQuestionNum = 1;
		Xkcd.scoreMultiplier = 1;

		//generate questions
		GenerateQuestions ();
		//show question
		ShowQuestion ();
		//reset timer
		Xkcd.timeState = Xkcd.eTimer.STARTTIME;
		Xkcd.resetLevelState = false;
		Xkcd.questionCount = 0;
		Xkcd.fourInARow = 0;
		Xkcd.isPowerupClickable = true;
		////////////////
		tpqSpeed = 0;
		tpqAttempt = 0;
		scoreText.text = "0";
		k = 0;
		collectCoins = new List<GameObject> ();
		for (int i = 0; i < 30; i++) {
			GameObject go = (GameObject)Instantiate (coinPrefab);
			go.SetActive (false);
			collectCoins.Add (go);
		}
		if (GAME_MODE == "Time") {
			timerScript.timer = MAX_TIMER + 0.9f;
		} else {
			hearts.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Xkcd.resetLevelState == true) {
			Xkcd.resetLevelState = false;
		}

		if (Xkcd.isReplayPressed == true && Xkcd.LevelState != Xkcd.eLevelState.LOSTSCREEN) {
			Xkcd.isReplayPressed = false;
			resetButtonPressed ();
		}

		if (Xkcd.timeState == Xkcd.eTimer.TIMEUP) {
			if (Xkcd.tfTouchState == Xkcd.eTouchTrueFalse.TOUCHABLE) {
				Xkcd.tfTouchState = Xkcd.eTouchTrueFalse.NOTTOUCHABLE;
				if (GAME_MODE == "Survival") {
					answeredWrong ();
				} else {
					if (Xkcd.gameSound == true) {
						GetComponent<AudioSource> ().PlayOneShot (gameWonSnd, 1.0f);
					}
					openGameWonPopup ();
				}

				iTween.MoveTo (hintBox.gameObject, iTween.Hash ("position", new Vector3 (solutionBox.transform.position.x, 8f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
			}
		}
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
		int totalLevels = (GAME_MODE == "Survival") ? GRead.totalNumberOfLevels [Xkcd.chapterNum - 1] : GRead.totalNumberOfLevels [Xkcd.chapterNum - 1];
		int numberOfQuestions = totalLevels * 4;
		int numberOfOptions = numberOfQuestions * 4;
		
		currentSeed = UnityEngine.Random.Range (0, 4);
		for (int i = 0; i < numberOfQuestions; i++) {
			
			int qNum = currentSeed + (i * 4);
			Debug.Log ("Selected qNum = " + qNum);
			string[] splitText = G_QuestionBank.questions [qNum].Split ('@');
			questionList.Add (splitText [0]);
			answerList.Add (splitText [1]);
			solutionList.Add (splitText [2]);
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
		if (Xkcd.gameSound == true) {
			GetComponent<AudioSource> ().PlayOneShot (correctAnswerSnd, 1.0f);
		}

		answerList [currentQIndex] = "V";
		Xkcd.fourInARow++;

		int scoreChange;
		scoreChange = Mathf.RoundToInt (Xkcd.timeLeft * 0.5f) * Xkcd.scoreMultiplier + 10;
		Xkcd.levelScore = Xkcd.levelScore + scoreChange;

		tpqAttempt++;
		tpqSpeed += (20 - Xkcd.timeLeft);
		SpawnCoins ();

		Xkcd.openScorePopups = true;

		StartCoroutine (waitForAWhileNUpdateScore (2.2f));
		PlayJumpAnim ();
	}

	public void PlayJumpAnim ()
	{
		Debug.Log ("Homer: WOHOO");
		scubaGuy.PlayAnim ();
		bubbleEmitter.SetActive (false);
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
		Xkcd.levelNum = currentQIndex + 1;

		if (currentQIndex == questionList.Count) {
			openGameWonPopup ();
			if (Xkcd.gameSound == true) {
				GetComponent<AudioSource> ().PlayOneShot (gameWonSnd, 1.0f);
			}
		} else {
			Xkcd.qBoxState = Xkcd.eQuestionBoxState.CHANGE;
			ShowQuestion ();
			ResetVars ();
		}
	}

	void SpawnCoins(){
		bool  s = false;
		for (int i = 0, max = 5; i < max; i++) {
			if (s == true) {
				for (int j = 0; j < collectCoins.Count; j++) {
					if (collectCoins [j].activeInHierarchy == false) {
						collectCoins [j].transform.position = new Vector3 (1.20f + i * 0.20f, -2f, 0f);
						collectCoins [j].SetActive (true);
						break;
					}
				}
			}
			if (s == false) {
				for (int j = 0; j < collectCoins.Count; j++) {
					if (collectCoins [j].activeInHierarchy == false) {
						collectCoins [j].transform.position = new Vector3 (1.50f + i * 0.20f, -2.41f, 0f);
						collectCoins [j].SetActive (true);
						break;
					}
				}
			}
			s = !s; 

		}

	}


	void answeredWrong ()
	{
		if (Xkcd.gameSound == true) {
			GetComponent<AudioSource> ().PlayOneShot (wrongAnswerSnd, 1.0f);
		}
		tpqAttempt++;
		tpqSpeed += (20 - Xkcd.timeLeft);
		if (Xkcd.mistakes < 3 || GAME_MODE == "Time") {
			answerList [currentQIndex] = "X";
			Handheld.Vibrate ();
			StartCoroutine (waitAfterWrongAnswer (2.0f));
			sharkGuy.PlayAnim ();
			bulletGuy.FireBullet ();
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
		iTween.MoveTo (solutionBox.gameObject, iTween.Hash ("position", new Vector3 (solutionBox.transform.position.x, 0, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeOutExpo));
		
	}

	void ShowQuestion ()
	{
		currentQuestion = Xkcd.formatTextToBoxSize (questionList [currentQIndex], questionText, 4.7f);
		currentAnswer = answerList [currentQIndex];
		currentSolution = Xkcd.formatTextToBoxSize (solutionList [currentQIndex], solutionText, 4.7f);
		Xkcd.currentAnswer = currentAnswer;
		UnityEngine.Debug.Log ("--> " + currentAnswer);
		questionText.text = currentQuestion;
		solutionText.text = currentSolution;
		int cIndex = currentQIndex / 4;
		string slideFilename = "slides/" + GRead.bookCode[Xkcd.chapterNum - 1] + "." + (cIndex + 1) + "." + (currentSeed + 1);
		string slideSnd = "learnSnds/" + GRead.bookCode[Xkcd.chapterNum - 1] + "." + (cIndex + 1) + "." + (currentSeed + 1);
		slideSprite = Resources.Load<Sprite> (slideFilename);
		slideAudio = Resources.Load<AudioClip> (slideSnd);
		Debug.Log ("Loaded Slide: " + slideFilename);
		Debug.Log ("Loaded Audio: " + slideSnd);



	}

	void ResetVars ()
	{
		Xkcd.tfTouchState = Xkcd.eTouchTrueFalse.TOUCHABLE;
		Xkcd.answeredCorrectOrWrong = Xkcd.eCorrectWrong.IDLE;

		if (GAME_MODE == "Survival") {
			Xkcd.timeState = Xkcd.eTimer.RESETTIME;
		}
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

		iTween.ScaleFrom (gameWonPopup.gameObject, iTween.Hash ("scale", new Vector3 (0f, 0f, 0f), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
	}

	IEnumerator waitForAWhileNUpdateScore (float time)
	{
		yield return new WaitForSeconds (time);
		scoreText.text = Xkcd.levelScore.ToString ();

		if (Xkcd.fourInARow == questionList.Count && GAME_MODE == "Survival") {
			scoreText.text = (Xkcd.heartsLeftScore + Xkcd.levelScore).ToString ();
			Debug.Log ("New score shows: " + scoreText.text);
		}
		winScoreText.text = scoreText.text;
	}

	public void openQuitPopup ()
	{
		Xkcd.LevelState = Xkcd.eLevelState.PAUSESCREEN;
		quitPopup.SetActive (true);
		quitPopup.transform.localScale = new Vector3 (0.0f, 0.0f, 1.0f);
		iTween.ScaleTo (quitPopup, iTween.Hash ("scale", new Vector3 (0.6f, 0.6f, 1.0f), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
	}

	public void closeQuitPopup ()
	{
		Xkcd.LevelState = Xkcd.eLevelState.GAMESCREEN;
		iTween.ScaleTo (quitPopup.gameObject, iTween.Hash ("scale", new Vector3 (0.0f, 0.0f, 1.0f), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "quitPopupClosed", "oncompletetarget", this.gameObject));
	}

	void quitPopupClosed ()
	{
		quitPopup.SetActive (false);
	}
	//ANY POPUP EVENTS HERE~~!
	public void quitPressed ()
	{
		Xkcd.JumpState = Xkcd.eJumpToState.QUITGAME;
		loadTheMenuLevel ();
	}

	public void continuePressed ()
	{
		Xkcd.JumpState = Xkcd.eJumpToState.WONGAME;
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

	public void lostReplayPressed(){
		Xkcd.LevelState = Xkcd.eLevelState.GAMESCREEN;
		if (Xkcd.gameSound == true) {
			GetComponent<AudioSource> ().PlayOneShot (gameLostSnd, 1.0f);
		}
		answerQuestionTime.SetActive (false);
		gameLostPopup.SetActive (true);
		gameLostPopup.transform.localScale = new Vector3 (0.0f, 0.0f, 1.0f);
		Xkcd.timeState = Xkcd.eTimer.FREEZETIME;
		iTween.MoveTo (solutionBox.gameObject, iTween.Hash ("position", new Vector3 (solutionBox.transform.position.x, 8f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));

		player.gameObject.SetActive (false);
		shark.gameObject.SetActive (false);
		iTween.ScaleTo (gameLostPopup.gameObject, iTween.Hash ("scale", new Vector3 (0.6f, 0.6f, 1.0f), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
		Xkcd.JumpState = Xkcd.eJumpToState.LOSTGAME;
	}

	void loadTheMenuLevel ()
	{
		L_LoadingScreen.resetAndLoad();
		UnityEngine.Application.LoadLevel ("s3_MenuScene");
	}

	public void notesPressed ()
	{
		contentImage.GetComponent<SpriteRenderer> ().sprite = slideSprite;
		solutionBox.SetActive (false);
		answerQuestionTime.SetActive (false);
		learnNote.SetActive (true);
		GetComponent<AudioSource> ().Stop ();
		if (Xkcd.slideSound == true) {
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
		if (Xkcd.slideSound == true) {
			GetComponent<AudioSource> ().PlayOneShot (slideAudio);
		}

		camState = eCamState.FOCUS_PERFORMANCE;

	}

	public void slidePlayPressed ()
	{
		
		GetComponent<AudioSource> ().Stop ();
		if (camState == eCamState.FOCUS_QUESTION) {
			if (Xkcd.slideSound == true) {
				GetComponent<AudioSource> ().PlayOneShot (slideAudio);
			}
		} else if (camState == eCamState.FOCUS_PERFORMANCE) {
			if (Xkcd.slideSound == true) {
				GetComponent<AudioSource> ().PlayOneShot (slideAudio);
			}
		}

	}

	public void backButtonPressed ()
	{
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
		Xkcd.LevelState = Xkcd.eLevelState.GAMESCREEN;
	}

	void resetButtonPressed(){
		iTween.MoveTo (solutionBox.gameObject, iTween.Hash ("position", new Vector3 (solutionBox.transform.position.x, 8f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
		Xkcd.qBoxState = Xkcd.eQuestionBoxState.CHANGE;
		NextQuestion ();
		ResetVars ();
	}
}
