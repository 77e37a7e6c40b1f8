/*
 * Runs one level of a true/false quiz game. Start loads sixteen questions into a 4x4 grid, spawns
 * the boat and the creature that chases it, lays out the unlocked powerup buttons and opens an
 * attempt record on the server. Each frame, Update reads shared GState flags that other scripts
 * set (answer result, timer state, replay request), turns them into right or wrong handling, and
 * drives a camera state machine: each correct answer sails the boat one screen to the right before
 * the next question slot appears. Four right answers in a row win the level and the third wrong
 * answer loses it. Either ending fills the performance popup, saves per-level data through GSave
 * and reports the attempt, keeping a local PlayerPrefs snapshot when the finish request fails.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using LitJson;
using SimpleJSON;

public class A4_GameController : MonoBehaviour {
	/// <summary>
	/// i and j are shared loop counters that many methods overwrite. k keeps its value between
	/// frames and drives the one-degree-per-frame spin of the win and lost ray sprites in Update.
	/// </summary>
	private int i, j, k;
    /// <summary>
    /// Written only by the three interstitial callbacks below: true once an ad has loaded, false
    /// after it opens or closes.
    /// </summary>
    private bool isAdReady;

	//variables pertaining to the qBox
	private string[,] questions = new string[4,4];
	/// <summary>
	/// Each cell starts as the bank's expected answer, "T" or "F". It is overwritten with "V" after
	/// a right answer, "X" after a wrong one (while mistakes is below 3) and "O" when flipped.
	/// getCurrentQuestion only picks cells still holding "T" or "F". Indexing is [row, column]: the
	/// column is the question slot 0-3 and the row is one of four alternative questions for that
	/// slot.
	/// </summary>
	private string[,] answers = new string[4,4];
	private string[,] hints = new string[4,4];
	/// <summary>
	/// Holds the last '@' chunk of each bank entry. It is sent with every attempt_question request
	/// and stored in levelQuestionData.
	/// </summary>
	private string[,] questionIDs = new string[4, 4];
	private string currentQuestion;
	private string currentAnswer;
	private string currentHint;
	/// <summary>
	/// randRowValue is the alternative chosen within the current column. questionColumnValue is the
	/// slot 0-3; it advances after each correct answer or win step and wraps from 3 back to 0.
	/// </summary>
	private int randRowValue, questionColumnValue;
    /// <summary>
    /// Counts correct answers in this level and picks the screen they lead to. After the second
    /// right answer it is 2, so the boat stops at 12*2+1.25 = 25.25 and the camera centres on x =
    /// 24. Unlike fourInARow, a wrong answer does not reset it.
    /// </summary>
    private int nextScrVal;

	//objects on the game scene
	public GameObject solutionBox, hintBox;
	public TextMesh scoreText;
	public GameObject questionBox;
	public TextMesh questionTextMesh, questionTextMeshDummy, solutionTextMesh, hintTextMesh;

	//player and shark object creation
	private P_BoatControllerScript player;
	private P_SharkControllerScript shark;
	public GameObject playerObj, childCreature;

	//island object creation
	public GameObject islandObject;


	//coin creation
	public GameObject coin;
	/// <summary>
	/// Pool of 30 coins built in Start. answeredRight activates one inactive coin per point scored.
	/// </summary>
	private List<GameObject> collectCoins;

	//variables pertaining to the camera
	private eCamState camState;
    /// <summary>
    /// World width of one screen step. The boat, the camera, the question UI, the island and the
    /// prizes are all placed at multiples of it, indexed by nextScrVal.
    /// </summary>
    private int screenWidth = 12;

	//variables pertaining to the speed of the player
	private int tpqSpeed, tpqAttempt;

	//objects pertaining to the game scene
	public GameObject answerQuestionTime, clouds, waves;

	//objects pertaining to the popup and the LostGamePopup
	public GameObject quitPopup;
	/// <summary>
	/// Rewritten every frame in Update from GState.timeLeft.
	/// </summary>
	public TextMesh quitTimer;
	public GameObject gameWonPopup, lostShark, gamePerformancePopup, gameLostPopup;
	/// <summary>
	/// Started, stopped and created at different points: created when the win popup opens, started
	/// on continue or on return from a notes slide, and stopped when a notes slide opens.
	/// </summary>
	public B_ConfettiEmitter confettiEmitter;
	public GameObject learnNote, winRays, lostRays;

	/// <summary>
	/// Played through this object's AudioSource with PlayOneShot. The three gameplay clips are
	/// skipped when GState.gameSound is false, and the lost clip is only played under that same
	/// check.
	/// </summary>
	public AudioClip correctAnswerSnd, wrongAnswerSnd, gameWonSnd, gameLostSnd;
    public GameObject contentImage, notes1, notes2, notes3;
	/// <summary>
	/// Index order matches the powerup numbers 1-8 handled by powerupPressed, minus one.
	/// setPowerupPopupDescription picks entry levelNum/2-1, so level 2 offers "Timer" and level 4
	/// offers "Eureka!".
	/// </summary>
	private string[] powerupTitleString = new string[] { "Timer", "Eureka!",
		"Help Me Bird", "Jet Booster", "Flip Question", "Iceblock", "Underconfident Shield", "2X"};
	private string[] powerupDescriptionString = new string[] { "Gives you an extra time of 5 seconds",
		"Gives hint to a specific question", "Shows the answer", "Boosts up speed of the boat",
		"Flips the given question", "Freezes the shark for 5 seconds",
		"The boat moves forward,even when the given answer is wrong", "Double Points - Gives twice the number of coins"};

	public TextMesh wonScoreText, feedbackText, feedbackTextDummy;
	/// <summary>
	/// Up to three 1-based slide numbers for question columns that had a wrong answer, with 0 in
	/// unused slots. setPerformanceValues fills it and gameOverNotesPressed reads it.
	/// </summary>
	private int[] notesArray;
	/// <summary>
	/// Remembers which of the three notes buttons opened the current slide, so slidePlayPressed can
	/// replay the same audio.
	/// </summary>
	private int slideNum;
	/// <summary>
	/// Holds the chapter's happyTime string for the coin form, then the "hours, mins" text built
	/// from ttlStringTimeInApp. The mail and SMS texts read it later.
	/// </summary>
	private string timeTaken;
	/// <summary>
	/// Feedback sentence chosen in setPerformanceValues. It is shown in feedbackText, copied to
	/// remark and sent as remarks by UpdateServer.
	/// </summary>
	private string im = string.Empty;

	//Variables used for the picture slides
	public B_TrueFalseTouched trueButton, falseButton;

	/// <summary>
	/// One learning slide per question column, loaded in Start from GState.slideSprites. A missing
	/// key leaves that slot unset.
	/// </summary>
	private Sprite[] slides = new Sprite[4];
	private AudioClip[] learnAudio = new AudioClip[4];

	//Variables used for the gamePerformancePopup
	public TextMesh pSkillName;
	/// <summary>
	/// Three heart icons. setPerformanceValues swaps sprites from index 2 downward, one per heart
	/// lost.
	/// </summary>
	public GameObject[] pHearts;
	public TextMesh pHeartScore;
	public Sprite pLostHeart;
	public TextMesh pSkillScore;
	public TextMesh pTotalScore;
	public TextMesh pTpq, pHighScore;

	//Variables used for the collectPowerUp
	public GameObject fishEmitter;
	/// <summary>
	/// collectPowerUpFish is indexed per chapter (animalStartIndex*8 + levelNum/2 - 1), while
	/// collectPowerUp is indexed per level only (levelNum/2 - 1).
	/// </summary>
	public Sprite[] collectPowerUpFish, collectPowerUp;
	public GameObject objPowerUpFish, objCollectPowerUp, uBg, uPowerup;
	public TextMesh uTitleText;
	public TextMesh uPowerupDescriptionText;
	public GameObject uPowerupCollect, powerupBird;

	//Variables used for the heart icon s1
	public GameObject bonusCoin;
	/// <summary>
	/// Element 1 is shown when three hearts remain at the win and element 0 when two remain. With
	/// one heart left the sprite is not changed.
	/// </summary>
	public Sprite[] heartCoinSprite;

	//Variables used for the knowledge lamp
	public GameObject knowledgeLamp;

	//Variables used for the new boat
	public GameObject pinkBoat;
	/// <summary>
	/// Indexed by GRead.animalStartIndex of the chapter. It is shown on pinkBoat and on the level-7
	/// reward popup.
	/// </summary>
	public Sprite[] boatIconSprites;

	//Variables used for the backdrop
	public GameObject blackBackDrop;

	//Variables used for the powerUps
	public GameObject[] powerupButtons;
	/// <summary>
	/// Parallel to powerupButtons: entry n is the icon for powerup n+1.
	/// </summary>
	public Sprite[] powerupSprites;

	//Variables used for the animal Island
	public GameObject animalIsland;

    //Variables used for attempt reports
    private string skillAttemptID;
    /// <summary>
    /// Set true only by waitForAWhileNUpdateScore after a winning score is shown, and set false
    /// when the lost popup opens. It is sent as the success flag by SendFinishAttempt and stored in
    /// snapshots.
    /// </summary>
    private bool bWonGame;
    /// <summary>
    /// Copy of im, made in setPerformanceValues. The finish request and the snapshot send it.
    /// </summary>
    private string remark;

    //Variables used for track informative achievements
    private bool bHintPowerUsed;

    //Variables used to check if finally game is won
    private float winTimer;
    /// <summary>
    /// Latch that makes the five-second win timer in cameraUpdate call CorrectAnswerAndNextQuestion
    /// only once.
    /// </summary>
    private bool finallyWin;

	/// <summary>
	/// FOCUS_QUESTION keeps the camera still while a question is open. FOCUS_PLAYER makes it follow
	/// the boat. FOCUS_TRANSITION means the boat has stopped and the camera tween is next.
	/// FOCUS_SWITCH means that tween is running. FOCUS_PERFORMANCE means a notes slide was opened
	/// from the performance popup, so back and replay act on notesArray.
	/// </summary>
	private enum eCamState {
		FOCUS_QUESTION, 
		FOCUS_PLAYER,
		FOCUS_TRANSITION,
		FOCUS_SWITCH,
		FOCUS_PERFORMANCE
	};

	/// <summary>
	/// Order matters here. The question grid must be filled before getCurrentQuestion picks from
	/// it. levelQuestionData must exist before any answer is recorded. The creature and the boat
	/// must exist before Update's first frame touches shark and player. SendStartAttempt runs last,
	/// and its reply supplies the skillAttemptID that later requests carry.
	/// </summary>
	void Start() {
        isAdReady = false;

        skillAttemptID = string.Empty;
        bWonGame = false;
        bHintPowerUsed = false;

		GState.sendAnalytic("SceneNavigation", "SceneName", "s4_Game");

		i = j = k = 0;
		questionColumnValue = 0;
		GState.LevelState = GState.eLevelState.GAMESCREEN;
		GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
		GState.tfTouchState = GState.eTouchTrueFalse.TOUCHABLE;
		// Stays -1 until getCurrentQuestion sets the 1-based row of the chosen question.
		GState.rowNum = -1;
		GState.mistakes = 0;
		// Three hearts per level. mistakes is later recomputed as 3 - heartsLeft in
		// waitAfterWrongAnswer rather than counted on its own.
		GState.heartsLeft = 3;
		GState.heartsLeftScore = 0;
		GState.levelScore = 0;
		GState.levelTotalScore = 0;
		GState.levelTPQ = 0;
		// The key joins chapter and level as text, so chapter 2, level 5 reads "levelHighscore25".
		// GetInt gives 0 when the key was never set.
		GState.levelHighScore = PlayerPrefs.GetInt("levelHighscore" + GState.chapterNum + GState.levelNum);
		GState.currentQuestionNum = 1;
		// Reset to 1 here and in resetVars, and raised to 2 by the 2X powerup, so doubling lasts
		// one question.
		GState.scoreMultiplier = 1;

		//Populate the levelQuestionData
		GState.levelQuestionData = new List<QuestionData>();

		//Pick up questions into our var
		pickAndSetQuestions();

		//Handle showing the questions firsrt time around
		getCurrentQuestion();
		GState.timeState = GState.eTimer.STARTTIME;
		GState.resetLevelState = false;
		GSave.getGameAudioMusic();
		GState.questionCount = 0;
		GState.fourInARow=0;
		GState.isPowerupClickable = true;

		tpqSpeed = 0;
		tpqAttempt = 0;
        nextScrVal = 0;

		scoreText.text = "0";
		camState = eCamState.FOCUS_QUESTION;

		createContentImagesAndAudio();
		setPowerupPopupDescription();
		initPowerup();

		// Thirty coins covers the largest single award: with the 2X powerup and 20 seconds left,
		// answeredRight gives 10*2+10 = 30 points, one coin each.
		collectCoins = new List<GameObject>();
		for (i=0; i<30; i++) {
			GameObject myCoin = (GameObject)Instantiate(coin);
			myCoin.SetActive(false);
			collectCoins.Add(myCoin);
		}

		// The chapter's game value picks the chaser: 0 shark, 1 crocodile, 2 walrus, 3 monster.
		// Any other value spawns no creature.
		if(GState.getGameInt(GState.getGameLevel(GState.chapterNum)) == 0){
			createCreature("creatureShark");
		}else if(GState.getGameInt(GState.getGameLevel(GState.chapterNum)) == 1 ){
			createCreature("creatureCroc");
		}else if(GState.getGameInt(GState.getGameLevel(GState.chapterNum)) == 2){
			createCreature("creatureWalrus");
		}else if(GState.getGameInt(GState.getGameLevel(GState.chapterNum)) == 3 ){
			createCreature("creatureMonster");
		}
		createPlayer();

		// The reward boat icon follows the chapter's starting animal index, the same index
		// createPlayer uses.
		pinkBoat.GetComponent<SpriteRenderer>().sprite = boatIconSprites[GRead.animalStartIndex[GState.chapterNum-1]];
		// The reply is parsed in WaitForRequest2, which stores skillAttemptID for the question and
		// finish requests.
		SendStartAttempt();
	}

    /// <summary>
    /// Interstitial ad callbacks: these only toggle isAdReady and touch nothing else.
    /// </summary>
    private void OnInterstisialsLoaded() {
        isAdReady = true;
    }

    private void OnInterstisialsOpen() {
        isAdReady = false;
    }

    private void OnInterstisialsClosed() {
        isAdReady = false;
    }

	/// <summary>
	/// Loads the prefab by name from Resources and parents it to the main camera so it travels with
	/// each screen change. It then places it at the childCreature marker's world position.
	/// </summary>
	private void createCreature(string nameOfCreature){
		GameObject shark1 = ((GameObject) Instantiate (Resources.Load (nameOfCreature, typeof(GameObject))));
		shark = shark1.GetComponent<P_SharkControllerScript>();
		shark1.transform.parent = Camera.main.transform;
		shark1.transform.position = childCreature.transform.position;
	}

	/// <summary>
	/// The boat prefab depends on the chapter's animalStartIndex and on whether the level is below
	/// 8. Index 0 gives brown then pink, 1 gives pink then green, and 2 gives green then blue, so
	/// the boat won on level 7 is used from level 8 on. Example: index 1 on level 9 gives
	/// "playerBoat3Green".
	/// </summary>
	private void createPlayer() {
		string nameOfPlayer = string.Empty;
		if(GState.levelNum < 8 && GRead.animalStartIndex[GState.chapterNum-1] == 0){
			nameOfPlayer = "playerBoat1Brown";
		}else if(GState.levelNum >= 8 && GRead.animalStartIndex[GState.chapterNum-1] == 0){
			nameOfPlayer = "playerBoat2Pink";
		}else if(GState.levelNum < 8 && GRead.animalStartIndex[GState.chapterNum-1] == 1){
			nameOfPlayer = "playerBoat2Pink";
		}else if(GState.levelNum >= 8 && GRead.animalStartIndex[GState.chapterNum-1] == 1){
			nameOfPlayer = "playerBoat3Green";
		}else if(GState.levelNum < 8 && GRead.animalStartIndex[GState.chapterNum-1] == 2){
			nameOfPlayer = "playerBoat3Green";
		}else if(GState.levelNum >= 8 && GRead.animalStartIndex[GState.chapterNum-1] == 2){
			nameOfPlayer = "playerBoat4Blue";
		}

		GameObject player1 = ((GameObject) Instantiate (Resources.Load (nameOfPlayer, typeof(GameObject))));
		player = player1.GetComponent<P_BoatControllerScript>();
		player1.transform.position = playerObj.transform.position;
		Debug.Log("Spawned at "+player1.transform.position);
	}

	/// <summary>
	/// Shows a button for every entry of GSave.powerupsActive equal to 1 and centres the visible
	/// ones in one row at y = -0.41. It never hides buttons itself: powerupPressed deactivates the
	/// spent one first, then calls this again so the rest close the gap.
	/// </summary>
	private void initPowerup(){
		//Find out how many powerups I am going to display
		int numActivePowerups = 0;
		int n = GSave.powerupsActive.Length;
		for (i=0; i<n; i++) {
			if(GSave.powerupsActive[i]==1){
				powerupButtons[i].SetActive(true);
				powerupButtons[i].GetComponent<SpriteRenderer>().sprite = powerupSprites[i];
				numActivePowerups++;
			}
		}

		//Find out serial numbers of powerups
		int j = 0;
		int[] powerupNums = new int[numActivePowerups];
		for (i=0; i<n; i++) {
			if(GSave.powerupsActive[i]==1){
				powerupNums[j] = i;
				j++;
			}
		}

		//Apply powerups accordingly
		float[] odd = new float[] {-2.1f, -1.4f, -0.7f, 0f, 0.7f, 1.4f, 2.1f};
		float[] even = new float[] {-2.45f, -1.75f, -1.05f, -0.35f, 0.35f, 1.05f, 1.75f, 2.45f};
		
		int pLoc = 0;
        if (numActivePowerups % 2 == 0) {
            if (numActivePowerups == 8)
                pLoc = 0;
            if (numActivePowerups == 6)
                pLoc = 1;
            if (numActivePowerups == 4)
                pLoc = 2;
            if (numActivePowerups == 2)
                pLoc = 3;
			
			for (i = 0; i<numActivePowerups; i++) {
				powerupButtons[powerupNums[i]].transform.localPosition = new Vector3(even[pLoc], -0.41f, 0);
				pLoc++;
			}
		}else {
            if (numActivePowerups == 7)
                pLoc = 0;
            if (numActivePowerups == 5)
                pLoc = 1;
            if (numActivePowerups == 3)
                pLoc = 2;
            if (numActivePowerups == 1)
                pLoc = 3;
			
			for (i = 0; i<numActivePowerups; i++) {
				powerupButtons[powerupNums[i]].transform.localPosition = new Vector3(odd[pLoc], -0.41f, 0);
				pLoc++;
			}
		}
	}

	/// <summary>
	/// Builds keys of the form chapterCode.C.bookCode.level.slide for sprites and
	/// chapterCode.A.bookCode.level.slide for audio, with slide numbers 1-4. Slide n fills array
	/// index n-1, which is the question column whose notes it explains.
	/// </summary>
	private void createContentImagesAndAudio() {
		Debug.Log("slideSprites = " + GState.slideSprites.Count);
		Debug.Log("slideAudios = " + GState.slideAudios.Count);
		for (int i = 1; i < 5; i++) {
			string slideKey = GRead.chapterCode[GState.chapterNum - 1] + ".C." + GRead.bookCode[GState.chapterNum - 1] + "." + GState.levelNum + "." + i;
			string slideAudioKey = GRead.chapterCode[GState.chapterNum - 1] + ".A." + GRead.bookCode[GState.chapterNum - 1] + "." + GState.levelNum + "." + i;
			
			Sprite slideToDisplay;
			if (GState.slideSprites.TryGetValue(slideKey, out slideToDisplay)) {
				slides[i - 1] = slideToDisplay;
			}
			
			AudioClip slideAudioToPlay;
			if (GState.slideAudios.TryGetValue(slideAudioKey, out slideAudioToPlay)) {
				learnAudio[i - 1] = slideAudioToPlay;
			}
		}
	}

	/// <summary>
	/// Prepares the reward popup for this level's prize. Even levels other than the chapter's last
	/// award powerup levelNum/2-1. The last level awards a knowledge lamp, and level 7, when it is
	/// not last, awards a new boat. Other levels leave the popup as it is. Example:
	/// animalStartIndex 1 on level 6 gives i = 2 ("Help Me Bird") and chapterWisePowerup = 8+3-1 =
	/// 10.
	/// </summary>
	private void setPowerupPopupDescription(){
		if (GState.levelNum%2==0 && GState.levelNum!=GRead.totalNumberOfLevels[GState.chapterNum-1]) { 
			i = GState.levelNum/2 - 1;		//2, 4, 6
			int chapterWisePowerup = GRead.animalStartIndex[GState.chapterNum-1]*8+GState.levelNum/2 - 1;
			
			uPowerup.GetComponent<SpriteRenderer>().sprite = collectPowerUp[i];
			uPowerupCollect.GetComponent<SpriteRenderer>().sprite = collectPowerUp[i];
			
			uTitleText.text = powerupTitleString[i];
			uPowerupDescriptionText.text = GState.formatTextToBoxSize(powerupDescriptionString[i], feedbackTextDummy, 2.8f);
			
			objPowerUpFish.GetComponent<SpriteRenderer>().sprite = collectPowerUpFish[chapterWisePowerup];
			objCollectPowerUp.GetComponent<SpriteRenderer>().sprite = collectPowerUp[i];
		}else if(GState.levelNum == GRead.totalNumberOfLevels[GState.chapterNum-1]){
			uPowerup.GetComponent<SpriteRenderer>().sprite = knowledgeLamp.GetComponent<SpriteRenderer>().sprite;
			uTitleText.text = "Knowledge Lamp Acquired";
			string description = GRead.gameName[GState.chapterNum-1] + " mastered! Collect the remaining lamps to become the enlightened one.";
			uPowerupDescriptionText.text = GState.formatTextToBoxSize(description, feedbackTextDummy, 2.8f);
		}else if(GState.levelNum == 7){
            uPowerup.GetComponent<SpriteRenderer>().sprite = boatIconSprites[GRead.animalStartIndex[GState.chapterNum - 1]];
			uTitleText.text = "You just won a new boat";
			string description = "You deserve a new ride! Your boat just got an upgrade!";
			uPowerupDescriptionText.text = GState.formatTextToBoxSize(description, feedbackTextDummy, 2.8f);
		}
	}

	/// <summary>
	/// sharkBitesThePlayer must run before checkIfAnsweredRight. The bite check looks for the WRONG
	/// flag, and the answer check resets that flag to IDLE in the same frame.
	/// </summary>
	void Update() {
		// resetVars raises this flag, and it is lowered again the next time this Update runs.
		if (GState.resetLevelState == true) {
			GState.resetLevelState = false;
		}

		sharkBitesThePlayer();
		checkIfAnsweredRight();

		// Replay requests are dropped on the lost screen, which has its own replay button.
		if (GState.isReplayPressed == true && GState.LevelState != GState.eLevelState.LOSTSCREEN) {
			GState.isReplayPressed=false;
			resetButtonPressed();
		}

		// The touchable check makes a timeout run once per question, because the first frame sets
		// NOTTOUCHABLE. Without the net a timeout counts as wrong. With the net it counts as
		// right, and questionCount is increased here because that path does not pass through
		// checkIfAnsweredRight. The hint box and the helper bird are then sent off screen.
		if (GState.timeState == GState.eTimer.TIMEUP) {
			if(GState.tfTouchState==GState.eTouchTrueFalse.TOUCHABLE){
				GState.tfTouchState = GState.eTouchTrueFalse.NOTTOUCHABLE;
				if(GState.isNet == false){
					answeredWrong();
				}else{
					GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
					GState.questionCount++;
					answeredRight();
				}

				iTween.MoveTo (hintBox.gameObject, iTween
				               .Hash ("position", 
				       new Vector3(solutionBox.transform.position.x, 8f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
				iTween.MoveTo (powerupBird.gameObject, iTween
				               .Hash ("position", new Vector3(-7f,0,0), "time", 0.5f));
			}
		}
		
		// The boat raises this flag. It is consumed here once and cleared after the next question
		// is loaded.
		if(player.movedBackToQuestion==true){
			CorrectAnswerAndNextQuestion();
			player.movedBackToQuestion=false;
		}

		cameraUpdate();

		quitTimer.text = GState.timeLeft.ToString();

		// The dark backdrop shows exactly while the quit popup is active.
		blackBackDrop.SetActive(quitPopup.activeSelf);

		// Both ray sprites share k, which steps one degree per frame. Keeping k modulo 360 holds
		// the angle in 0..359 while either is visible.
		if(winRays.activeSelf==true){
			winRays.transform.localRotation = Quaternion.Euler(0,0, k++);
		}
		if(lostRays.activeSelf==true){
			lostRays.transform.localRotation = Quaternion.Euler(0,0, k++);
		}
		if(winRays.activeSelf==true || lostRays.activeSelf==true) {
			k = k%360;
		}
	}

	/// <summary>
	/// Only acts while a question is on screen, on a wrong answer or a timeout, and only while
	/// answer buttons are still touchable and no net is active. On a timeout this runs before
	/// Update sets NOTTOUCHABLE in the same frame, so the tween starts once. The creature moves to
	/// 0.21 left of the camera centre, and sharkBite runs when it arrives.
	/// </summary>
	private void sharkBitesThePlayer(){
		if(camState == eCamState.FOCUS_QUESTION){
			if(GState.answeredCorrectOrWrong == GState.eCorrectWrong.WRONG || GState.timeState == GState.eTimer.TIMEUP){
				if(GState.tfTouchState != GState.eTouchTrueFalse.NOTTOUCHABLE && GState.isNet == false){
					iTween.MoveTo (shark.gameObject, iTween.Hash ("position", new Vector3(Camera.main.transform.position.x-0.21f, shark.transform.position.y, shark.transform.position.z), 
					                                         "time", 0.5f, "easeType", iTween.EaseType.easeInOutCubic, "oncomplete", "sharkBite", "oncompletetarget", this.gameObject ));
					Debug.Log("whats happening");
				}
			}
		}
	}

	/// <summary>
	/// Called by name as an iTween oncomplete target on this object, so its name must not change.
	/// The same holds for camChangeState, uBgOpened, quitPopupClosed, wonPopupClosed, qBoxScaledTo0
	/// and uBgClosed.
	/// </summary>
	void sharkBite() {
		player.eatenByShark ();
		shark.eatThePlayer ();
	}

	void cameraUpdate() {
		if(camState == eCamState.FOCUS_QUESTION)
		{
		}else if(camState == eCamState.FOCUS_PLAYER)
		{
			// A lerp factor of 1 snaps the camera to one unit ahead of the boat each frame,
			// keeping its height and z = -10.
			Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(player.transform.position.x+1f, Camera.main.transform.position.y, -10f), 1f);
			// The boat is stopped at its current screen's mark and clamped there, which removes
			// any overshoot from the last frame's movement. With nextScrVal 1 the mark is x =
			// 13.25.
			if(player.transform.position.x > screenWidth*nextScrVal+1.25f)
			{
				player.stopBoat();
				// On the fourth straight answer there is no next screen, so the boat's animation
				// also stops.
				if(GState.fourInARow == 4){
					player.stopBoatAnim();
				}

				Debug.Log("stop the boat");
				player.transform.position = new Vector3(screenWidth*nextScrVal+1.25f, player.transform.position.y, player.transform.position.z);
				camState = eCamState.FOCUS_TRANSITION;
			}
		}else if(camState == eCamState.FOCUS_TRANSITION){
			// After a win the camera stays in place and the win timer below takes over.
			if(GState.fourInARow!=4){
				// Centres the camera on the new screen over half a second. camChangeState then
				// loads the next question.
				iTween.MoveTo (Camera.main.gameObject, iTween.Hash ("position", new Vector3(screenWidth*nextScrVal, 0, -10), "time", 0.5f, "easeType", iTween.EaseType.easeInOutCubic, "oncomplete", "camChangeState", "oncompletetarget", this.gameObject ));
				camState = eCamState.FOCUS_SWITCH;
			}
		}

		// Time.deltaTime is scaled, so this five-second wait pauses while the reward popup has set
		// timeScale to 0. When it ends, CorrectAnswerAndNextQuestion opens the win popup once.
		if (GState.fourInARow == 4 && !finallyWin) {
			winTimer += Time.deltaTime;
            if(winTimer > 5f)
			{
				finallyWin = true;
				CorrectAnswerAndNextQuestion();
			}
		}
	}

	/// <summary>
	/// Moves the question and timer group onto the new screen before the next question is shown
	/// there.
	/// </summary>
	void camChangeState() {
		camState = eCamState.FOCUS_QUESTION;
		answerQuestionTime.transform.position = new Vector3(screenWidth*nextScrVal, answerQuestionTime.transform.position.y, answerQuestionTime.transform.position.z);
		CorrectAnswerAndNextQuestion();
	}

	/// <summary>
	/// Consumes the result flag that another script sets. Without the net, CORRECT and WRONG go to
	/// answeredRight or answeredWrong and release a frozen creature. With the net, WRONG is
	/// rewritten to CORRECT, so next frame it is handled as a right answer and the boat still
	/// advances. questionCount is raised before each handler runs.
	/// </summary>
	private void checkIfAnsweredRight() {
		if(GState.isNet==false){
			if(GState.answeredCorrectOrWrong == GState.eCorrectWrong.CORRECT || GState.answeredCorrectOrWrong == GState.eCorrectWrong.WRONG){
				// Any answer sends the helper bird back off screen.
				iTween.MoveTo (powerupBird.gameObject, iTween
				               .Hash ("position", new Vector3(-7f,0,0), "time", 0.5f));
			}

			if(GState.answeredCorrectOrWrong == GState.eCorrectWrong.CORRECT){
				GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
				GState.questionCount++;
				answeredRight();
				if(shark.isSharkFrozen == true){
					shark.unFreezeShark();
				}
			}
			if(GState.answeredCorrectOrWrong == GState.eCorrectWrong.WRONG){
				GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
				GState.questionCount++;
				answeredWrong ();

				if(shark.isSharkFrozen == true){
					shark.justUnfreeze();
				}
			}
		} else if(GState.isNet==true && GState.answeredCorrectOrWrong == GState.eCorrectWrong.CORRECT){
			GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
			GState.questionCount++;
			answeredRight();
		} else if(GState.isNet==true && GState.answeredCorrectOrWrong == GState.eCorrectWrong.WRONG){
			GState.answeredCorrectOrWrong = GState.eCorrectWrong.CORRECT;
		}
	}

	/// <summary>
	/// Score is min(timeLeft, 20) * 0.5, rounded with Mathf.RoundToInt (halves go to the even
	/// integer), times the multiplier, plus 10. Example: 15 seconds left gives round(7.5) = 8, so
	/// 18 points, or 26 with 2X. The booster scores 0 and the net a flat 10. The level score is
	/// capped at 80, which is four answers at 20 points each.
	/// </summary>
	private void answeredRight() {
		if(GState.gameSound==true) {
			GetComponent<AudioSource>().PlayOneShot(correctAnswerSnd, 1f);
		}
		// Marking the cell "V" keeps getCurrentQuestion from picking it again when the column
		// comes round.
		answers [randRowValue, questionColumnValue] = "V";
		
		GState.fourInARow++;
		Debug.Log ("Four in a row: " + GState.fourInARow);
        nextScrVal++;

		//Save the number of questions attempted
		GSave.levelQAttempted[GState.levelNum-1] = GSave.levelQAttempted[GState.levelNum-1]+1;
		
		//Get score for this answer
		int scoreToAdd = 0;
		if(GState.isNet == false){
			scoreToAdd = (Mathf.RoundToInt((GState.timeLeft > 20 ? 20 : GState.timeLeft)*0.5f)*GState.scoreMultiplier) + 10;
		}else{
			scoreToAdd = 10;
		}
		if(GState.isBooster) {
			scoreToAdd = 0;
		}
        if(bHintPowerUsed == true)
        {
            bHintPowerUsed = false;
            AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_HINT_USED");
        }
		GState.levelScore = GState.levelScore + scoreToAdd;
		if (GState.levelScore > 80)
			GState.levelScore = 80;

		// Adds the seconds used (20 - timeLeft) and one attempt. setPerformanceValues averages
		// them: answers with 15 and 5 seconds left give (5+15)/2 = 10.
		tpqAttempt++;
		tpqSpeed = tpqSpeed + (20 - GState.timeLeft);
		
		// One pooled coin per point, alternating between two rows. Odd-numbered coins go at y =
		// -2, starting 5.5 ahead of the camera; the others go at y = -2.41, starting 6 ahead. Each
		// coin sits 0.2 further right than the one before. When no inactive coin is left, that
		// point gets no coin.
		bool isOdd = false;
		for (i=0; i < scoreToAdd; i++) {
			if(isOdd == true) {
				for(j=0; j<collectCoins.Count; j++) {
					if(collectCoins[j].activeInHierarchy == false) {
						collectCoins[j].transform.position = new Vector3(Camera.main.transform.position.x+5.5f+i*0.2f, -2f, 0f);
						collectCoins[j].SetActive(true);
						break;
					}
				}
			}
			if(isOdd == false) {
				for(j=0; j<collectCoins.Count; j++) {
					if(collectCoins[j].activeInHierarchy == false) {
						collectCoins[j].transform.position = new Vector3(Camera.main.transform.position.x+6f+i*0.2f, -2.41f, 0f);
						collectCoins[j].SetActive(true);
						break;
					}
				}
			}
			isOdd = !(isOdd);
		}

		//Record the attempt
		QuestionData myAttempt = new QuestionData();
		myAttempt.questionID = questionIDs[randRowValue, questionColumnValue];
		myAttempt.result = 1;
		myAttempt.time = 20-GState.timeLeft;
		GState.levelQuestionData.Add(myAttempt);

		SendAttemptQuestion (myAttempt.questionID, myAttempt.result, myAttempt.time);

		// The animal island is repositioned only on odd levels of chapters whose starting animal
		// index is not 0.
		if(GState.levelNum%2!=0 && GRead.animalStartIndex[GState.chapterNum-1] != 0){
			animalIsland.transform.position = new Vector3(Camera.main.transform.position.x+3.2f+i*0.2f, -2f, animalIsland.transform.position.z);
        }
        // Switching to FOCUS_PLAYER makes cameraUpdate follow the boat until it reaches the next
        // stop mark.
        camState = eCamState.FOCUS_PLAYER;

		if(GState.isBooster == false)
		{
			player.moveBoat();
		}else{
			player.startBooster();
		}

		shark.hideShark();

		// On the fourth straight answer the island, the bonus coin and the level's prize are
		// placed on the next screen. The prize follows the same level rules as
		// setPowerupPopupDescription: a powerup fish on even non-final levels, the lamp on the
		// last level, the boat on level 7.
		if(GState.fourInARow==4) {
			GState.JumpState = GState.eJumpToState.WONGAME;

			islandObject.transform.position = new Vector3(screenWidth*nextScrVal+4.64f, islandObject.transform.position.y, islandObject.transform.position.z);

			if(GState.heartsLeft==3){
				bonusCoin.GetComponent<SpriteRenderer>().sprite = heartCoinSprite[1];
			}
			if(GState.heartsLeft==2){
				bonusCoin.GetComponent<SpriteRenderer>().sprite = heartCoinSprite[0];
			}
			
			bonusCoin.SetActive(true);
			bonusCoin.transform.position = new Vector3(screenWidth*nextScrVal-1.5f, bonusCoin.transform.position.y, bonusCoin.transform.position.z);

			if(GState.levelNum%2==0 && GState.levelNum!=GRead.totalNumberOfLevels[GState.chapterNum-1]){
				objPowerUpFish.transform.position = new Vector3(bonusCoin.transform.position.x+1, objPowerUpFish.transform.position.y, objPowerUpFish.transform.position.z);
				uPowerupCollect.transform.position = new Vector3(bonusCoin.transform.position.x+1, uPowerupCollect.transform.position.y, uPowerupCollect.transform.position.z);
			}else if(GState.levelNum == GRead.totalNumberOfLevels[GState.chapterNum-1]){
				knowledgeLamp.transform.position = new Vector3(screenWidth*nextScrVal-0.5f, bonusCoin.transform.position.y, bonusCoin.transform.position.z);
			}else if(GState.levelNum == 7){
				pinkBoat.transform.position = new Vector3(screenWidth*nextScrVal-0.5f, bonusCoin.transform.position.y, bonusCoin.transform.position.z);
			}
		}

		GState.openScorePopups = true;
		// Waits 2.2 seconds so the coins can fly in before the score text changes.
		StartCoroutine (waitForAWhileNUpdateScore (2.2f));
	}

	/// <summary>
	/// Opens the reward popup with a bounce. When the bounce finishes, uBgOpened pauses game time
	/// until popupContinuePressed restores it.
	/// </summary>
	public void powerupCollected() {
		uBg.SetActive(true);
		iTween.ScaleFrom(uBg.gameObject, iTween.Hash("scale", new Vector3(0,0,1), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce,
		                                             "oncomplete", "uBgOpened", "oncompletetarget", this.gameObject));
	}

	/// <summary>
	/// Runs after the popup has fully scaled in, then freezes scaled time: the win timer,
	/// WaitForSeconds coroutines and scaled iTween motion.
	/// </summary>
	void uBgOpened(){
		Time.timeScale = 0;
	}

    /// <summary>
    /// Advances the question slot, wrapping 3 back to 0, and stores it 1-based in
    /// currentQuestionNum. On a win it opens the win popup, saves progress, scores and powerups,
    /// reports the attempt and the leaderboard score. Otherwise it loads the next question and
    /// resets the per-question state.
    /// </summary>
    private void CorrectAnswerAndNextQuestion() {
        questionColumnValue++;
        if (questionColumnValue > 3)
        {
            questionColumnValue = 0;
        }
        GState.currentQuestionNum = questionColumnValue + 1;

        if (GState.fourInARow == 4) {
            openGameWonPopup();
            if (GState.gameSound == true) {
                GetComponent<AudioSource>().PlayOneShot(gameWonSnd, 1f);
            }
            //Set the levelNum
            if (GState.levelNum + 1 > PlayerPrefs.GetInt("currentIslandNum" + GState.chapterNum)) {
                int lNum = GState.levelNum;
                GState.currentIslandNum = lNum;
                PlayerPrefs.SetInt("currentIslandNum" + GState.chapterNum, GState.levelNum);
                PlayerPrefs.Save();
            }

            // heartCheck must run before setPerformanceValues and SendFinishAttempt, which read
            // heartsLeftScore.
            heartCheck();
            //Game won so set the skill state to cleared
            GSave.skillState[GState.levelNum - 1] = 2;
            Debug.Log("-- GSave.skillState[" + (GState.levelNum - 1) + "] = 2;");
            setPerformanceValues();

            // Sent after setPerformanceValues so that remark is already filled.
            SendFinishAttempt();

            GSave.saveSkillData(GState.levelNum, true);
            GSave.updatePreviousScores();
            GSave.savePreviousScores();

            GSave.savePowerupValues();

            wonScoreText.text = (GState.heartsLeftScore+GState.levelScore).ToString();

            fishEmitter.SetActive(false);


            // Sums every level's total score in the chapter. Example: three levels scoring 100, 85
            // and 0 report 185.
            int numLevels = GRead.totalNumberOfLevels[GState.chapterNum - 1];
            int totalScore = 0;
            for (i = 0; i < numLevels; ++i) {
                totalScore += GSave.levelTotalScore[i];
            }
            Debug.Log("Sending totalScore" + totalScore +
                      " to  leaderBoard " + GRead.learningLeaderBoard[GState.chapterNum - 1]);
            bool isNewHighScore = false;
            // Compared before reporting. The report callback stores the total as leaderHighScore
            // whatever the success flag, and a higher total also opens the sign-in and leaderboard
            // call.
            int pastLeaderHighScore = PlayerPrefs.GetInt("leaderHighScore" + GState.chapterNum);
            if (pastLeaderHighScore < totalScore) {
                isNewHighScore = true;
            }
            Social.ReportScore(totalScore, GRead.learningLeaderBoard[GState.chapterNum - 1], (bool success) =>
            {
                Debug.Log("Leaderboard update: " + success);
                PlayerPrefs.SetInt("leaderHighScore" + GState.chapterNum, totalScore);
                PlayerPrefs.Save();
            });
            if (isNewHighScore) {
                GState.signInToGooglePlayLeaderboard(GRead.learningLeaderBoard[GState.chapterNum - 1]);
            }
        }
		else{
            // Sets CHANGE before loading the next question into the same or wrapped column.
            // resetVars then restores the timer and buttons.
            GState.qBoxState = GState.eQuestionBoxState.CHANGE;
            getCurrentQuestion();
            resetVars();
        }
    }

	/// <summary>
	/// On a win the heart bonus is added to the shown score: three hearts give 20 + 80 = 100.
	/// bWonGame is set here too.
	/// </summary>
	IEnumerator waitForAWhileNUpdateScore(float time){
		yield return new WaitForSeconds(time);
		scoreText.text = GState.levelScore.ToString();
		if(GState.fourInARow==4){
			heartCheck();
			scoreText.text = (GState.heartsLeftScore+GState.levelScore).ToString();
			Debug.Log("New score shows: " + scoreText.text);
			bWonGame = true;
		}
	}

	/// <summary>
	/// Records the attempt with result -1 and counts its time. hearts and mistakes only change in
	/// waitAfterWrongAnswer one second later, so mistakes == 2 here means the third wrong answer.
	/// Trace: wrong answers one and two leave 2 and 1 hearts; the third sets LOSTSCREEN and its
	/// coroutine still drops hearts to 0.
	/// </summary>
	private void answeredWrong() {
		if(GState.gameSound == true) {
			GetComponent<AudioSource>().PlayOneShot(wrongAnswerSnd, 1f);
		}
		
		//Second way to update the tpq
		tpqAttempt++;
		tpqSpeed = tpqSpeed + (20 - GState.timeLeft);

		//Save the number of questions attempted
		GSave.levelQAttempted[GState.levelNum-1] = GSave.levelQAttempted[GState.levelNum-1]+1;

		//Record the attempt
		QuestionData myAttempt = new QuestionData();
		myAttempt.questionID = questionIDs[randRowValue, questionColumnValue];
		myAttempt.result = -1;
		myAttempt.time = 20-GState.timeLeft;
		GState.levelQuestionData.Add(myAttempt);

		SendAttemptQuestion (myAttempt.questionID, myAttempt.result, myAttempt.time);

		// While fewer than three mistakes are counted, the cell is marked "X" for the notes list,
		// the device vibrates and the streak restarts at 0.
		if(GState.mistakes<3){
			answers [randRowValue, questionColumnValue] = "X";
			Handheld.Vibrate();
			StartCoroutine (waitAfterWrongAnswer(1.0f));
			GState.fourInARow = 0;
		}
		if(GState.mistakes==2){
			GState.LevelState = GState.eLevelState.LOSTSCREEN;
			GState.timeState = GState.eTimer.FREEZETIME;
			Debug.Log("game over you lost");
			fishEmitter.SetActive(false);

            // This loss counter is kept across sessions in PlayerPrefs, and the achievement
            // unlocks from the third loss on.
            int lostThrice = PlayerPrefs.GetInt("lostThrice", 0);
            lostThrice++;
            if (lostThrice >= 3) {
                AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_LOST_THRICE");
            }
            PlayerPrefs.SetInt("lostThrice", lostThrice);
            PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Takes one heart, recomputes mistakes from it and wipes the level score, so one wrong answer
	/// clears the skill points earned so far. The solution box then slides into view.
	/// </summary>
	IEnumerator waitAfterWrongAnswer(float time){
		yield return new WaitForSeconds(time);
		GState.heartsLeft--;
		GState.mistakes = 3 - GState.heartsLeft;
		GState.levelScore = 0;
		scoreText.text = "0";
		iTween.MoveTo (solutionBox.gameObject, iTween
		               .Hash ("position", new Vector3(questionBox.transform.position.x, 0.18f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeOutExpo));
	}

	/// <summary>
	/// Clears per-question effects: booster, net, creature position, button colours, the 2X
	/// multiplier and the one-powerup-per-question lock. It also sets the timer to RESETTIME and
	/// raises resetLevelState for one Update.
	/// </summary>
	private void resetVars() {
		GState.tfTouchState = GState.eTouchTrueFalse.TOUCHABLE;
		GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
		GState.timeState = GState.eTimer.RESETTIME;
		GState.resetLevelState = true;
		player.stopBooster();
		shark.unNetShark();
		shark.resetShark();
		trueButton.resetToOrange();
		falseButton.resetToOrange();
		GState.scoreMultiplier = 1;
		GState.isPowerupClickable = true;
	}

	/// <summary>
	/// Hides the solution box, loads a fresh question in the same column, and puts the boat back on
	/// the current screen's stop mark. Nothing happens while the quit popup is open.
	/// </summary>
	public void resetButtonPressed() {
		if (quitPopup.activeSelf == false) {
			iTween.MoveTo (solutionBox.gameObject, iTween
			               .Hash ("position", new Vector3(questionBox.transform.position.x, 8f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
			GState.qBoxState = GState.eQuestionBoxState.CHANGE;
			getCurrentQuestion();
			resetVars();
			player.transform.position = new Vector3(screenWidth*nextScrVal+1.25f, player.transform.position.y, player.transform.position.z);
		}
	}

	/// <summary>
	/// Takes 16 consecutive bank entries starting at (level-1)*16. The inner loop fills rows, so
	/// each group of four becomes one column's alternatives. Example: on level 3, entry 38 lands in
	/// row 2 of column 1. Chunks are split on '@' as question, answer, hint, and the last chunk is
	/// the ID.
	/// </summary>
	private void pickAndSetQuestions() {
		int questionIndex = (GState.levelNum - 1)*16;
		for(i=0; i<4; i++) {
			for(j=0; j<4; j++) {
				string[] chunks = G_QuestionBank.questions[questionIndex].Split('@');
				questions[j, i] = chunks[0];
				answers[j, i] = chunks[1];
				hints[j, i] = chunks[2];
				questionIDs[j, i] = chunks[chunks.Length-1];

				questionIndex++;
			}
		}
	}

	/// <summary>
	/// Sets the pause state and grows the popup from zero to 0.6 scale.
	/// </summary>
	public void openQuitPopup() {
		GState.LevelState = GState.eLevelState.PAUSESCREEN;
		quitPopup.SetActive (true);
		quitPopup.transform.localScale = new Vector3 (0, 0, 1);
		iTween.ScaleTo (quitPopup.gameObject, iTween
		                .Hash ("scale", new Vector3 (0.6f, 0.6f, 1), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
	}

	/// <summary>
	/// A win or lost state is kept, so closing the popup there does not return to GAMESCREEN.
	/// </summary>
	public void closeQuitPopup() {
		if (GState.LevelState != GState.eLevelState.LOSTSCREEN && GState.LevelState != GState.eLevelState.WINSCREEN) {
			GState.LevelState = GState.eLevelState.GAMESCREEN;
		}
		iTween.ScaleTo (quitPopup.gameObject, iTween
		                .Hash ("scale", new Vector3 (0, 0, 1), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "quitPopupClosed", "oncompletetarget", this.gameObject));
	}

	void quitPopupClosed() {
		Debug.Log ("popup closed");
		quitPopup.SetActive (false);
	}

	/// <summary>
	/// Closes any open quit popup, freezes the timer, and hides the boat, creature, island, waves
	/// and clouds so only the win popup and confetti show.
	/// </summary>
	private void openGameWonPopup(){
		if (quitPopup.activeSelf == true) {
			closeQuitPopup();
		}
		answerQuestionTime.SetActive (false);
		GState.timeState = GState.eTimer.FREEZETIME;
		GState.LevelState = GState.eLevelState.WINSCREEN;
		confettiEmitter.createConfetti();
		gameWonPopup.SetActive (true);

		shark.gameObject.SetActive (false);
		player.gameObject.SetActive (false);
		answerQuestionTime.gameObject.SetActive (false);
		islandObject.SetActive (false);
		waves.SetActive (false);
		clouds.SetActive (false);

		iTween.ScaleFrom(gameWonPopup.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
	}

	public void quitPressed() {
		GState.JumpState = GState.eJumpToState.QUITGAME;
		loadTheMenuLevel();
	}

	/// <summary>
	/// Shrinks the win popup and grows the performance popup after a 0.4 second delay. Progress
	/// counters: a win with all three hearts counts toward the tenth-clear achievement, and a total
	/// of 90 or more counts toward the five and fifteen A1 achievements. With three hearts, 90
	/// needs a skill score of at least 70.
	/// </summary>
	public void continuePressed() {
		confettiEmitter.startTheConfetti();
		iTween.ScaleTo(gameWonPopup.gameObject, iTween
		               .Hash( "scale", new Vector3(0,0,1), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "wonPopupClosed", "oncompletetarget", this.gameObject));
		gamePerformancePopup.SetActive(true);
		gamePerformancePopup.transform.localScale = new Vector3(0,0,1);
		iTween.ScaleTo(gamePerformancePopup.gameObject, iTween.Hash("scale", new Vector3(0.6f,0.6f,1), "time", 0.4f, "delay", 0.4f, "easeType", iTween.EaseType.easeOutBounce));

		if(GState.heartsLeft == 3){
			int clearWithoutHeart = PlayerPrefs.GetInt("clearedWithoutLosingHeart", 0);
			clearWithoutHeart++;
			if(clearWithoutHeart >= 10){
				AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_CLEARED_WITHOUT_LOSING_HEART");
			}
			PlayerPrefs.SetInt("clearedWithoutLosingHeart", clearWithoutHeart);
			PlayerPrefs.Save();
		}
		int numA1s = PlayerPrefs.GetInt("numA1s", 0);
		int lScore = GState.heartsLeftScore + GState.levelScore;
		if(lScore >= 90){
			numA1s++;
		}
		if(numA1s >= 5){
			AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_FIVE_A1S");
		}
		if(numA1s >= 15){
			AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_FIFTEEN_A1S");
		}
		PlayerPrefs.SetInt("numA1s", numA1s);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Restores the scene behind the performance popup, with the boat left still.
	/// </summary>
	void wonPopupClosed() {
		player.gameObject.SetActive (true);
		player.stopBoatAnim();
		answerQuestionTime.gameObject.SetActive (true);
		islandObject.SetActive (true);
		waves.SetActive (true);
		clouds.SetActive (true);
		gameWonPopup.SetActive (false);
	}

	public void performanceNextPressed() {
		loadTheMenuLevel();
	}

	public void lostLearnPressed() {
		loadTheMenuLevel();
	}

	/// <summary>
	/// Shows the lost popup and records a lost attempt. Ignored while the quit popup is open. It
	/// stops the timer, hides the boat and creature, marks the skill state 3 and fills the
	/// performance values before sending the finish request with success 0. Losing the chapter's
	/// last level counts toward a two-loss achievement.
	/// </summary>
	public void lostReplayPressed() {
		if (quitPopup.activeSelf == false) {
			if(GState.gameSound == true){
				GetComponent<AudioSource>().PlayOneShot(gameLostSnd, 1f);
			}
		
			answerQuestionTime.SetActive(false);
			gameLostPopup.SetActive (true);
			lostShark.GetComponent<Animator> ().SetInteger ("animal", GState.getGameInt (GState.getGameLevel(GState.chapterNum)));
			gameLostPopup.transform.localScale = new Vector3 (0, 0, 1);
			GState.timeState = GState.eTimer.FREEZETIME;
			iTween.MoveTo (solutionBox.gameObject, iTween.Hash ("position", 
			       new Vector3(questionBox.transform.position.x, 8f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
			player.gameObject.SetActive (false);
			shark.gameObject.SetActive (false);
			iTween.ScaleTo (gameLostPopup.gameObject, iTween.Hash ("scale", 
			                   new Vector3 (0.6f, 0.6f, 1), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
			GState.JumpState = GState.eJumpToState.LOSTGAME;
			heartCheck();
			bWonGame = false;
			//Game lost so update the skill state
			GSave.skillState[GState.levelNum-1] = 3;
			if(GState.levelNum == GRead.totalNumberOfLevels[GState.chapterNum-1]){
				int lostToLastIsland = PlayerPrefs.GetInt("lastIslandLosses", 0);
				lostToLastIsland++;
				if(lostToLastIsland >= 2){
					AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_LAST_ISLAND_LOSSES");
				}
				PlayerPrefs.SetInt("lastIslandLosses", lostToLastIsland);
				PlayerPrefs.Save();
			}

			setPerformanceValues();

			SendFinishAttempt();

			GSave.saveSkillData(GState.levelNum, false);
			GSave.updatePreviousScores();
			GSave.savePreviousScores();
		}
	}

	/// <summary>
	/// Opens the slide and audio for the current question column, hiding the question UI behind it.
	/// </summary>
	public void notesPressed() {
		if (quitPopup.activeSelf == false) {
			contentImage.GetComponent<SpriteRenderer>().sprite = slides[questionColumnValue];
			solutionBox.SetActive(false);
			answerQuestionTime.SetActive(false);
			learnNote.SetActive(true);
			playLearnAudio(questionColumnValue);
		}
	}
	
	/// <summary>
	/// Stops any playing clip first so slides never overlap. The new clip plays only while slide
	/// sound is enabled.
	/// </summary>
	private void playLearnAudio(int slideNum) {
		GetComponent<AudioSource>().Stop();
		if(GState.slideSound==true){
			GetComponent<AudioSource>().PlayOneShot(learnAudio[slideNum]);
		}
	}

	/// <summary>
	/// During play this returns to the question. From a performance-popup slide it reopens that
	/// popup, and setting FOCUS_SWITCH leaves cameraUpdate idle.
	/// </summary>
	public void backButtonPressed() {
		if(camState != eCamState.FOCUS_PERFORMANCE){
			GetComponent<AudioSource>().Stop();

            solutionBox.SetActive(true);
			answerQuestionTime.SetActive(true);
			learnNote.SetActive(false);
		}else if(camState == eCamState.FOCUS_PERFORMANCE){
			confettiEmitter.startTheConfetti();
			GetComponent<AudioSource>().Stop();
			learnNote.SetActive(false);
			gamePerformancePopup.SetActive(true);
			islandObject.SetActive(true);
			camState = eCamState.FOCUS_SWITCH;
		}
	}

	/// <summary>
	/// Maps hearts to bonus points: 3 gives 20, 2 gives 10, 1 gives 5, anything else 0.
	/// </summary>
	private void heartCheck(){
		if (GState.heartsLeft == 3) {
			GState.heartsLeftScore = 20;
		} else if (GState.heartsLeft == 2) {
			GState.heartsLeftScore = 10;
		} else if (GState.heartsLeft == 1) {
			GState.heartsLeftScore = 5;
		} else {
			GState.heartsLeftScore = 0;
		}
	}

	/// <summary>
	/// Fills the performance popup and the per-level GSave arrays, picks the feedback sentence, and
	/// lists up to three question columns that need revision. Scores appear out of 20 for hearts,
	/// 80 for skill and 100 in total.
	/// </summary>
	private void setPerformanceValues() {
		pSkillName.text = GRead.levelNames [GState.chapterNum-1, (GState.levelNum-1)];
		if (GState.heartsLeft == 3) {

		} else if (GState.heartsLeft == 2) {
			pHearts[2].GetComponent<SpriteRenderer>().sprite = pLostHeart;
		} else if (GState.heartsLeft == 1) {
			pHearts[2].GetComponent<SpriteRenderer>().sprite = pLostHeart;
			pHearts[1].GetComponent<SpriteRenderer>().sprite = pLostHeart;
		} else if (GState.heartsLeft == 0) {
			pHearts[2].GetComponent<SpriteRenderer>().sprite = pLostHeart;
			pHearts[1].GetComponent<SpriteRenderer>().sprite = pLostHeart;
			pHearts[0].GetComponent<SpriteRenderer>().sprite = pLostHeart;
		}
		pHeartScore.text = GState.heartsLeftScore + "/20";
		pSkillScore.text = GState.levelScore + "/80";

		int pTotalScores = GState.heartsLeftScore + GState.levelScore;
		pTotalScore.text = pTotalScores + "/100";

		float pTpqCurrent = tpqSpeed/tpqAttempt;
		GState.levelTPQ = (int)pTpqCurrent;
		pTpq.text = GState.levelTPQ + " Sec";

		// Only raises the in-memory high score. The GSave copy below gets the higher value.
		if (pTotalScores > GState.levelHighScore) {
			GState.levelHighScore = pTotalScores;
		}
		pHighScore.text = GState.levelHighScore +"%";

		GSave.levelHearts[GState.levelNum - 1] = GState.heartsLeft;
		GSave.levelSkillScore[GState.levelNum - 1] = GState.levelScore;
		GSave.levelHeartScore[GState.levelNum - 1] = GState.heartsLeftScore;
		GSave.levelTPQ[GState.levelNum - 1] = GState.levelTPQ;
		GSave.levelTotalScore[GState.levelNum - 1] = pTotalScores;
		GSave.levelHighscore[GState.levelNum - 1] = GState.levelHighScore;

		// Zero totals are counted across sessions, and the tenth unlocks an achievement.
		if (pTotalScores == 0) {
            int numZeroScores = PlayerPrefs.GetInt("numZeroScores", 0);
            numZeroScores++;
            if (numZeroScores >= 10) {
                AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_ZERO_SCORES");
            }
            PlayerPrefs.SetInt("numZeroScores", numZeroScores);
            PlayerPrefs.Save();
		}

		// Hearts pick the clarity phrase and the average seconds per question pick the speed
		// phrase: 0-7 fast, 8-14 average, 15-20 slow. Example: two hearts at 9 seconds gives the
		// "Good" and "Average" sentence.
		if (GState.heartsLeft == 0) {
			if (GState.levelTPQ >= 0 && GState.levelTPQ <= 7) {
				im = "Lack conceptual Clarity, Go through Notes! You answer fast. Take time to answer correctly." ;
			}
			if (GState.levelTPQ > 7 && GState.levelTPQ <= 14) {
				im = "Lack conceptual Clarity, Go through Notes! Your speed is Average. Practice more." ;
			}
			if (GState.levelTPQ > 14  && GState.levelTPQ <= 20) {
				im = "Lack conceptual Clarity, Go through Notes! You answer slow. Practice hard." ;
			}
		} else if (GState.heartsLeft == 1) {
			if (GState.levelTPQ >= 0 && GState.levelTPQ <= 7) {
				im = "Fair conceptual Clarity, Go through Notes! You answer fast. Take time to answer correctly." ;
			}
			if (GState.levelTPQ > 7 && GState.levelTPQ <= 14) {
				im = "Fair conceptual Clarity, Go through Notes! Your speed is Average. Practice more to answer faster." ;
			}
			if (GState.levelTPQ > 14  && GState.levelTPQ <= 20) {
				im = "Fair conceptual Clarity, Go through Notes! You answer slow. Practice hard to answer faster." ;
			}
		} else if (GState.heartsLeft == 2) {
			if (GState.levelTPQ >= 0 && GState.levelTPQ <= 7) {
				im = "Good conceptual Clarity, Go through Notes! You answer fast. Take time to answer correctly." ;
			}
			if (GState.levelTPQ > 7 && GState.levelTPQ <= 14) {
				im = "Good conceptual Clarity, Go through Notes! Your speed is Average. Practice more to answer faster." ;
			}
			if (GState.levelTPQ > 14  && GState.levelTPQ <= 20) {
				im = "Good conceptual Clarity, Go through Notes! You answer slow. Practice hard to answer faster." ;
			}
		} else if (GState.heartsLeft == 3) {
			if (GState.levelTPQ >= 0 && GState.levelTPQ <= 7) {
				im = "Strong conceptual Clarity! You answer fast. You're doing great !!!" ;
			}
			if (GState.levelTPQ > 7 && GState.levelTPQ <= 14) {
				im = "Strong conceptual Clarity! Your speed is Average. Answer faster with a little practice." ;
			}
			if (GState.levelTPQ > 14  && GState.levelTPQ <= 20) {
				im = "Strong conceptual Clarity! You answer slow. Need more practice to answer faster." ;
			}
		}

		feedbackText.text = GState.formatTextToBoxSize(im, feedbackTextDummy, 3.1f);
        remark = im;

		// Flags column j with 1 when any of its four alternatives holds "X", meaning it was
		// answered wrong this level.
		int[] notesIdArray = new int[4];
		for (j = 0; j < 4; j++) {	//questionColValue
			for (i = 0; i < 4; i++) {	//answerValue
				if(answers[i,j] == "X"){
					notesIdArray[j] = 1;
				}
			}
		}
		for (i = 0; i < 4; i++) {
			GSave.notes[GState.levelNum-1,i] = notesIdArray[i];
		}

		// Collects the flagged columns in order, then adds one so that 0 means empty. Example:
		// wrong answers in columns 0 and 2 give [0,2,-1], which becomes [1,3,0] and shows notes1
		// and notes2.
		notesArray = new int[] { -1, -1, -1 };
		int notesPointer= 0;
		for (i = 0; i < 4; i++) {
			if(GSave.notes[GState.levelNum-1, i]==1){
				notesArray[notesPointer] = i;
				notesPointer++;
			}
		}

		for (i=0; i<3; i++) {
			notesArray[i]++;
		}

		if(notesArray[0]>0){
			notes1.SetActive(true);
		}
		if(notesArray[1]>0){
			notes2.SetActive(true);
		}
		if(notesArray[2]>0){
			notes3.SetActive(true);
		}
	}

	/// <summary>
	/// num is the notes button 1-3. It maps through notesArray to a slide index, so in the example
	/// above button 2 opens slide index 2. FOCUS_PERFORMANCE makes back and replay return to this
	/// popup.
	/// </summary>
	public void gameOverNotesPressed(int num) {
		confettiEmitter.stopTheConfetti();
		slideNum = num;
		gamePerformancePopup.SetActive(false);
		contentImage.GetComponent<SpriteRenderer>().sprite = slides[notesArray[num-1]-1];
		solutionBox.SetActive(false);
		answerQuestionTime.SetActive(false);
		learnNote.SetActive(true);
		playLearnAudio(notesArray[num-1]-1);
		islandObject.SetActive(false);
		camState = eCamState.FOCUS_PERFORMANCE;
	}

	public void slidePlayPressed() {
		GetComponent<AudioSource>().Stop();
		if(camState==eCamState.FOCUS_QUESTION) {
			playLearnAudio(questionColumnValue);
		} else if(camState==eCamState.FOCUS_PERFORMANCE) {
			playLearnAudio(notesArray[slideNum-1]-1);
		}
	}

	/// <summary>
	/// Restores scaled time before the closing tween, so the tween and the paused timers run again.
	/// </summary>
	public void popupContinuePressed() {
		Time.timeScale = 1;

		iTween.ScaleTo(uBg.gameObject, iTween.Hash("scale", new Vector3(0,0,1), "time", 0.4f, "easeType", 
		                                           iTween.EaseType.easeOutBounce, "oncomplete", "uBgClosed", "oncompletetarget", this.gameObject));
	}

	/// <summary>
	/// On even levels, grants the level's powerup by setting entry levelNum/2-1 to 1. It is stored
	/// on disk the next time savePowerupValues runs.
	/// </summary>
	void uBgClosed(){
		uBg.SetActive(false);
		objPowerUpFish.SetActive(false);
		fishEmitter.SetActive(false);
		if(GState.levelNum%2==0){
			i = GState.levelNum/2-1;
			GSave.powerupsActive[i] = 1;
		}
	}

	/// <summary>
	/// powValue is 1-8. The powerup is spent and saved, its button hidden and the row re-laid out
	/// before the effect applies. isPowerupClickable stays false until resetVars, allowing one
	/// powerup per question.
	/// </summary>
	public void powerupPressed(int powValue) {
		GState.isPowerupClickable = false;
		GSave.powerupsActive[powValue-1] = 0;
		GSave.savePowerupValues();
		powerupButtons[powValue-1].SetActive(false);
		initPowerup ();

		if(powValue == 1){
			timer5Plus();
		}
		if(powValue == 2){
			showHint();
		}
		if(powValue == 3){
			birdAnswer();
		}
		if(powValue == 4){
			booster();
		}
		if(powValue == 5){
			flipQuestion();
		}
		if(powValue == 6){
			iceBlock();
		}
		if(powValue == 7){
			shield();
		}
		if(powValue == 8){
			scoreMultiplier();
		}
	}

	private void timer5Plus(){
		GState.add5ToTimer = true;
	}

	private void scoreMultiplier(){
		GState.scoreMultiplier = 2;
	}

	/// <summary>
	/// Squashes the question box to zero width. qBoxScaledTo0 then swaps the question and grows it
	/// back.
	/// </summary>
	private void flipQuestion(){
		iTween.ScaleTo (questionBox.gameObject, iTween.Hash ("scale", new Vector3 (0, 0.6f, 1), "time", 0.5f, "easeType", iTween.EaseType.easeInOutSine,
		                                                     "oncomplete", "qBoxScaledTo0", "oncompletetarget", this.gameObject));
	}

	/// <summary>
	/// Marking the flipped cell "O" removes it from the pool, so getCurrentQuestion picks another
	/// alternative in the same column.
	/// </summary>
	void qBoxScaledTo0(){
		answers [randRowValue, questionColumnValue] = "O";
		getCurrentQuestion();
		resetVars();

		iTween.ScaleTo (questionBox.gameObject, iTween.Hash ("scale", new Vector3 (0.6f, 0.6f, 1), "time", 0.5f, "easeType", iTween.EaseType.easeInOutSine));
	}

	private void birdAnswer(){
        int birdyBy = PlayerPrefs.GetInt("achBirdyBeast", 0);
        birdyBy++;
        if(birdyBy >= 1){
            AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_BIRD_USED");
        }

		// The bird flies to the button holding the expected answer, "T" or "F".
		if(currentAnswer=="T"){
			iTween.MoveTo(powerupBird.gameObject, iTween.Hash("position", trueButton.transform.position, "time", 0.8f,
			                                                  "easeType", iTween.EaseType.easeOutSine));
		}
		if(currentAnswer=="F"){
			iTween.MoveTo(powerupBird.gameObject, iTween.Hash("position", falseButton.transform.position, "time", 0.8f, 
			                                                  "easeType", iTween.EaseType.easeOutSine));
		}
	}

	private void iceBlock(){
		shark.freezeShark();
	}

	/// <summary>
	/// bHintPowerUsed makes the next correct answer unlock the hint achievement.
	/// </summary>
	private void showHint(){
        bHintPowerUsed = true;
		GState.LevelState = GState.eLevelState.HINTSCREEN;
		iTween.MoveTo (hintBox.gameObject, iTween
		               .Hash ("position", new Vector3(solutionBox.transform.position.x, 0.18f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeOutExpo));
	}

	private void shield(){
		shark.netShark();
	}

	public void hintOkPressed(){
		iTween.MoveTo (hintBox.gameObject, iTween
		               .Hash ("position", new Vector3( solutionBox.transform.position.x, 8f, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
		GState.LevelState = GState.eLevelState.GAMESCREEN;
	}

	/// <summary>
	/// Acts as an instant correct answer. Setting CORRECT and locking the buttons makes
	/// checkIfAnsweredRight call answeredRight next frame, where isBooster gives 0 points and
	/// starts the boat's booster run.
	/// </summary>
	public void booster() {
		player.startBooster();
		GState.isBooster = true;
		GState.answeredCorrectOrWrong = GState.eCorrectWrong.CORRECT;
		GState.tfTouchState = GState.eTouchTrueFalse.NOTTOUCHABLE;
	}

	/// <summary>
	/// Unused assets are freed before the menu scene loads.
	/// </summary>
	private void loadTheMenuLevel(){
		unloadResources ();
		L_LoadingScreen.resetAndLoad();
		Application.LoadLevel("s3_MenuScene");
	}

	private void unloadResources(){
		Resources.UnloadUnusedAssets ();
	}

	/// <summary>
	/// Rolls a random row in the current column and re-rolls while the cell is marked "V", "X" or
	/// "O", stopping at one that still holds "T" or "F". Example: with rows 0 and 2 used, it keeps
	/// rolling until it gets 1 or 3.
	/// </summary>
	private void getCurrentQuestion() {
		randRowValue = UnityEngine.Random.Range(0, 4);
		while (GState.mistakes < 4) {
			if(answers[randRowValue, questionColumnValue] == "V" || answers[randRowValue, questionColumnValue] == "X" || answers[randRowValue, questionColumnValue] == "O") {
				randRowValue = UnityEngine.Random.Range(0, 4);
			}
			if(answers[randRowValue, questionColumnValue] == "F" || answers[randRowValue, questionColumnValue] == "T") {
				break;
			}
		}
		GState.rowNum = randRowValue + 1;

		currentQuestion = GState.formatTextToBoxSize (questions [randRowValue, questionColumnValue], questionTextMeshDummy, 4.7f);
		currentAnswer = answers [randRowValue, questionColumnValue];
		currentHint = GState.formatTextToBoxSize (hints [randRowValue, questionColumnValue], questionTextMeshDummy, 4.7f);
		GState.currentAnswer = currentAnswer;
		Debug.Log ("--> " + currentAnswer);
		questionTextMesh.text = currentQuestion;
		// The hint text fills in 0.4 seconds later. A question or hint reading "Diagram " is shown
		// as blank text.
		StartCoroutine (delaySolutionDisplay ());
		questionTextMesh.text = (currentQuestion == "Diagram ")? string.Empty : currentQuestion;
	}

	IEnumerator delaySolutionDisplay() {
		yield return new WaitForSeconds(0.4f);
		solutionTextMesh.text = currentHint;
		hintTextMesh.text = currentHint;
		solutionTextMesh.text = (currentHint == "Diagram ")? string.Empty : currentHint;
		hintTextMesh.text =  (currentHint == "Diagram ")? string.Empty : currentHint;
	}

	//Social leader board button clicked to show leader board
	public void leaderboardPressed() {
		GState.signInToGooglePlayLeaderboard(GRead.learningLeaderBoard[GState.chapterNum - 1]);
	}

	/// <summary>
	/// Posts this level's scores, speeds, hearts, clear state, attempts and remark. The skill code
	/// is "SK" plus (level-1) plus the chapter's skill start value: with a start of 20, level 3
	/// sends "SK22". The oldScores and oldSpeeds columns 0-3 go out as prev4 to prev1.
	/// </summary>
	private void UpdateServer() {
		Debug.Log ("Update Server");
		string phpURL = GRead.regURL;
		WWWForm formUpdate = new WWWForm ();
		formUpdate.AddField ("action", "ScoreUpdate");
		formUpdate.AddField ("email_id", GSave.pEmail);
		formUpdate.AddField ("chaptercode", GRead.chapterCode [GState.chapterNum - 1]);

		int skillNumServer = GState.levelNum - 1;
		int skillsArrNum = GState.levelNum - 1;
		skillNumServer = skillNumServer + GRead.chapterSkillStartValue [GState.chapterNum - 1];
		formUpdate.AddField ("skillcode", "SK" + skillNumServer);
		formUpdate.AddField ("currentscore", GSave.levelTotalScore[skillsArrNum].ToString ());
		formUpdate.AddField ("prevscore4", GSave.oldScores [skillsArrNum, 0].ToString ());
		formUpdate.AddField ("prevscore3", GSave.oldScores [skillsArrNum, 1].ToString ());
		formUpdate.AddField ("prevscore2", GSave.oldScores [skillsArrNum, 2].ToString ());
		formUpdate.AddField ("prevscore1", GSave.oldScores [skillsArrNum, 3].ToString ());

		formUpdate.AddField ("currenttpq", GSave.levelTPQ [skillsArrNum].ToString ());
		formUpdate.AddField ("prevtpq4", GSave.oldSpeeds [skillsArrNum, 0].ToString ());
		formUpdate.AddField ("prevtpq3", GSave.oldSpeeds [skillsArrNum, 1].ToString ());
		formUpdate.AddField ("prevtpq2", GSave.oldSpeeds [skillsArrNum, 2].ToString ());
		formUpdate.AddField ("prevtpq1", GSave.oldSpeeds [skillsArrNum, 3].ToString ());

		formUpdate.AddField ("star", GSave.levelHearts [skillsArrNum].ToString ());
		formUpdate.AddField ("coinsearned", GSave.levelTotalScore[skillsArrNum].ToString ());
		formUpdate.AddField ("skillclear", GSave.skillState [skillsArrNum].ToString ());
		formUpdate.AddField ("qattempts", GSave.levelQAttempted[skillsArrNum].ToString ());
		string msgForFeedback = im;
		formUpdate.AddField ("remarks", msgForFeedback);
		Debug.Log ("remarks = " + msgForFeedback);
		WWW updateRequest = new WWW (phpURL, formUpdate);
		StartCoroutine (WaitForUpdate (updateRequest));
	}

	/// <summary>
	/// After a successful update, this posts the chapter's coin total (all level totals plus
	/// treasure coins) and the time spent. It then counts cleared skills: all cleared sends the 100
	/// mail once, and exactly half (integer division) sends the 50 mail once. With 9 levels, half
	/// is 4.
	/// </summary>
	IEnumerator WaitForUpdate(WWW updateRequest) {
		Debug.Log ("Waiting For Update Request to complete");
		yield return updateRequest;
		Debug.Log ("Update Request completed");
		if (updateRequest.error == null) {
			Debug.Log ("Update Successful response: " + updateRequest.text);

			//Sending coins value to the server
			string coinURL = GRead.regURL;
			WWWForm coinForm = new WWWForm ();
			coinForm.AddField ("action", "UpdateCoinsEarned");
			coinForm.AddField ("email_id", GSave.pEmail);
			coinForm.AddField ("chaptercode", GRead.chapterCode [GState.chapterNum - 1]);
			int coinsForLevels = 0;
			int totalCoins = 0;
			int NUM_OF_LEVELS = GRead.totalNumberOfLevels [GState.chapterNum - 1];
			for (i = 0; i < NUM_OF_LEVELS; i += 1) {
				coinsForLevels += GSave.levelTotalScore [i];
			}
			totalCoins = coinsForLevels + GSave.treasureCoins;
			coinForm.AddField ("coins", totalCoins);
			coinForm.AddField ("scholar", GSave.scholarship);
			timeTaken = GState.happyTime [GState.chapterNum - 1].ToString ();
			coinForm.AddField ("timespent", timeTaken);
			// ttlStringTimeInApp holds hours and minutes separated by ':'.
			string[] hoursMins = GState.ttlStringTimeInApp [GState.chapterNum - 1].Split (':');
			timeTaken = hoursMins [0] + " hours, " + hoursMins [1] + "mins";
			WWW coinRequest = new WWW (coinURL, coinForm);
			StartCoroutine (WaitForCoinUpdate (coinRequest));


			int numOfSkillsCleared = 0;
			for (i = 0; i < NUM_OF_LEVELS; i += 1) {
				if (GSave.skillState [i] == 2) {
					numOfSkillsCleared += 1;
				}
			}
			int totalSkills = NUM_OF_LEVELS;
			Debug.Log ("(50% sms) numOfSkillsCleared - " + numOfSkillsCleared);
			Debug.Log ("(50% sms) totalSkills/2 - " + (totalSkills / 2).ToString ());
			Debug.Log ("(50% sms) GSave.b50Sent - " + GSave.b50Sent);
			if (numOfSkillsCleared == totalSkills && GSave.b100Sent == 0) {
				SendMail (100);
			} else if (numOfSkillsCleared == totalSkills / 2 && GSave.b50Sent == 0) {
				Debug.Log ("(50% sms) sent 1");
				SendMail (50);
			}
		} else {
			Debug.Log ("Update Failed with error: " + updateRequest.error);
		}
	}

	/// <summary>
	/// Sends the score mail request; WaitForMail then handles the SMS step for this milestone.
	/// </summary>
	private void SendMail(int amount){
		Debug.Log ("Send Mail " + amount);
		string phpURL = GRead.regURL;
		WWWForm formMail = new WWWForm ();
		formMail.AddField ("action", "ScoreMail");
		formMail.AddField ("email_id", GSave.pEmail);
		formMail.AddField ("chapter", GRead.gameName [GState.chapterNum - 1]);
		formMail.AddField ("time", timeTaken);
		formMail.AddField ("type", amount);
		formMail.AddField ("scholaramt", 0);
		WWW mailRequest = new WWW (phpURL, formMail);
		StartCoroutine (WaitForMail (mailRequest, amount));
	}

	/// <summary>
	/// Stops if this milestone's SMS is already marked sent. On success it uses a cached text when
	/// one is pending, otherwise it builds one, and posts an SMS only when the parent's country
	/// code is "91". On failure it stores the text and a pending flag per chapter in PlayerPrefs,
	/// unless one is already pending.
	/// </summary>
	IEnumerator WaitForMail(WWW mailRequest, int amount) {
		Debug.Log ("Waiting For mailRequest " + amount + " to complete");
		yield return mailRequest;
		Debug.Log ("mailRequest completed");
		if ((amount==50 && GSave.b50Sent == 1) || (amount==100 && GSave.b100Sent ==1)) {
			yield break;
		}
		Debug.Log("Not sent SMS so continuing");
		
		if (mailRequest.error == null) {
			Debug.Log ("mailRequest Successful");
			string smsText = string.Empty;

			if(amount==50) {
				Debug.Log ("(50% sms) sent 2");
				if(GSave.cached50Pending == 0){
					smsText = "Your child, " + GSave.pName + " has successfully learnt 50% of " + GRead.gameName[GState.chapterNum - 1] + " through games in a span of " + timeTaken + "!. Check your child performance in the app & use our revision feature to rectify mistakes.  -Team AlviRo";
				}else{
					smsText = GSave.smsText50;
				}
			} else if(amount==100) {
				if(GSave.cached100Pending == 0){
					smsText = "Congratulations! Your child, " + GSave.pName + " has successfully completed learning " + GRead.gameName[GState.chapterNum - 1] + " through games in a span of " + timeTaken + "!. Check your child performance in the app & use our revision feature to rectify mistakes. -Team AlviRo";
				}else{
					smsText = GSave.smsText100;
				}
			}
			if (GSave.pParentCountryCode == "91") {
				string smsURL = "http://sms.example/sendsms/sendsms.php";
				WWWForm smsForm = new WWWForm ();
				smsForm.AddField ("username", "SMS_USERNAME");
				smsForm.AddField ("password", "SMS_PASSWORD");
				smsForm.AddField ("type", "TEXT");
				smsForm.AddField ("sender", "VALREVIO");
				smsForm.AddField ("mobile", GSave.pParentsMobile);
				smsForm.AddField ("message", smsText);
				WWW smsRequest = new WWW (smsURL, smsForm);
				StartCoroutine (WaitForSMS (smsRequest, amount));
			}
		} else {
			Debug.Log ("mailRequest Failed with error:" + mailRequest.error);
			if (amount == 50 && GSave.b50Sent == 0 && GSave.cached50Pending == 0) {
				Debug.Log ("(50% sms) sent 3");
				string smsText = "Your child, " + GSave.pName + " has successfully learnt 50% of " + GRead.gameName [GState.chapterNum - 1] + " through games in a span of " + timeTaken + "!. Check your child performance in the app & use our revision feature to rectify mistakes. -Team AlviRo";
				GSave.smsText50 = smsText;
				PlayerPrefs.SetInt ("cached50Pending" + GState.chapterNum, 1);
				PlayerPrefs.SetString ("smsText50" + GState.chapterNum, smsText);
				PlayerPrefs.Save ();
			} else if (amount == 100 && GSave.b100Sent == 0 && GSave.cached100Pending == 0) {
				string smsText = "Congratulations! Your child, " + GSave.pName + " has successfully completed learning " + GRead.gameName [GState.chapterNum - 1] + " through games in a span of " + timeTaken + "!. Check your child performance in the app & use our revision feature to rectify mistakes. -Team AlviRo";
				GSave.smsText100 = smsText;
				PlayerPrefs.SetInt ("cached100Pending" + GState.chapterNum, 1);
				PlayerPrefs.SetString ("smsText100" + GState.chapterNum, smsText);
				PlayerPrefs.Save ();
			}
		}
	}

	/// <summary>
	/// On success the milestone's sent flag is set in memory and saved per chapter, which stops
	/// WaitForMail repeating it. On failure the text is cached as pending, the same way WaitForMail
	/// does.
	/// </summary>
	IEnumerator WaitForSMS(WWW smsRequest, int amount) {
		Debug.Log ("Waiting For SMS request to complete");
		yield return smsRequest;
		Debug.Log ("Request completed");
		if (smsRequest.error == null) {
			Debug.Log ("SMS Sent successfully;");
			if(amount==50) {
				Debug.Log ("(50% sms) sent 4");
				GSave.b50Sent = 1;
				PlayerPrefs.SetInt("b50Sent"+GState.chapterNum, 1);
				PlayerPrefs.Save();
			} else if(amount==100) {
				GSave.b100Sent = 1;
				PlayerPrefs.SetInt("b100Sent"+GState.chapterNum, 1);
				PlayerPrefs.Save();
			}
		} else {
			Debug.Log ("ERROR SENDING SMS:" + smsRequest.error);
			if(amount==50 && GSave.b50Sent==0 && GSave.cached50Pending == 0) {
				Debug.Log ("(50% sms) sent 5");
				string smsText = "Your child, " + GSave.pName + " has successfully learnt 50% of " + GRead.gameName[GState.chapterNum - 1] + " through games in a span of " + timeTaken + "!. Check your child performance in the app & use our revision feature to rectify mistakes. -Team AlviRo";
				GSave.smsText50 = smsText;
				PlayerPrefs.SetInt("cached50Pending"+GState.chapterNum, 1);
				PlayerPrefs.SetString("smsText50"+GState.chapterNum, smsText);
				PlayerPrefs.Save();
			}
			if(amount==100 && GSave.b100Sent==0 && GSave.cached100Pending == 0) {
				string smsText = "Congratulations! Your child, " + GSave.pName + " has successfully completed learning " + GRead.gameName[GState.chapterNum - 1] + " through games in a span of " + timeTaken + "!. Check your child performance in the app & use our revision feature to rectify mistakes. -Team AlviRo";
				GSave.smsText100 = smsText;
				PlayerPrefs.SetInt("cached100Pending"+GState.chapterNum, 1);
				PlayerPrefs.SetString("smsText100"+GState.chapterNum, smsText);
				PlayerPrefs.Save();
			}
		}
	}

	/// <summary>
	/// Only logs the outcome of the coin request.
	/// </summary>
	IEnumerator WaitForCoinUpdate(WWW coinRequest) {
		yield return coinRequest;
		if (coinRequest.error == null) {
			Debug.Log ("WaitForCoinUpdate SUCESS " + coinRequest.text);
		} else {
			Debug.Log ("WaitForCoinUpdate FAILED " + coinRequest.error);
		}
	}

    /// <summary>
    /// Opens the attempt on the server for this skill, using the player's Play Games user ID and
    /// the same skill number formula as UpdateServer.
    /// </summary>
    private void SendStartAttempt()
    {
        string tag = "attempt_skill";
        WWWForm form = new WWWForm();
        form.AddField("game", GRead.regGame);
        form.AddField("action", "attempt_skill");
        form.AddField("userID", GooglePlayGames.PlayGamesPlatform.Instance.GetUserId());

        int skillNumServer = GState.levelNum - 1;
        skillNumServer = skillNumServer + GRead.chapterSkillStartValue[GState.chapterNum - 1];
        form.AddField("skillID", skillNumServer);
        WWW updateRequest = new WWW(GRead.regURL, form);
        StartCoroutine(WaitForRequest2(updateRequest, tag));
    }

    /// <summary>
    /// Reports the outcome. learningCurrency is the heart bonus plus the skill score, and stars is
    /// the hearts left.
    /// </summary>
    private void SendFinishAttempt()
    {
        string tag = "finish_skill_attempt";
        WWWForm form = new WWWForm();
        form.AddField("game", GRead.regGame);
        form.AddField("action", "finish_skill_attempt");
        form.AddField("skillAttemptID", skillAttemptID);
        form.AddField("success", bWonGame ? 1 : 0);
        form.AddField("learningCurrency", (GState.heartsLeftScore + GState.levelScore));
        form.AddField("remark", remark);
        form.AddField("stars", GState.heartsLeft);
        WWW updateRequest = new WWW(GRead.regURL, form);
        StartCoroutine(WaitForRequest2(updateRequest, tag));
    }

    /// <summary>
    /// result is 1 for right and -1 for wrong. time is the seconds used on the question.
    /// </summary>
    private void SendAttemptQuestion(string questionID, int result, int time)
    {
        string tag = "attempt_question";
        WWWForm form = new WWWForm();
        form.AddField("game", GRead.regGame);
        form.AddField("action", "attempt_question");
        form.AddField("skillAttemptID", skillAttemptID);
        form.AddField("questionID", questionID);
        form.AddField("result", result);
        form.AddField("time", time);
        WWW updateRequest = new WWW(GRead.regURL, form);
        StartCoroutine(WaitForRequest2(updateRequest, tag));
    }

    /// <summary>
    /// A request counts as successful when it returns without error, parses, and has no "errors"
    /// field. attempt_skill stores the returned skillAttemptID. A finish request that fails in any
    /// way, or returns finished as false, is kept as a local snapshot. Failures of other tags are
    /// only logged or ignored.
    /// </summary>
    IEnumerator WaitForRequest2(WWW request, string reqTag)
    {
        yield return request;
        if (request.error == null)
        {
            //Parse data
            var data = SimpleJSON.JSONNode.Parse(request.text);
            if (data != null && data["errors"] == null)
            {   //No error
                if (reqTag == "attempt_skill")
                {
                    skillAttemptID = data["skillAttemptID"];
                }
                else if (reqTag == "finish_skill_attempt")
                {
                    bool bFinished = data["finished"].AsBool;
                    if(bFinished==false)
                    { //Very less probability of this case, but if it happens, save data
                        SaveSnapshot();
                    }
                }
            }
            else
            {
                if (reqTag == "finish_skill_attempt")
                {
                    //Save locally somewhere
                    SaveSnapshot();
                }
            }
            
        }
        else
        {
            Debug.Log(reqTag + " -- Request Failed: " + request.error);
            if (reqTag == "finish_skill_attempt")
            {//Save locally somewhere
                SaveSnapshot();
            }
        }
    }

    /// <summary>
    /// Snapshots are numbered from 1: the first is stored as "attemptSnapshot1" and
    /// numAttemptSnapshots is raised to match. Each holds the JSON of the attempt, including every
    /// recorded question and a local timestamp.
    /// </summary>
    private void SaveSnapshot()
    {
        int numSavedSnapshots = PlayerPrefs.GetInt("numAttemptSnapshots");
        numSavedSnapshots++;
        PlayerPrefs.SetInt("numAttemptSnapshots", numSavedSnapshots);

        AttemptData saveAttempt = new AttemptData();
        saveAttempt.success = bWonGame;
        saveAttempt.currency = (GState.heartsLeftScore + GState.levelScore);
        saveAttempt.timeStamp = System.DateTime.Now.ToString();
        saveAttempt.questions = GState.levelQuestionData;
        int skillNumServer = GState.levelNum - 1;
        skillNumServer = skillNumServer + GRead.chapterSkillStartValue[GState.chapterNum - 1];
        saveAttempt.skillID = skillNumServer;
        saveAttempt.stars = GState.heartsLeft;
        saveAttempt.remark = remark;

        string data = JsonMapper.ToJson(saveAttempt);
        PlayerPrefs.SetString("attemptSnapshot"+numSavedSnapshots, data);
        PlayerPrefs.Save();
    }
}
