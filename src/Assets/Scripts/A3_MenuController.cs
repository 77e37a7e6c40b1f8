/*
 * Runs the chapter menu scene. On start it reads saved progress from PlayerPrefs and GSave, paints
 * each level island, places the player marker, reports leaderboard totals and unlocks
 * achievements. It then moves between a front menu, a scrolling island map, level and treasure
 * popups, slide notes, a notes question, a ten-item review list, and practice and leaderboard
 * views. Two values steer all of this: the private localState and the shared GState.LevelState.
 * Update pans the camera by them and polls GState.answeredCorrectOrWrong, and backButtonPressed
 * unwinds whichever pair is active. Slide sprites and clips are pulled from asset bundles into the
 * shared GState dictionaries by LoadIslandAssets before the notes or the game scene open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Scene component whose public fields are wired in the editor. The per-level arrays are indexed by
/// level number minus one.
/// </summary>
public class A3_MenuController : MonoBehaviour {
	/// <summary>
	/// Which of this menu's own views is showing. Together with GState.LevelState it decides camera
	/// behaviour, whether a popup may open, and what the back button does.
	/// </summary>
	eLocalState localState;

	public GameObject bg;
	public List<Sprite> bgs;
	public TextMesh gameName;
	public TextMesh seasonName;

	public GameObject playerMarker;
	/// <summary>
	/// i is a field-level loop counter shared by Start, initIslands, LoadSlidesWithAudio and
	/// others, so initIslands can read its value after the search loop ends. markerSkillState is
	/// the skill state of the island the marker was placed beside, set in initIslands and read by
	/// playButtonPressed.
	/// </summary>
	int i,markerSkillState,k;
	/// <summary>
	/// islands needs 17 entries, since initIslands touches every slot and hides the ones past the
	/// chapter's level count.
	/// </summary>
	public Sprite[] islandUnlockedSprites;
	public GameObject[] islands;
	public Sprite labelBgUnlockedSprite;
	public Sprite redHeartImg;

	/// <summary>
	/// Parallel per-level label parts, each indexed by level number minus one, the same as islands.
	/// </summary>
	public GameObject[] labelButtons;
	public TextMesh[] buttonNumTexts;
	public TextMesh[] levelNameTexts;
	public GameObject[] heartHolders;
	public GameObject[] hearts1;
	public GameObject[] hearts2;
	public GameObject[] hearts3;
	public TextMesh[] coinsTexts;
	public GameObject[] flags;


	//[POPUP]
	public GameObject popup;
	public TextMesh popupSkillTitleText;
	public TextMesh popupContentText;
	public TextMesh popupContentMissionText;
	public Sprite[] popupFishSprites;
	public GameObject popupFishImage;
	public GameObject popupMissionImage;
	public GameObject popupPlayButton;
	public GameObject popupNotesButton; // notes
	public GameObject popupReviewButton;
	public GameObject popupPerformance;
	public GameObject popupHeart1;
	public GameObject popupHeart2;
	public GameObject popupHeart3;
	public TextMesh popupHeartScore;
	public TextMesh popupSkillScore;
	public TextMesh popupTotalScore;
	public TextMesh popupTimeSpentPerQ;
	public TextMesh popupBestScore;
	public Sprite popupHeartLostSprite;
	public Sprite popupHeartWonSprite;

	public GameObject popupTreasurePlayed;
	public TextMesh popupScholarship;
	public TextMesh popupCoinsEarned;
	public GameObject popupIslandPointer;
	public TextMesh dummyContentText;
	/// <summary>
	/// One-based number of the first level whose skill state is 0, or the level count plus one when
	/// none is 0. The unlock callbacks index islands with currentIslandNum - 1, and
	/// unlockedIslandWon uses currentIslandNum - 2 for the island just cleared.
	/// </summary>
	int currentIslandNum;

	//[NOTES SCREEN]
	public GameObject allIslands;
	public GameObject nGuiNotes;
	public UIScrollView nScrollView;
	public UICenterOnChild nCenter;
	/// <summary>
	/// The four notes slide images, filled from slideImgs by LoadSlidesWithAudio.
	/// </summary>
	public UI2DSprite[] nImgs = new UI2DSprite[4];
	public GameObject audioButtons;
	public GameObject backButton;
	public GameObject firstPageMenu;
	
	//[PERFORMANCE SCREEN]
	public GameObject performanceScreen;
	public GameObject cloudSmoke;
	public GameObject[] pHearts;
	public TextMesh pHeartScore;
	public TextMesh pSkillScore;
	public TextMesh pTotalScore;
	public TextMesh pTpq;
	public TextMesh pHighScore;

	public GameObject waves;
	public GameObject noteImg;
	public PerformanceController perfController;

	//[TreasureRevision]
	public GameObject treasureIcon;
	public TextMesh treasureNumText;
	public TextMesh treasureNameText;
	public GameObject treasureLabelBg;
	public Sprite treasureUnlocked;
	public GameObject treasureFlag;

	//[REVISION]
	public int currentRevNum;
	public GameObject reviewScreen;
	public TextMesh qNumText;
	public TextMesh questionText;
	public TextMesh solutionText;
	public TextMesh yourAnsText;
	public TextMesh correctAnsText;
	public GameObject activeDot;
	public GameObject prevButton;
	public GameObject nextButton;
	
	/// <summary>
	/// questions, answers, solutions and myAnswers each get ten entries from initRevScreen, one per
	/// stored review line.
	/// </summary>
	public bool[] bGotRight;
	string[] questions;
	string[] answers;
	string[] solutions;
	string[] myAnswers;

	// NOTES
	public GameObject testQnA;
	public TextMesh testQuestion;
	public TextMesh testSolution;
	public GameObject solutionBox;
	string testAnswer;

	public Sprite blankNote;
	public Sprite tickNote;
	public Sprite crossNote;

	public GameObject darkBlackDrop;
	public GameObject buttonBack;
	
	// Sound
	private AudioClip[] learnAudio = new AudioClip[4];
	
	// ---------- PRIVATE DECLARATIONS ------------
	private Sprite[] slideImgs = new Sprite[4];
	/// <summary>
	/// Drag state for map panning. initPos is the world point where the touch began, yVal is how
	/// far it has moved since then, and timer delays the decay of yVal after the finger lifts.
	/// </summary>
	private Vector2 initPos;
	private Vector2 currPos;
	private float yVal;
	private float timer;
	/// <summary>
	/// Zero-based slide indices used to move the highlight between the carousel dots.
	/// </summary>
	int newSlide;
	int currSlide;
	bool isIconMoving;
	/// <summary>
	/// qNum is the question number inside a level, taken from the first decimal digit of
	/// GState.noteValue. qVal is the base index of that question's group in the question bank.
	/// </summary>
	int qVal;
	int qNum;
	int curr;
	public GameObject treasureRevisionPopup;
	public GameObject[] balls;
	public Sprite ballSprite;
	public Sprite ballHighlightedSprite;
	/// <summary>
	/// notesLoading blocks a second notes load while one is running. bWaitingForNotes tells
	/// LoadIslandAssets to call onNotes again once loading ends.
	/// </summary>
	bool notesLoading = false;
	bool bWaitingForNotes = false;

	//---------------- STARTUP FUNCTIONS ------------
	void Start () {
		GState.bTimeTrackingEnabled = true;
		GState.sendAnalytic ("SceneNavigation", "SceneName", "s3_MenuScene");
		GState.LevelState = GState.eLevelState.MENUSCREEN;
		
		// If we were playing it, turn it off
		GState.isPlayTreasure = false;
		// bgs must hold an entry for every index GState.getGameInt can return for this chapter's
		// game level.
		bg.GetComponent<SpriteRenderer>().sprite = bgs[GState.getGameInt(GState.getGameLevel(GState.chapterNum))];
		localState = eLocalState.MENU;
		
		// Rating stuff
		GSave.rateNum++;
		GSave.saveRating();

		// ----------- GAME NAME AND SEASON NAME ---------------
		if (GState.isTheTitleTooLong(GRead.gameName[GState.chapterNum - 1], gameName)) {
			gameName.text = GState.formatTextToBoxSize(GRead.gameName[GState.chapterNum - 1], gameName, 3.5f);
			gameName.fontSize = 24;
			gameName.transform.localPosition = new Vector3(-0.41f, 2.29f, -0.1f);
		}
		else {
			gameName.text = GRead.gameName[GState.chapterNum - 1];
		}
		seasonName.text = GState.seasonNameWithNewLine(GState.chapterNum, false);
		isIconMoving = false;
		GState.slideNum = 0;

		// --------------- INITIAL SETUP ----------------
		initIslands();
		jumpToIslands();
		GSave.getGameAudioMusic();

		// ----------------- LEADERBOARD ISSUE ------------------
		int leaderboardCount1 = 0;
		int leaderboardCount2 = 0;
		for (i = 1; i <= GRead.numberOfChapters; i++) {
			leaderboardCount1 = leaderboardCount1 + PlayerPrefs.GetInt("leaderHighScore" + (i));
			leaderboardCount2 = leaderboardCount2 + PlayerPrefs.GetInt("treasureScholarship"+ (i));
		}

		Social.ReportScore(leaderboardCount1, GRead.overallLearningLeaderboardCurrency, (bool success) => {
			Debug.Log ("Overall learning leaderboard currency success ");
		});
		Social.ReportScore(leaderboardCount2, GRead.overallKnowledgeLeaderboardCurrency, (bool success) => {
			Debug.Log ("Overall knowledge leaderboard currency success");
		});

		// ----------------- ACHIEVEMENT STUFF ------------------

		GSave.loadChaptersPlayed();
		if (!GSave.chaptersPlayed.Contains (GState.chapterNum)) {
			GSave.chaptersPlayed.Add(GState.chapterNum); // ..so we can save it

			if(GSave.chaptersPlayed.Count == 3) {
				AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_THREE_CHAPTERS");
			}
			if(GSave.chaptersPlayed.Count == GRead.numberOfChapters) {
				AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_ALL_CHAPTERS");
			}

			GSave.saveChaptersPlayed(); // Save it into GSave
		}

		/* total number of happy attempts */
		int totalHappy = 0;
		for (i = 0; i < GRead.numberOfChapters; i++) {
			totalHappy = totalHappy + PlayerPrefs.GetInt("leaderHighScore"+ (i+1));
		}

		// The A1 count is only logged here.
		int nA1 = PlayerPrefs.GetInt("numA1s", 0);
		Debug.Log ("-- numA1s = " + nA1);

		if(totalHappy >= 500) {
			AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_SCORE_500");
		}
		if(totalHappy >= 1000) {
			AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_SCORE_1000");
		}
		if(totalHappy >= 2500) {
			AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_SCORE_2500");
		}
		
		// pedagogy
		int totalNumLevels = GRead.totalNumberOfLevels [GState.chapterNum - 1];
		int myChapterScore = 0;
		for (i = 0; i < totalNumLevels; i++) {
			myChapterScore = myChapterScore + GSave.levelTotalScore[i];		
		}

		int levelScore = 100;
		int thresh = (int)(totalNumLevels * levelScore * 0.9f);
		
		if(myChapterScore >= thresh && GState.chapterNum == 1) {
			AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_FIRST_CHAPTER_90");
		}
		
		int threshold = (int)(totalNumLevels * levelScore * 0.85f);
		if(myChapterScore >= threshold) {
			AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_CHAPTER_85");
		}

		// SHARK ACH
		// Num Seasons completed
		int bSeasonComp = PlayerPrefs.GetInt ("bSeasonComplete" + GState.chapterNum);
		GSave.loadSeasonsCompleted ();
		if (bSeasonComp == 1 && !GSave.seasonsCompleted.Contains (GState.chapterNum)) {
			GSave.seasonsCompleted.Add (GState.chapterNum);

			if(GSave.seasonsCompleted.Count >= 5) {
				AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_FIVE_SEASONS");
			}

			GSave.saveSeasonsCompleted();
		}

		// Subscribed here and removed in OnDestroy, so the scroll view never calls back into a
		// destroyed menu.
		nCenter.onCenter += NotesChanged;
	}
	void OnDestroy() {
		nCenter.onCenter -= NotesChanged;
	}
	
	void initIslands() {
		// Walks all 17 island slots. Slots past this chapter's level count are hidden; the others
		// are styled by their saved skill state.
		for (i = 0; i < 17; i ++) {
			if(i < GRead.totalNumberOfLevels[ GState.chapterNum - 1]){
				levelNameTexts[i].text = GState.formatTextToBoxSize(GRead.levelNames[GState.chapterNum - 1,i], levelNameTexts[i], 2);
				// Keys join the chapter and the one-based level, so chapter 2, level 5 reads
				// "skillState25".
				int iSkillState = PlayerPrefs.GetInt ("skillState" + GState.chapterNum + (i + 1).ToString ());
				//#0 = no worries; #1 = unlocked-n-notes; #2 = cleared-notes; #3 = Won-Game
				if(iSkillState == 0) {
					// nothing to set here, states above for reference
				}
				else if(iSkillState == 1) {
					// States 1 to 3 all show the unlocked island, the unlocked label and the same
					// text colours.
					islands[i].GetComponent<SpriteRenderer>().sprite = islandUnlockedSprites[i];
					labelButtons[i].GetComponent<SpriteRenderer>().sprite = labelBgUnlockedSprite;
					buttonNumTexts[i].color = new Color(0.51f, 0.31f, 0.11f, 1);
					levelNameTexts[i].color = new Color(0.12f, 0.28f, 0.07f, 1);
				}
				else if(iSkillState == 2) {
					islands[i].GetComponent<SpriteRenderer>().sprite = islandUnlockedSprites[i];
					labelButtons[i].GetComponent<SpriteRenderer>().sprite = labelBgUnlockedSprite;
					buttonNumTexts[i].color = new Color(0.51f, 0.31f, 0.11f, 1);
					levelNameTexts[i].color = new Color(0.12f, 0.28f, 0.07f, 1);

					// State 2 shows the score, the flag and the hearts. Each saved heart turns one
					// more heart red; a value of 2, for example, reddens hearts1 and hearts2 and
					// leaves hearts3 as is.
					heartHolders[i].SetActive(true);
					int iScore = PlayerPrefs.GetInt ("levelTotalScore" + GState.chapterNum + (i + 1).ToString ());
					coinsTexts[i].text = iScore.ToString() + "%";
					flags[i].SetActive(true);
					hearts1[i].SetActive(true);
					hearts2[i].SetActive(true);
					hearts3[i].SetActive(true);

					if(PlayerPrefs.GetInt( "levelHearts" + GState.chapterNum + (i + 1).ToString ())> 0) {
						hearts1[i].GetComponent<SpriteRenderer>().sprite = redHeartImg;
					}

					if(PlayerPrefs.GetInt( "levelHearts" + GState.chapterNum + (i + 1).ToString ())> 1) {
						hearts2[i].GetComponent<SpriteRenderer>().sprite = redHeartImg;
					}

					if(PlayerPrefs.GetInt( "levelHearts" + GState.chapterNum + (i + 1).ToString ())> 2) {
						hearts3[i].GetComponent<SpriteRenderer>().sprite = redHeartImg;
					}

					currentIslandNum = PlayerPrefs.GetInt("currentIslandNum" + GState.chapterNum);
				}
				else if(iSkillState == 3) {
					islands[i].GetComponent<SpriteRenderer>().sprite = islandUnlockedSprites[i];
					labelButtons[i].GetComponent<SpriteRenderer>().sprite = labelBgUnlockedSprite;
					buttonNumTexts[i].color = new Color(0.51f, 0.31f, 0.11f, 1);
					levelNameTexts[i].color = new Color(0.12f, 0.28f, 0.07f, 1);

					heartHolders[i].SetActive(true);
					int iScore = PlayerPrefs.GetInt ("levelTotalScore" + GState.chapterNum + (i + 1).ToString ());
					coinsTexts[i].text = iScore.ToString() + "%";
					// State 3 shows the score and hearts like state 2 but keeps the flag hidden.
					flags[i].SetActive(false);
					hearts1[i].SetActive(true);
					hearts2[i].SetActive(true);
					hearts3[i].SetActive(true);

					currentIslandNum = PlayerPrefs.GetInt("currentIslandNum" + GState.chapterNum);
				}
			}
			else
			{
				islands[i].SetActive(false);
			}
		}
		// Stops at the first level whose skill state is 0, then turns that zero-based index into a
		// one-based number. With states [2,2,0,...] the loop breaks at i=2, giving island 3. With
		// no zero the loop ends at the level count, giving count+1.
		for(i=0;i<GRead.totalNumberOfLevels[GState.chapterNum -1];i++) {
			if(GSave.skillState[i] == 0) {
				break;
			}
		}

		i++;
		currentIslandNum = GState.currentIslandNum = i;

		// --- marker start ---
		if(currentIslandNum == 1) {
			markerSkillState = GSave.skillState[currentIslandNum - 1];
			if(markerSkillState == 1 || markerSkillState == 3) {
				Vector3[] targetPath = iTweenPath.GetPath("path" + (currentIslandNum - 1));
				playerMarker.transform.position = targetPath[targetPath.Length - 1];

				waves.SetActive(true);
				waves.transform.parent = islands[currentIslandNum - 1].transform;
				waves.transform.localScale = new Vector3(0.6f, 0.6f, 1);
				waves.transform.localPosition = new Vector3(0, -0.6f, 2.37f);
			}
			else if(markerSkillState == 2) {
				Vector3[] targetPath = iTweenPath.GetPath("path" + (currentIslandNum));
				playerMarker.transform.position = targetPath[0];
			}
		}
		// For islands 2 to count+1 the marker goes by the previous island, at index
		// currentIslandNum-2. For example, with island 3 current and island 2 at state 2, the
		// marker waits at the start of "path3" ready to sail. States 1 and 3 park it at the end of
		// the path into island 2.
		if((currentIslandNum > 1 && currentIslandNum <= GRead.totalNumberOfLevels[GState.chapterNum -1]) || currentIslandNum == GRead.totalNumberOfLevels[GState.chapterNum -1] + 1) {
			markerSkillState = GSave.skillState[currentIslandNum - 2];
			if(markerSkillState == 2) {
				Vector3[] targetPath = iTweenPath.GetPath("path" + (currentIslandNum));
				playerMarker.transform.position = targetPath[0];
				Debug.Log(targetPath[0].x);
			}
			else if(markerSkillState == 1 || markerSkillState == 3) {		
				Vector3[] targetPath = iTweenPath.GetPath("path" + (currentIslandNum - 1));
				playerMarker.transform.position = targetPath[targetPath.Length - 1];

				waves.SetActive(true);
				waves.transform.parent = islands[currentIslandNum - 2].transform;
				waves.transform.localScale = new Vector3(0.6f, 0.6f, 1);
				waves.transform.localPosition = new Vector3(0, -0.6f, 2.37f);
			}
		}

		// The first visit after the last level reaches state 2 records treasure stage 1 and parks
		// the marker at the start of the treasure path. The 1 branch below is skipped on that
		// visit, so playButtonPressed can animate the move.
		if(PlayerPrefs.GetInt("skillState"+ GState.chapterNum + GRead.totalNumberOfLevels[GState.chapterNum -1]) == 2 && PlayerPrefs.GetInt("bTreasurePlayed" +GState.chapterNum) == 0) {
			PlayerPrefs.SetInt("bTreasurePlayed" + GState.chapterNum, 1);
			PlayerPrefs.Save();

			Vector3[] targetPath = iTweenPath.GetPath("path" + currentIslandNum);
			playerMarker.transform.position = targetPath[0];
		}
		else if(PlayerPrefs.GetInt("bTreasurePlayed" + GState.chapterNum) == 1) {
			Vector3[] targetPath = iTweenPath.GetPath("path" + currentIslandNum);
			playerMarker.transform.position = targetPath[targetPath.Length - 1];

			// update secondary components
			treasureNumText.color = new Color(0.51f, 0.31f, 0.11f, 1);
			treasureNameText.color = new Color(0.12f, 0.28f, 0.07f, 1);
			treasureLabelBg.GetComponent<SpriteRenderer>().sprite = labelBgUnlockedSprite;
			treasureIcon.GetComponent<SpriteRenderer>().sprite = treasureUnlocked;

			// waves
			waves.SetActive(true);
			waves.transform.parent = treasureIcon.transform;
			waves.transform.localScale = new Vector3(1.2f, 1.2f, 1);
			waves.transform.localPosition = new Vector3(0, -1.14f, 2.37f);

		}
		else if(PlayerPrefs.GetInt("bTreasurePlayed" + GState.chapterNum) == 2) {
			Vector3[] targetPath = iTweenPath.GetPath("path" + currentIslandNum);
			playerMarker.transform.position = targetPath[targetPath.Length - 1];
			
			treasureIcon.GetComponent<SpriteRenderer>().sprite = treasureUnlocked;
			// update secondary components
			treasureNumText.color = new Color(0.51f, 0.31f, 0.11f, 1);
			treasureNameText.color = new Color(0.12f, 0.28f, 0.07f, 1);
			treasureLabelBg.GetComponent<SpriteRenderer>().sprite = labelBgUnlockedSprite;
			
			// flag
			treasureFlag.SetActive(true);
		}
		
		// The treasure icon takes the island slot right after the last level, which the loop above
		// hid when the chapter has fewer than 17 levels.
		treasureIcon.transform.position = islands[GRead.totalNumberOfLevels[GState.chapterNum - 1]].transform.position;
		// --- marker end ---
	}
	
	void jumpToIslands() {
		// With no pending jump the rating prompt may appear. It shows when the counter is 3 or a
		// multiple of 10 (3, 10, 20 ...). Accepting stores -1, which fails the >= 0 check from
		// then on.
		if(GState.JumpState == GState.eJumpToState.NONE) {
			// ---- RATE US ----
			int iRateNum = GSave.loadRating ();
			if (iRateNum >= 0) {
				if(iRateNum == 3 || iRateNum % 10 == 0) {
					AndroidDialog andDialog = AndroidDialog.Create ("Rate Us", GRead.rateText, "Rate 5", "Maybe Later");
					andDialog.ActionComplete += onDialogClose;	
				}
			}
		}
		else if(GState.JumpState == GState.eJumpToState.WONGAME || GState.JumpState == GState.eJumpToState.QUITGAME) {
			playButtonPressed ();
		}
		else if(GState.JumpState == GState.eJumpToState.LOSTGAME) {
			playButtonPressed();
			notesButtonPressed ();
		}
	}

	void onDialogClose(AndroidDialogResult result)
	{
		switch (result)
		{
		// Accepting stops future prompts and opens the store link. Declining adds an extra step to
		// the counter. Any other result changes nothing.
		case AndroidDialogResult.YES:
			GSave.rateNum = -1;
			GSave.saveRating();
			Application.OpenURL(GRead.rateUrl);
			break;
		case AndroidDialogResult.NO:
			GSave.rateNum++;
			GSave.saveRating();
			break;
		}
	}

	//---------------- UPDATE COROUTINES -----------
	void Update() {
		
		//--------------- METHOD CALL THAT NEEDS UPDATE -----------------
		cameraPanning ();
		checkIfAnsweredRight ();
		darkBlackDrop.SetActive (popup.activeSelf);
	}

	void cameraPanning () {
		// While the marker is sailing upward past the camera, the camera jumps to the marker's
		// height, clamped between -1.3 and the last island's y.
		if (localState == eLocalState.ISLANDS && GState.LevelState != GState.eLevelState.REVIEWSCREEN) {
			if(Camera.main.transform.position.y < playerMarker.transform.position.y && isIconMoving) {
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Mathf.Clamp(playerMarker.transform.position.y, -1.3f, islands[GRead.totalNumberOfLevels[GState.chapterNum - 1]-1].transform.position.y), Camera.main.transform.position.z);
			}
			// Only single-finger drags pan. Because initPos is kept for the whole touch, yVal is
			// the total drag since the touch began.
			if (Input.touches.Length > 0) {
				if(Input.touches.Length ==1) {

					for (int i = 0; i < Input.touchCount; ++i) {
						if (Input.GetTouch(i).phase == TouchPhase.Began) {
							initPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
						}
						if (Input.GetTouch(i).phase == TouchPhase.Moved) {
							currPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
							yVal = currPos.y - initPos.y;
							timer = 0;
						}
						if(Input.GetTouch(i).phase == TouchPhase.Ended) {
							timer = 0.5f;
						}
						
					}

				}
			}			
			
			// The target is measured from the camera's current y each frame, so a held drag keeps
			// the camera scrolling until yVal decays. Lerp with 20*deltaTime eases toward it.
			Vector3 newPos = new Vector3(Camera.main.transform.position.x, Mathf.Clamp(-yVal + Camera.main.transform.position.y, -1.3f, islands[GRead.totalNumberOfLevels[GState.chapterNum - 1]-1].transform.position.y), -10);
			Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, newPos, 20 * Time.deltaTime);
			// After the finger lifts, 0.5 s passes before decay starts. Once timer is at or below
			// 0, yVal keeps 90% of its value each frame (1.0, 0.9, 0.81 ...).
			if(timer > 0 && timer != 99) {
				timer -= Time.deltaTime;
			}
			if(timer <= 0) {
				yVal -= yVal *0.1f;
			}
		}
		else if (localState == eLocalState.MENU && GState.LevelState != GState.eLevelState.PRACTICESCREEN) {
			Camera.main.transform.position = new Vector3(0, 0, -10);
		}
	}
	
	void NotesChanged( GameObject go ) {
		// The centred slide's object name, minus its first two characters, is parsed as a
		// one-based slide number; a trailing "3" gives newSlide 2. Audio plays only when the slide
		// actually changes.
		newSlide = Convert.ToInt32(go.name.Substring(2)) - 1;
		
		if(newSlide != currSlide) {
			balls[currSlide].GetComponent<UI2DSprite>().sprite2D = ballSprite;
			balls[newSlide].GetComponent<UI2DSprite>().sprite2D = ballHighlightedSprite;
			playLearnAudio( newSlide );
			currSlide = newSlide;
		}
	}

	// called by user touches
	void animatePath (string pathName, float pathTime) {
		// isIconMoving lets cameraPanning follow the marker. The marker snaps to the path's first
		// point, and iTween calls pathTweenCompleted on this object when the path ends.
		isIconMoving = true;
		Vector3[] targetPath = iTweenPath.GetPath(pathName);
		playerMarker.transform.position = targetPath[0];
		iTween.MoveTo(playerMarker.gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName),"time", pathTime, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "pathTweenCompleted", "oncompletetarget", this.gameObject));

	}
	
	/// <summary>
	/// The current island shrinks to zero in 0.4 s before islandShrunk swaps in its unlocked look.
	/// </summary>
	public void pathTweenCompleted() {
		isIconMoving = false;
		iTween.ScaleTo(islands[currentIslandNum - 1].gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "islandShrunk", "oncompletetarget", this.gameObject));
	}
	
	void islandShrunk() {
		// Both branches write the key for the current one-based island; island 1 gives the suffix
		// "1". The in-memory GSave state is updated with the saved one, so later popups see the
		// island as unlocked.
		if(currentIslandNum <= 1) {
			PlayerPrefs.SetInt("skillState"+ GState.chapterNum + "1", 1);
		}
		else if(currentIslandNum > 1){
			PlayerPrefs.SetInt("skillState" + GState.chapterNum + (currentIslandNum).ToString (), 1);
		}

		GSave.skillState[currentIslandNum - 1] = 1;
		PlayerPrefs.Save();
		Debug.Log (">>>>>>> " + currentIslandNum );

		// Smoke, the unlocked sprites and the waves are placed while the island is at zero scale.
		// It then bounces back to 1.6 over 3.5 s.
		cloudSmoke.transform.position = islands[currentIslandNum - 1].transform.position;
		cloudSmoke.SetActive(true);

		islands[currentIslandNum - 1].GetComponent<SpriteRenderer>().sprite = islandUnlockedSprites[currentIslandNum - 1];
		labelButtons[currentIslandNum - 1].GetComponent<SpriteRenderer>().sprite = labelBgUnlockedSprite;
		buttonNumTexts[currentIslandNum - 1].color = new Color(0.51f, 0.31f, 0.11f, 1);
		levelNameTexts[currentIslandNum - 1].color = new Color(0.12f, 0.28f, 0.07f, 1);

		waves.SetActive(true);
		waves.transform.parent = islands[currentIslandNum - 1].transform;
		waves.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		waves.transform.localPosition = new Vector3(0, -0.6f, 2.37f);
 		
		iTween.ScaleTo(islands[currentIslandNum - 1].gameObject, iTween.Hash("scale", new Vector3(1.6f, 1.6f, 1), "time", 3.5f, "easeType", iTween.EaseType.easeOutBounce));
	}
	
	/// <summary>
	/// stopTreasureIcon=1 keeps playButtonPressed from replaying the treasure voyage on later
	/// visits.
	/// </summary>
	void treasurePathTweenCompleted() {
		isIconMoving = false;
		iTween.ScaleTo(treasureIcon.gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "treasureIslandShrunk", "oncompletetarget", this.gameObject));
		PlayerPrefs.SetInt("stopTreasureIcon" + GState.chapterNum, 1);
		PlayerPrefs.Save ();
	}
	
	void treasureIslandShrunk() {
		// With every level cleared, currentIslandNum is count+1, so islands[currentIslandNum-1] is
		// the slot the treasure icon was moved onto in initIslands.
		cloudSmoke.transform.position = islands[currentIslandNum - 1].transform.position;
		cloudSmoke.SetActive(true);

		// update secondary components
		treasureNumText.color = new Color(0.51f, 0.31f, 0.11f, 1);
		treasureNameText.color = new Color(0.12f, 0.28f, 0.07f, 1);
		treasureLabelBg.GetComponent<SpriteRenderer>().sprite = labelBgUnlockedSprite;
		treasureIcon.GetComponent<SpriteRenderer>().sprite = treasureUnlocked;

		// waves
		waves.SetActive(true);
		waves.transform.parent = treasureIcon.transform;
		waves.transform.localScale = new Vector3(1.2f, 1.2f, 1);
		waves.transform.localPosition = new Vector3(0, -1.14f, 2.37f);
		
		iTween.ScaleTo(treasureIcon.gameObject, iTween.Hash("scale", new Vector3(1.6f, 1.6f, 1), "time", 3.5f, "easeType", iTween.EaseType.easeOutBounce));
	
		// ACH CODE
		int howManyUnlocked = PlayerPrefs.GetInt ("numTreasuresUnlocked", 0);
		howManyUnlocked++;

		if(howManyUnlocked >= 5) {
			AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_FIVE_TREASURES");
		}

		PlayerPrefs.SetInt ("numTreasuresUnlocked", howManyUnlocked);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Reveals the hearts and flag of the island just cleared, at currentIslandNum-2. ScaleFrom
	/// grows each part from zero to its set scale, at delays of 0, 0.4, 0.6, 0.8 and 1.0 s.
	/// </summary>
	public void unlockedIslandWon() {
		heartHolders[currentIslandNum - 2].SetActive(true);
		flags[currentIslandNum - 2].SetActive(true);
		iTween.ScaleFrom(heartHolders[currentIslandNum - 2].gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
		iTween.ScaleFrom(flags[currentIslandNum - 2].gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.4f, "delay", 0.4f,  "easeType", iTween.EaseType.easeOutBounce));
		iTween.ScaleFrom(hearts1[currentIslandNum - 2].gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.4f, "delay", 0.6f, "easeType", iTween.EaseType.easeOutBounce));
		iTween.ScaleFrom(hearts2[currentIslandNum - 2].gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.4f, "delay", 0.8f, "easeType", iTween.EaseType.easeOutBounce));
		iTween.ScaleFrom(hearts3[currentIslandNum - 2].gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.4f, "delay", 1f, "easeType", iTween.EaseType.easeOutBounce));
	}

	public void lockedIslandPressed(int skillNum, Vector2 btn) {
		// Ignored while a popup is open or the review screen is up. popupClosed first returns
		// every popup part to its default layout.
		if (localState != eLocalState.POPUPOPENED && GState.LevelState != GState.eLevelState.REVIEWSCREEN) {
			popupClosed ();
			
			GState.levelNum = skillNum;
			localState = eLocalState.POPUPOPENED;
			popupSkillTitleText.text = GRead.levelNames[GState.chapterNum - 1, skillNum - 1];

			// The pointer x is the button x minus 10, clamped to ±1.74; btn.x 11 gives 1, and
			// btn.x 13 gives 3, clamped to 1.74. The camera then moves so it sits 3.8 units above
			// the button.
			popupIslandPointer.transform.localPosition = new Vector3(Mathf.Clamp(btn.x - 10, -1.74f, 1.74f),-1.8f,1);
			popup.SetActive (true);
			popup.transform.localScale = new Vector3 (0, 0, 0);
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", new Vector3(Camera.main.gameObject.transform.position.x, btn.y + 3.8f, -10), "time", 0.4f, "easeType", iTween.EaseType.easeOutSine));
			iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
			
			//#0 = no worries; #1 = unlocked-n-notes; #2 = cleared-notes; #3 = Won-Game
			if(GSave.skillState[skillNum - 1] == 0) {
				
				// Level text is read from a flat table with 16 slots per animal group. A start
				// index of 2 and level 5 give (2*16)+5-1 = 36.
				var uglyHtmlString = GRead.levelDescription[(GRead.animalStartIndex[GState.chapterNum - 1] * 16) + GState.levelNum - 1];
				popupContentText.text = GState.formatTextToBoxSize(uglyHtmlString, dummyContentText, 4.4f);
				var uglyHtmlString1 = GRead.levelMission[(GRead.animalStartIndex[GState.chapterNum - 1] * 16) + GState.levelNum - 1];
				popupContentMissionText.text = GState.formatTextToBoxSize(uglyHtmlString1, dummyContentText, 4.4f);
				// State 0 shows the description but no play button, so the notes button is centred
				// at x 0.
				popupPlayButton.SetActive(false);
				popupMissionImage.SetActive(true);
				popupFishImage.SetActive(true);
				popupFishImage.GetComponent<SpriteRenderer>().sprite = popupFishSprites[(GRead.animalStartIndex[GState.chapterNum - 1] * 16) + skillNum - 1];
				popupNotesButton.transform.localPosition = new Vector3(0, popupNotesButton.transform.localPosition.y, popupNotesButton.transform.localPosition.z);
				
			}
			else if(GSave.skillState[skillNum - 1] == 1) {
				
				var uglyHtmlString = GRead.levelDescription[(GRead.animalStartIndex[GState.chapterNum - 1] * 16) + GState.levelNum - 1];
				popupContentText.text = GState.formatTextToBoxSize(uglyHtmlString, dummyContentText, 4.4f);
				var uglyHtmlString1 = GRead.levelMission[(GRead.animalStartIndex[GState.chapterNum - 1] * 16) + GState.levelNum - 1];
				popupContentMissionText.text = GState.formatTextToBoxSize(uglyHtmlString1, dummyContentText, 4.4f);
				// State 1 adds the play button, so the notes button moves to x -1 to make room.
				popupPlayButton.SetActive(true);
				popupMissionImage.SetActive(true);
				popupFishImage.SetActive(true);
				popupFishImage.GetComponent<SpriteRenderer>().sprite = popupFishSprites[(GRead.animalStartIndex[GState.chapterNum - 1] * 16) + skillNum - 1];
				popupNotesButton.transform.localPosition = new Vector3(-1, popupNotesButton.transform.localPosition.y, popupNotesButton.transform.localPosition.z);
			}
			else if(GSave.skillState[skillNum - 1] >= 2) {
				// State 2 or higher swaps the description for the performance panel: hearts,
				// scores out of 20, 80 and 100, time per question and best percentage.
				popupPlayButton.SetActive(true);
				popupContentText.text = string.Empty;
				popupContentMissionText.text = string.Empty;
				popupMissionImage.SetActive(false);
				popupPerformance.SetActive(true);
				
				// hide fish image
				popupFishImage.SetActive(false);
				
				// hearts
				
				pHearts[2].SetActive(true);
				pHearts[1].SetActive(true);
				pHearts[0].SetActive(true);
				
				// Missing hearts are greyed from the right: 2 hearts greys the third, and 0 greys
				// all three. popupClosed puts the won sprites back for the next popup.
				if(GSave.levelHearts[skillNum - 1] == 3) {
				}
				else if(GSave.levelHearts[skillNum - 1] == 2) {
					pHearts[2].GetComponent<SpriteRenderer>().sprite = popupHeartLostSprite;
				}
				else if(GSave.levelHearts[skillNum - 1] == 1) {
					pHearts[2].GetComponent<SpriteRenderer>().sprite = popupHeartLostSprite;
					pHearts[1].GetComponent<SpriteRenderer>().sprite = popupHeartLostSprite;
				}
				else if(GSave.levelHearts[skillNum - 1] == 0) {
					pHearts[2].GetComponent<SpriteRenderer>().sprite = popupHeartLostSprite;
					pHearts[1].GetComponent<SpriteRenderer>().sprite = popupHeartLostSprite;
					pHearts[0].GetComponent<SpriteRenderer>().sprite = popupHeartLostSprite;
				}
				
				// scores
				popupHeartScore.text = GSave.levelHeartScore[skillNum - 1].ToString() + "/20";
				popupSkillScore.text = GSave.levelSkillScore[skillNum - 1].ToString() + "/80";
				popupTotalScore.text = GSave.levelTotalScore[skillNum - 1].ToString() + "/100";
				popupTimeSpentPerQ.text = GSave.levelTPQ[skillNum - 1].ToString() + " Sec";
				popupBestScore.text = GSave.levelHighscore[skillNum - 1].ToString() + "%";
				popupNotesButton.transform.localPosition = new Vector3(-1, popupNotesButton.transform.localPosition.y, popupNotesButton.transform.localPosition.z);
			}
		}
		Debug.Log ("popup opened----------");
	}

	
	public void treasureLabelPressed(Vector2 btn) {
		if (localState != eLocalState.POPUPOPENED && GState.LevelState != GState.eLevelState.REVIEWSCREEN) {
			popupClosed ();
			
			localState = eLocalState.POPUPOPENED;
			popupSkillTitleText.text = "Treasure";
			popupIslandPointer.transform.localPosition = new Vector3(Mathf.Clamp(btn.x - 10, -1.74f, 1.74f),-1.8f,1);
			popupNotesButton.SetActive(false);
			popupNotesButton.transform.localPosition = new Vector3(-1, popupNotesButton.transform.localPosition.y, popupNotesButton.transform.localPosition.z);
			popup.SetActive (true);
			popup.transform.localScale = new Vector3 (0, 0, 0);
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", new Vector3(Camera.main.gameObject.transform.position.x, btn.y + 3.8f, -10), "time", 0.4f, "easeType", iTween.EaseType.easeOutSine));
			iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
			
			// Treasure stage 0 shows the locked text with no play or review button.
			if(PlayerPrefs.GetInt( "bTreasurePlayed" +GState.chapterNum) == 0) {
				
				var uglyHtmlString = GRead.treasureDescriptionLocked;
				popupContentText.text = GState.formatTextToBoxSize(uglyHtmlString, dummyContentText, 4.4f);
				var uglyHtmlString1 = GRead.treasureMissionLocked;
				popupContentMissionText.text = GState.formatTextToBoxSize(uglyHtmlString1, dummyContentText, 4.4f);
				popupPlayButton.SetActive(false);
				popupMissionImage.SetActive(true);
				popupFishImage.SetActive(false);
				popupReviewButton.SetActive(false);
			}
			else if(PlayerPrefs.GetInt ("bTreasurePlayed" + GState.chapterNum) == 1) {
				Debug.Log ("-- CHECKING CLEAR POPUP");

				// Scans the four notes of every level. Any note above 0 makes bAllClear false, and
				// cleared counts notes that are 0 or 2. A level with notes [0,2,3,0] adds 3 to
				// cleared.
				bool bAllClear = true;
				int cleared = 0;
				for(int i=0; i<GRead.totalNumberOfLevels[GState.chapterNum - 1]; i++) {
					for(int j=0; j<4; j++) {
						int noteVal = GSave.notes[i,j];
						if(noteVal > 0) {
							bAllClear = false;
							if(noteVal == 2) {
								cleared += 1;
							}
						}
						else {
							cleared += 1;
						}
					}
				}
				
				// Only when every note is 0 does the treasure popup open directly. Otherwise the
				// revision popup opens, and it is marked dirty when the cleared count differs from
				// the one it last showed.
				if(bAllClear) {
					GotoTreasureScreen();
				}
				else {
					popup.SetActive(false);
					GState.isPlayTreasure = false;
					TreasureRevision tr = treasureRevisionPopup.GetComponent<TreasureRevision>();

					if(cleared != tr.conceptsCleared) {
						tr.bDirty = true;
					}

					treasureRevisionPopup.SetActive(true);
				}
			}
			else if(PlayerPrefs.GetInt ("bTreasurePlayed" + GState.chapterNum) == 2) {
				// Treasure stage 2 shows the saved coins and scholarship, with a centred review
				// button.
				popupPlayButton.SetActive(false);
				popupNotesButton.SetActive(false);
				popupFishImage.SetActive(false);
				popupMissionImage.SetActive(false);
				popupContentText.text = string.Empty;
				popupContentMissionText.text = string.Empty;
				popupTreasurePlayed.SetActive(true);
				popupCoinsEarned.text = PlayerPrefs.GetInt("treasureCoins" + GState.chapterNum).ToString();
				popupScholarship.text = PlayerPrefs.GetInt("treasureScholarship" + GState.chapterNum).ToString();
				popupReviewButton.SetActive(true);
				popupReviewButton.transform.localPosition = new Vector3(0, popupReviewButton.transform.localPosition.y, popupReviewButton.transform.localPosition.z);
			}
		}
	}

	public void playSurvivalMode() {
		Debug.Log("survival mode");
		// Both practice modes load the same scene and differ only in GState.practiceLevelType.
		GState.practiceLevelType="Survival";
		L_LoadingScreen.resetAndLoad();
		Application.LoadLevel("s6_Survive");
	}

	public void playTimeAttack() {
		Debug.Log ("Time mode");
		GState.practiceLevelType="Time";
		L_LoadingScreen.resetAndLoad();
		Application.LoadLevel("s6_Survive");
	}

	public void closeLockedPopup() {
		// Shrinks the popup over 0.4 s, then popupClosed deactivates it and resets its layout.
		iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "popupClosed", "oncompletetarget", this.gameObject));
	}
	
	public void popupClosed() {
		// Resets every popup part to its default and returns to the map. A caller that needs
		// another state sets it afterwards, as LoadSlidesWithAudio does with NOTES and
		// GotoTreasureScreen does with isPlayTreasure.
		GState.isPlayTreasure = false;
		popup.SetActive(false);
		popupPlayButton.transform.localPosition = new Vector3(0.95f, popupPlayButton.transform.localPosition.y, popupPlayButton.transform.localPosition.z);
		popupPlayButton.SetActive(false);
		popupPerformance.SetActive(false);
		popupNotesButton.SetActive(true);
		popupTreasurePlayed.SetActive(false);
		popupReviewButton.SetActive(false);
		
		pHearts[2].GetComponent<SpriteRenderer>().sprite = popupHeartWonSprite;
		pHearts[1].GetComponent<SpriteRenderer>().sprite = popupHeartWonSprite;
		pHearts[0].GetComponent<SpriteRenderer>().sprite = popupHeartWonSprite;
		
		
		localState = eLocalState.ISLANDS;
	}

	private IEnumerator waitForTreasureGone() {
		// Waits 0.1 s plus one more frame before showing the back button.
		yield return new WaitForSeconds(0.1f);
		yield return null;
		
		buttonBack.SetActive(true);
	}

	public void reviewButtonPressed() {
		print ("++ Review button pressed");
		// REVIEWSCREEN blocks island taps and map panning. The review screen grows in after a 0.4
		// s delay, matching the popup's close, and then initRevScreen fills it.
		GState.LevelState = GState.eLevelState.REVIEWSCREEN;
		closeLockedPopup ();
		reviewScreen.SetActive (true);

		reviewScreen.transform.localScale = new Vector3 (1, 1, 1);
		iTween.ScaleFrom(reviewScreen.gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.4f, "delay", 0.4f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "initRevScreen", "oncompletetarget", this.gameObject));
	}

	public void playGameButtonPressed () {
		// isPlayTreasure is set only by GotoTreasureScreen and cleared by popupClosed, so the play
		// button starts the treasure only from that popup.
		if (GState.isPlayTreasure)
			playTreasureButtonPressed ();
		else
			StartCoroutine (GotoGameScreen ());
	}

	public void playTreasureButtonPressed() {
		// Frees every cached slide sprite and clip before leaving for the treasure scene.
		unloadAllResources ();
		L_LoadingScreen.resetAndLoad(); 
		Application.LoadLevel("s5_TreasureScene");
	}

	public void playButtonPressed () {
		Debug.Log("----Play Button pressed1--- " + currentIslandNum);
		localState = eLocalState.ISLANDS;
		// Moves to the map area at x 10, at the marker's height clamped between -1.3 and 65.
		Camera.main.transform.position = new Vector3 (10, Mathf.Clamp(playerMarker.transform.position.y, -1.3f, 65), -10);
		
		// Until the last level reaches state 2, this branch may sail to the next island. On island
		// 1 it sails only while that island is still at state 0.
		if(PlayerPrefs.GetInt("skillState"+ GState.chapterNum + GRead.totalNumberOfLevels[GState.chapterNum -1]) != 2) {
			Debug.Log("1 is happening");
			if(currentIslandNum == 1) {
				if(markerSkillState == 2 || currentIslandNum == 1) {
					if(GSave.skillState[currentIslandNum - 1]  < 1) {
						Debug.Log("2 is happening");
						animatePath ("path" + currentIslandNum, 2);
					}
				}
			}
			
			// For later islands it sails only when the previous island was cleared (state 2) and
			// the current one is still 0. It first shows the cleared island's hearts, then waits 2
			// s so they can finish.
			if(currentIslandNum > 1) {
				if(markerSkillState == 2) {
					if(GSave.skillState[currentIslandNum - 1] < 1) {
						Debug.Log("3 is happening");
						unlockedIslandWon();
						StartCoroutine(oneSecWaitAndThenAnimPath(2));
					}
				}
			}
		}
		else if(PlayerPrefs.GetInt("bTreasurePlayed" + GState.chapterNum) == 1 && PlayerPrefs.GetInt("stopTreasureIcon" + GState.chapterNum) == 0) {
			Debug.Log("4 is happening");
			isIconMoving = true;
			iTween.MoveTo(playerMarker.gameObject, iTween.Hash("path", iTweenPath.GetPath("path" + (GRead.totalNumberOfLevels[GState.chapterNum - 1] + 1).ToString()), "time", 2, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "treasurePathTweenCompleted", "oncompletetarget", this.gameObject));
		}
		
		backButton.SetActive (true);
		buttonBack.SetActive (true);
	}
	
	private IEnumerator oneSecWaitAndThenAnimPath(float time) {
		// Waits the given seconds, then sails along the path into the current island.
		yield return new WaitForSeconds(time);
		animatePath ("path" + currentIslandNum, 2);
	}

	public void notesButtonPressed() {
		// Repeated taps during a load are dropped. GotoNotesScreen clears the flag when it
		// finishes.
		if (notesLoading) {
			return;
		}
		notesLoading = true;

		AndroidNativeUtility.ShowPreloader ("Loading", "Please Wait");
		StartCoroutine (GotoNotesScreen ());
	}
	
	void LoadSlidesWithAudio() { // This string value should denote the image to be loaded
		Debug.Log ("-- Loading from concept bundle");

		// Slide names join chapter code, "C", book code, level and slide 1 to 4. A name missing
		// from the cache is logged and leaves that slot's previous sprite in place.
		for (int i = 1; i < 5; i++) {
			string spriteName = (GRead.chapterCode[GState.chapterNum - 1] + ".C." + GRead.bookCode[GState.chapterNum - 1] + "." + GState.levelNum + "." + i.ToString());
			Debug.Log ("-- Loading: " + spriteName);
			Sprite s = GState.slideSprites.ContainsKey (spriteName) ? GState.slideSprites[spriteName] : null;
			if(s != null)
				slideImgs[i - 1] = s;
			else {
				Debug.Log ("-- sprite[" +i+"] is null");
			}
		}
		
		Debug.Log ("-- Loading from AUDIO bundle");
		// Clips use the same pattern with "A", and a missing clip likewise leaves that slot's
		// previous clip in place.
		for (int i = 1; i < 5; i ++) {
			string audioName = (GRead.chapterCode[GState.chapterNum - 1] + ".A." + GRead.bookCode[GState.chapterNum - 1] + "." + GState.levelNum + "." + i.ToString()); // breatheout.A.NG.2.1
			Debug.Log ("-- Loading: " + audioName);
			AudioClip s = GState.slideAudios.ContainsKey (audioName) ? GState.slideAudios[audioName] : null;
			if(s != null)
				learnAudio[i - 1] = s;
			else {
				Debug.Log ("-- audio[" +i+"] is null");
			}
		}
		
		//init sprites in notes
		for (i = 0; i < 4; i ++) {
			nImgs[i].sprite2D = slideImgs[i];
		}

		// popupClosed sets localState to ISLANDS, so NOTES must be assigned after it. Resetting
		// and recentring the scroll view returns the carousel to the first slide, whose audio
		// plays next.
		allIslands.SetActive(false);
		treasureIcon.SetActive (false);
		popupClosed();
		nGuiNotes.SetActive(true);
		audioButtons.SetActive(true);
		localState = eLocalState.NOTES;
		nScrollView.ResetPosition();
		nCenter.Recenter ();
		playLearnAudio(0);
	}
	
	void playLearnAudio(int slideNum)
	{	
		Debug.Log ("___________________");
		Debug.Log (">> " +GState.slideSound + ", >> " + slideNum);
		// Any clip already playing stops first. A new one plays only while slide sound is on.
		GetComponent<AudioSource>().Stop();
		if (GState.slideSound)
		{						
			GetComponent<AudioSource>().PlayOneShot(learnAudio[slideNum]);			
		}
	}

	public void onNotes(int levelNum) {
		Debug.Log("-- onNotes -- XXXXXXX - GState.noteValue = " + GState.noteValue + ", tNum = " + levelNum);
		// Used for a single note chosen by GState.noteValue, with a view placed below the map at y
		// -16. A noteValue of "2.3" gives the sprite name chapter code, "C", book code, "2.3".
		localState = eLocalState.ERRORNOTES;
		Camera.main.transform.position = new Vector3(0, -16, -10);
		audioButtons.SetActive(true);
		backButton.SetActive(true);
		string audioFilename = GRead.chapterCode [GState.chapterNum - 1] + ".A." + GRead.bookCode [GState.chapterNum - 1] + "." + GState.noteValue; // breatheout.A.NG.2.1
		string spriteFilename = GRead.chapterCode [GState.chapterNum - 1] + ".C." + GRead.bookCode [GState.chapterNum - 1] + "." + GState.noteValue;				

		Debug.Log ("-- Loading: audioAsset " + audioFilename);
		Debug.Log ("-- Loading: spriteAsset " + spriteFilename);
		// SLide images be loaded every time if not loaded yet
		if (!bWaitingForNotes && (GState.slideSprites == null || !GState.slideSprites.ContainsKey (spriteFilename))) {
			bWaitingForNotes = true;
			AndroidNativeUtility.ShowPreloader ("Loading", "Loading Notes...");
			GState.islandToLoad = levelNum;
			StartCoroutine(LoadIslandAssets(levelNum));
		}
		else {
			// Clears the wait flag and shows whatever was found; a missing sprite or clip is shown
			// as null.
			bWaitingForNotes = false;
			Sprite s = GState.slideSprites.ContainsKey (spriteFilename) ? GState.slideSprites[spriteFilename] : null;
			AudioClip a = GState.slideAudios.ContainsKey (audioFilename) ? GState.slideAudios[audioFilename] : null;
			noteImg.GetComponent<SpriteRenderer>().sprite = s;
			learnAudio[0] =  a;
			
			playLearnAudio(0);
		}
	}
	
	// --------------------------- QUESTIONS ------------------------
	public void questionButtonPressed() {
		GetComponent<AudioSource>().Stop();

		// GAMESCREEN routes the back button to the question branch. The box grows in after 0.2 s,
		// then openNotesQuestionBox fills it. questionCount restarts at the group's first
		// question.
		GState.revisePressed = true;
		localState = eLocalState.TESTQUESTION;
		GState.LevelState = GState.eLevelState.GAMESCREEN;
		Camera.main.transform.position = new Vector3(0, 0, -10);
		firstPageMenu.SetActive(false);
		performanceScreen.SetActive(false);
		audioButtons.SetActive(false);
		testQnA.SetActive(true);
		solutionBox.transform.localPosition = new Vector3(0f, 2.65f, 0.01f);
		solutionBox.SetActive(false);
		testQnA.transform.localScale = new Vector3(1, 1, 1);
		iTween.ScaleFrom(testQnA.gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "openNotesQuestionBox", "oncompletetarget", this.gameObject));
		
		GState.questionCount = 0;
	}
	
	void openNotesQuestionBox() {
		solutionBox.SetActive(true);
		getNoteQuestion();
	}


	public void getNoteQuestion() {
		
		// [qNum]
		float noteFloat = float.Parse(GState.noteValue, System.Globalization.CultureInfo.InvariantCulture)*10%10;
		qNum = Convert.ToInt32(Math.Round(noteFloat));
		
		int noteInt = Convert.ToInt32(Math.Round(float.Parse(GState.noteValue, System.Globalization.CultureInfo.InvariantCulture)));
		G_QuestionBank.questions = G_QuestionBank.getQuestionBank(GState.chapterNum);
		qVal = ( (noteInt - 1) * 16) + (4 * (qNum - 1));
		
		// Each note has four questions. questionCount wraps past 3 back to 0, so the index stays
		// within qVal to qVal+3, which is 24 to 27 in the example above.
		if(GState.questionCount > 3) {
			GState.questionCount = 0;
		}
		
		GState.tfTouchState = GState.eTouchTrueFalse.TOUCHABLE;
		GState.levelNum = noteInt;
		GState.rowNum = GState.questionCount + 1;
		
		// Each bank entry is split on '@' into question, answer and solution, so it needs at least
		// three parts.
		string[] words = G_QuestionBank.questions[qVal + GState.questionCount].Split('@');
		
		testQuestion.text = GState.formatTextToBoxSize(words[0],testQuestion,4.7f);
		GState.currentAnswer = testAnswer = words[1];
		testSolution.text = GState.formatTextToBoxSize(words[2],testSolution,4.7f);
		Debug.Log ("\n-->" + words [1]);
		// A "Diagram " text is shown as empty. When the question is empty, the question number
		// becomes qVal+1 (25 in the example) instead of qNum.
		testQuestion.text = testQuestion.text == "Diagram " ? string.Empty : testQuestion.text;
		testSolution.text = testSolution.text == "Diagram " ? string.Empty : testSolution.text;

		GState.currentQuestionNum = testQuestion.text == string.Empty ? (qVal + 1) : qNum;
	}

	private void checkIfAnsweredRight() {
		// Polled every frame. The flag is reset to IDLE before anything else so each answer is
		// handled once, and questionCount moves on so a reload gets the next question.
		if(GState.answeredCorrectOrWrong == GState.eCorrectWrong.CORRECT) {
			GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
			GState.questionCount += 1;
			
			answeredRight();
			GState.resetLevelState = false;
		}
		if(GState.answeredCorrectOrWrong == GState.eCorrectWrong.WRONG) {
			GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
			GState.questionCount += 1;
			
			answeredWrong();
			GState.resetLevelState = false;
		}
		
	}

	void answeredRight() {
		// A right answer stores note value 2 for this level and question. The box then shrinks and
		// waitForSomeTimeAndCloseQuestion runs backButtonPressed.
		GSave.notes [GState.levelNum-1, qNum-1] = 2;
		GSave.saveNoteData (GState.levelNum, qNum - 1, 2);
		iTween.ScaleTo(testQnA.gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "waitForSomeTimeAndCloseQuestion", "oncompletetarget", this.gameObject));
	
		// The revision count is kept only outside treasure revision; its third right answer
		// attempts the achievement.
		if(!GState.bTreasureRevision){
			int revisedNotesCorrectly = PlayerPrefs.GetInt ("revisedNotesCorrectly", 0);
			revisedNotesCorrectly++;
			
			if(revisedNotesCorrectly >= 3) {
				AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_THREE_REVISIONS");
			}
			
			PlayerPrefs.SetInt("revisedNotesCorrectly" , revisedNotesCorrectly);
			PlayerPrefs.Save ();
		}
	}
	
	void waitForSomeTimeAndCloseQuestion() {
		testQnA.SetActive(false);
		backButtonPressed ();
	}
	
	void answeredWrong() {
		// A wrong answer stores note value 3 and slides the solution box down to y -1.22 so the
		// explanation shows.
		iTween.MoveTo(solutionBox.gameObject, iTween.Hash("position", new Vector3(solutionBox.transform.position.x, -1.22f, 0.01f), "time", 0.5f, "delay", 0.5f, "easeType", iTween.EaseType.easeOutExpo));
		GSave.notes [GState.levelNum-1, qNum-1] = 3;
		GSave.saveNoteData(GState.levelNum, qNum - 1, 3);
	}
	
	public void reloadButtonPressed() {
		// Sends the solution box back up to y 8, out of view, and resets touch and answer state.
		// It then loads the next question, since checkIfAnsweredRight already advanced
		// questionCount.
		iTween.MoveTo(solutionBox.gameObject, iTween.Hash("position", new Vector3(solutionBox.transform.position.x, 8, 0.01f), "time", 0.5f, "easeType", iTween.EaseType.easeInSine));
		
		GState.resetLevelState = true;
		GState.tfTouchState = GState.eTouchTrueFalse.TOUCHABLE;
		GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
		
		getNoteQuestion();
	}

	public void backButtonPressed() {
		
		Debug.Log ("localState = " + localState);
		Debug.Log ("LevelState = " + GState.LevelState);

		// The branches are checked in order and only the first match runs: first the local NOTES,
		// ISLANDS and ERRORNOTES states, then the shared LevelState values.
		if (localState == eLocalState.NOTES) {
			GState.sendAnalytic ("Buttons", "s3_MenuScene", "Back-" + localState.ToString ());
			
			localState = eLocalState.ISLANDS;
			allIslands.SetActive(true);
			treasureIcon.SetActive (true);
			nGuiNotes.SetActive(false);
			audioButtons.SetActive(false);
			GSave.getGameAudioMusic();
			GetComponent<AudioSource>().Stop();
			GState.LevelState = GState.eLevelState.MENUSCREEN;
		}
		else if (localState == eLocalState.ISLANDS && GState.LevelState != GState.eLevelState.REVIEWSCREEN) {
			GState.sendAnalytic ("Buttons", "s3_MenuScene", "Back-" + localState.ToString ());
			
			localState = eLocalState.MENU;
			buttonBack.SetActive(false);
		}
		else if (localState == eLocalState.ERRORNOTES) {
			GState.sendAnalytic ("Buttons", "s3_MenuScene", "Back-" + localState.ToString ());

			audioButtons.SetActive(false);
			GetComponent<AudioSource> ().Stop ();

			// A single-note view opened from treasure revision returns to the revision popup,
			// marked dirty so it rebuilds. Otherwise it returns to the front menu.
			if (GState.bTreasureRevision) {
				Debug.Log ("- TREAURE REVISION BRO");
				localState = eLocalState.POPUPOPENED;
				Camera.main.transform.position = new Vector3 (10, 19.58f, -10);
				TreasureRevision tr = treasureRevisionPopup.GetComponent<TreasureRevision> ();
				tr.bDirty = true;
				treasureRevisionPopup.SetActive (true);
				backButton.SetActive (true);
				buttonBack.SetActive (true);
			} else {
				localState = eLocalState.MENU;
				Camera.main.transform.position = new Vector3 (0, 0, -10);
				enableHeader();
			}
		}
		else if (GState.LevelState == GState.eLevelState.PERFORMANCESCREEN) {
			GState.sendAnalytic ("Buttons", "s3_MenuScene", "Back-" + GState.LevelState.ToString ());
			
			GState.LevelState = GState.eLevelState.MENUSCREEN;
			firstPageMenu.SetActive(true);
			perfController.reset();
			performanceScreen.SetActive(false);
			buttonBack.SetActive(false);
			backButton.SetActive(false);
		}
		else if (GState.LevelState == GState.eLevelState.RANKSCREEN) {
			GState.sendAnalytic ("Buttons", "s3_MenuScene", "Back-" + GState.LevelState.ToString ());
			
			GState.LevelState = GState.eLevelState.MENUSCREEN;
			localState = eLocalState.MENU;
			Camera.main.transform.position = new Vector3(0, 0, -10);
			backButton.SetActive(false);
		}
		else if (GState.LevelState == GState.eLevelState.PRACTICESCREEN) {
			GState.sendAnalytic ("Buttons", "s3_MenuScene", "Back-" + GState.LevelState.ToString ());
			
			GState.LevelState = GState.eLevelState.MENUSCREEN;
			localState = eLocalState.MENU;
			Camera.main.transform.position = new Vector3(0, 0, -10);
			backButton.SetActive(false);
		}
		else if (GState.LevelState == GState.eLevelState.REVIEWSCREEN) {
			GState.sendAnalytic ("Buttons", "s3_MenuScene", "Back-" + GState.LevelState.ToString ());
			
			iTween.ScaleTo(reviewScreen.gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "disableReviewScreen", "oncompletetarget", this.gameObject));
			GState.LevelState = GState.eLevelState.MENUSCREEN;
		}
		else if(GState.LevelState == GState.eLevelState.MENUSCREEN &&  localState == eLocalState.MENU) {
			buttonBack.SetActive(false);
			GState.sendAnalytic ("Buttons", "s3_MenuScene", "Back-" + GState.LevelState.ToString ());

			goBackToChapterSelection();
		}
		else if (GState.LevelState == GState.eLevelState.GAMESCREEN) {
			GState.sendAnalytic ("Buttons", "s3_MenuScene", "Back-" + GState.LevelState.ToString ());
			
			// Closing a notes question resets touch and answer state and parks the solution box at
			// y 8.
			GState.resetLevelState = true;
			GState.tfTouchState = GState.eTouchTrueFalse.TOUCHABLE;
			GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
			solutionBox.gameObject.transform.position = new Vector3(solutionBox.transform.position.x, 8, 0.01f);
			localState = eLocalState.MENU;
			
			// During treasure revision, the map and the revision popup come back, marked dirty so
			// it rebuilds. Otherwise the performance screen returns with the cross status icon.
			if (GState.bTreasureRevision) {
				Debug.Log ("-- Came back from NOTEREVISE tf");
				localState = eLocalState.POPUPOPENED;
				
				allIslands.SetActive(true);
				treasureIcon.SetActive (true);
				nGuiNotes.SetActive(false);
				audioButtons.SetActive(false);
				GSave.getGameAudioMusic();
				GetComponent<AudioSource>().Stop();
				
				GState.LevelState = GState.eLevelState.MENUSCREEN;
				Camera.main.transform.position = new Vector3 (10, 19.58f, -10);
				backButton.SetActive (true);
				buttonBack.SetActive (true);
				firstPageMenu.SetActive (true);
				audioButtons.SetActive (false);
				testQnA.SetActive(false);
				TreasureRevision tr = treasureRevisionPopup.GetComponent<TreasureRevision> ();
				tr.bDirty = true;
				treasureRevisionPopup.SetActive (true);
			} else {
				Debug.Log ("-- Came back from GAME tf");
				GState.LevelState = GState.eLevelState.PERFORMANCESCREEN;
				Camera.main.transform.position = new Vector3(0, 0, -10);
				performanceScreen.SetActive(true);
				GState.notesStatusCircle = crossNote;
				perfController.enablePerfScreen(PerformanceController.lastObject);
				audioButtons.SetActive(false);
				testQnA.SetActive(false);
				enableHeader();
			}
		}
		Debug.Log ("NEW localState = " + localState);
		Debug.Log ("NEW LevelState = " + GState.LevelState);
	}

	public void enableHeader() {
		perfController.enableHeader ();
	}
	
	public void slideMuteButtonPressed(bool slideVol) {
		// Unmuting replays the clip of the slide in GState.slideNum.
		if(!slideVol) {
			GetComponent<AudioSource>().Stop();
		}
		else {
			playLearnAudio (GState.slideNum);
		}
	}
	
	// its actually a reveal button!
	public void performanceButtonPressed() {
		buttonBack.SetActive(true);
		firstPageMenu.SetActive(false);
		// Clears the performance screen's selection and status before showing it.
		GState.perfNoteNumPressed = 0;
		GState.revisePressed = false;
		GState.notesStatusCircle = null;
		performanceScreen.SetActive(true);
		backButton.SetActive(true);
		
		GState.LevelState = GState.eLevelState.PERFORMANCESCREEN;
	}

	public void practiceButtonPressed() {
		// The practice view sits at x 20, away from the menu at x 0 and the map at x 10.
		Camera.main.transform.position = new Vector3(20, 0, -10);
		backButton.SetActive (true);
		GState.LevelState = GState.eLevelState.PRACTICESCREEN;
	}
	
	public void goBackToChapterSelection() {
		// Time tracking stops before the scene change; Start turns it back on.
		GState.bTimeTrackingEnabled = false;
		L_LoadingScreen.resetAndLoad();
		Application.LoadLevel("s2_1_Chapters");
	}
	
	public void lampIconPressed() { 
		// Frees only the slides and clips currently held, then opens the story scene.
		unloadResources ();
		L_LoadingScreen.resetAndLoad();
		Application.LoadLevel("s2_5_story");
	}

	private void unloadResources() {
		// Each held sprite and clip is dropped from its GState dictionary by asset name, unloaded
		// and nulled so it can't be reused. Any assets left unreferenced are then freed.
		for (i = 0; i < 4; i++) {
			if(slideImgs[i] != null) {
				GState.slideSprites.Remove(slideImgs[i].name);
				Resources.UnloadAsset(slideImgs[i]);
				slideImgs[i] = null;
			}
			if(learnAudio[i] != null) {
				GState.slideAudios.Remove(learnAudio[i].name);
				Resources.UnloadAsset(learnAudio[i]);
				learnAudio[i] = null;
			}
		}
		Resources.UnloadUnusedAssets ();
	}

	private void unloadAllResources() {
		// Unloads every cached sprite and clip, then empties both dictionaries, so the next load
		// starts from nothing.
		foreach (string key in GState.slideSprites.Keys) {
			Resources.UnloadAsset(GState.slideSprites[key]);
		}
		GState.slideSprites.Clear ();

		foreach (string key in GState.slideAudios.Keys) {
			Resources.UnloadAsset(GState.slideAudios[key]);
		}
		GState.slideAudios.Clear ();
	}
	
	public void leaderboardActivated() {
		localState = eLocalState.RANKSCREEN;
		// The leaderboard view sits at (-20, -15).
		Camera.main.transform.position = new Vector3 (-20, -15, -10);
		backButton.SetActive (true);
	}
	
	void initRevScreen() {
		// Starts on question 1, so only the next button is shown.
		prevButton.SetActive(false);
		nextButton.SetActive(true);
		
		var words = new string[10];
		questions =  new string[10];
		answers =  new string[10];
		solutions =  new string[10];
		myAnswers =  new string[10];
		
		// Reads ten review lines keyed by chapter and index, so chapter 2, index 4 reads
		// "Review24". Each line must hold at least four '@'-separated parts: question, answer,
		// solution and the player's answer.
		for(i = 0; i < 10; i++) {
			var originalString = PlayerPrefs.GetString("Review" + GState.chapterNum + i);
			
			var parts = originalString.Split ('@');
			
			questions[i] = parts[0];
			answers[i] = parts[1];
			solutions[i] = parts[2];
			myAnswers[i] = parts[3];
		}
		currentRevNum = 1;
		
		revScreenUpdate();
	}
	
	void disableReviewScreen() {
		reviewScreen.SetActive(false);
	}
	
	public void nextRevQuestion() {
		// Question 10 hides the next button, and anything past 1 shows the previous button.
		currentRevNum ++;
		if(currentRevNum == 10) {
			nextButton.SetActive(false);
		}
		if(currentRevNum > 1) {
			prevButton.SetActive(true);
		}
		revScreenUpdate();
	}
	
	public void prevRevQuestion() {
		// Question 1 hides the previous button, and anything below 10 shows the next button.
		currentRevNum --;
		if(currentRevNum == 1) {
			prevButton.SetActive(false);
		}
		if(currentRevNum < 10) {
			nextButton.SetActive(true);
		}
		revScreenUpdate();
	}
	
	void revScreenUpdate() {
		qNumText.text = currentRevNum.ToString();
		questionText.text = GState.formatTextToBoxSize(questions[currentRevNum - 1], questionText, 4f);
		solutionText.text = GState.formatTextToBoxSize(solutions[currentRevNum - 1], solutionText, 4f);
		// Only "T" and "F" are spelled out as True and False; any other answer shows "-". The dot
		// moves 0.3 per question, so question 4 puts it at x 0.9.
		correctAnsText.text = (answers[currentRevNum - 1] == "T" || answers[currentRevNum - 1] == "F") ? (answers[currentRevNum - 1] == "T" ? "True" : "False" ) : "-";
		yourAnsText.text = myAnswers[currentRevNum - 1];
		activeDot.transform.localPosition = new Vector3( (currentRevNum - 1) * 0.3f, 0, -0.1f);
	}

	private void UpdateServer() {
		string URL =  GRead.regURL;
		int totalNumLevels = GRead.totalNumberOfLevels [GState.chapterNum - 1];

		// Sends one form per level, all started at once. The skill code is "SK" plus the index
		// plus the chapter's start value, so a start of 30 and index 2 give "SK32". The old score
		// and speed columns 0 to 3 go to the fields numbered 4 down to 1.
		for(int i = 0; i < totalNumLevels; i++) {
			WWWForm form = new WWWForm();
			form.AddField ("action", "ScoreUpdate");
			form.AddField("email_id",GSave.pEmail);
			form.AddField("chaptercode",GRead.chapterCode[GState.chapterNum - 1]);
			int skillNo = i;
			int k = i;
			skillNo = skillNo + GRead.chapterSkillStartValue[GState.chapterNum -1];
			form.AddField("skillcode", ("SK"+skillNo)); 
			
			form.AddField("currentscore", GSave.levelTotalScore[k].ToString());
			form.AddField("prevscore4", GSave.oldScores[k, 0].ToString());
			form.AddField("prevscore3", GSave.oldScores[k, 1].ToString());
			form.AddField("prevscore2", GSave.oldScores[k, 2].ToString());
			form.AddField("prevscore1", GSave.oldScores[k, 3].ToString());
			form.AddField("currenttpq", GSave.levelTPQ[k].ToString());
			form.AddField("prevtpq4", GSave.oldSpeeds[k, 0].ToString());
			form.AddField("prevtpq3", GSave.oldSpeeds[k, 1].ToString());
			form.AddField("prevtpq2", GSave.oldSpeeds[k, 2].ToString());
			form.AddField("prevtpq1", GSave.oldSpeeds[k, 3].ToString());
			form.AddField("star", GSave.levelHearts[k].ToString());
			form.AddField("coinsearned", GSave.levelTotalScore[k].ToString());
			form.AddField("skillclear", GSave.skillState[k].ToString());
			form.AddField("qattempts", GSave.levelQAttempted[k].ToString());
			
			// The remark is picked by heart count (0 to 3) and time-per-question band: 0 to 7,
			// above 7 up to 14, and above 14 up to 20. Any other heart count or time sends an
			// empty remark.
			string rmks = "";
			if(GSave.levelHearts[k] == 0) {
				if(GSave.levelTPQ[k] >= 0 && GSave.levelTPQ[k] <= 7) {
					rmks = "Lack conceptual Clarity, Go through Notes! You answer fast. Take time to answer correctly.";
				} if(GSave.levelTPQ[k] > 7 && GSave.levelTPQ[k] <= 14) {
					rmks = "Lack conceptual Clarity, Go through Notes! Your speed is Average. Practice more.";
				} if(GSave.levelTPQ[k] > 14 && GSave.levelTPQ[k] <= 20) {
					rmks = "Lack conceptual Clarity, Go through Notes! You answer slow. Practice hard.";
				}
			}
			if(GSave.levelHearts[k] == 1) {
				if(GSave.levelTPQ[k] >= 0 && GSave.levelTPQ[k] <= 7) {
					rmks = "Fair conceptual Clarity, Go through Notes! You answer fast. Take time to answer correctly.";
				} if(GSave.levelTPQ[k] > 7 && GSave.levelTPQ[k] <= 14) {
					rmks = "Fair conceptual Clarity, Go through Notes! Your speed is Average. Practice more to answer faster.";
				} if(GSave.levelTPQ[k] > 14 && GSave.levelTPQ[k] <= 20) {
					rmks = "Fair conceptual Clarity, Go through Notes! You answer slow. Practice hard to answer faster.";
				}
			}
			if(GSave.levelHearts[k] == 2) {
				if(GSave.levelTPQ[k] >= 0 && GSave.levelTPQ[k] <= 7) {
					rmks = "Good conceptual Clarity, Go through Notes! You answer fast. Take time to answer correctly.";
				} if(GSave.levelTPQ[k] > 7 && GSave.levelTPQ[k] <= 14) {
					rmks = "Good conceptual Clarity, Go through Notes! Your speed is Average. Practice more to answer faster.";
				} if(GSave.levelTPQ[k] > 14 && GSave.levelTPQ[k] <= 20) {
					rmks = "Good conceptual Clarity, Go through Notes! You answer slow. Practice hard to answer faster.";
				}
			}
			if(GSave.levelHearts[k] == 3) {
				if(GSave.levelTPQ[k] >= 0 && GSave.levelTPQ[k] <= 7) {
					rmks = "Strong conceptual Clarity! You answer fast. You're doing great !!!";
				} if(GSave.levelTPQ[k] > 7 && GSave.levelTPQ[k] <= 14) {
					rmks = "Strong conceptual Clarity! Your speed is Average. Answer faster with a little practice.";
				} if(GSave.levelTPQ[k] > 14 && GSave.levelTPQ[k] <= 20) {
					rmks = "Strong conceptual Clarity! You answer slow. Need more practice to answer faster.";
				}
			}
			
			form.AddField("remarks",rmks);
			
			WWW update = new WWW(URL, form);
			StartCoroutine(WaitForUpdate(update));
		}

		string URL2 =  GRead.regURL;
		WWWForm form2 = new WWWForm();
		form2.AddField ("action", "UpdateCoinsEarned");
		form2.AddField("email_id",GSave.pEmail);
		form2.AddField("chaptercode",GRead.chapterCode[GState.chapterNum - 1]);

		// Coins are the sum of this chapter's level totals plus the saved treasure coins, sent
		// with the scholarship and the chapter's time.
		int totalCoins = 0;
		int finalNumberCoins = 0;
		for(i = 0; i < totalNumLevels; i++) {
			totalCoins = totalCoins + GSave.levelTotalScore[i];
		}
		
		finalNumberCoins = totalCoins + GSave.treasureCoins;
		
		form2.AddField ("coins", finalNumberCoins);
		form2.AddField ("scholar",GSave.scholarship);
		form2.AddField ("timespent", GState.happyTime[GState.chapterNum - 1].ToString());

		WWW update2 = new WWW(URL2, form2);
		StartCoroutine(WaitForUpdate(update2));

	}

	private IEnumerator WaitForUpdate(WWW updateRequest) {
		// Waits for the request to finish, then only logs its response or error.
		yield return updateRequest;
		if (updateRequest.error == null) {
			Debug.Log ("Update Successful response: " + updateRequest.text);
		} else {
			Debug.Log ("Update Failed with error: " + updateRequest.error);
		}
	}

	private void UpdateSequentially() {
		string URL =  GRead.regURL;
		int totalNumLevels = GRead.totalNumberOfLevels [GState.chapterNum - 1];

		List<WWW> requestList = new List<WWW> ();
	}

	private IEnumerator WaitForSeqReq(List<WWW> requestList) {
		// Yields on each request in list order, so the coroutine ends only after the last one
		// finishes.
		int numRequests = requestList.Count;
		for (int i = 0; i < numRequests; ++i) {
			WWW request = requestList[i];
			yield return request;
		}
	}

	public void LogOutClick()
	{
		// Writes the flag, then loads the login scene.
		PlayerPrefs.SetInt ("GOOGLE", 0);
		Debug.Log ("ClickedOut");
		Application.LoadLevel("s2_LoginScene");

	}

	public void editClick()
	{
		// Writes the login flag value 2 before loading the login scene.
		PlayerPrefs.SetInt ("LOGIN", 2);
		Debug.Log ("ClickedOut");
		Application.LoadLevel("s2_LoginScene");
		
	}

	private IEnumerator LoadIslandAssets(int islandNum) {
		// Creates the shared caches on first use.
		if (GState.slideSprites == null) {
			GState.slideSprites = new Dictionary<string, Sprite> ();
		}
		if (GState.slideAudios == null) {
			GState.slideAudios = new Dictionary<string, AudioClip> ();
		}

		// Only slide 1's sprite and clip are checked. If both are cached, all four are assumed
		// present, and a waiting onNotes is answered at once.
		bool bHasAlready = true;
		string firstSprite = GRead.chapterCode [GState.chapterNum - 1] + ".C." + GRead.bookCode [GState.chapterNum - 1] + "." + islandNum.ToString () + ".1";
		string lowerfirstSprite = firstSprite.ToLower ();
		if (!GState.slideSprites.ContainsKey (firstSprite)) {
			bHasAlready = false;
		}
		string firstAudio = GRead.chapterCode [GState.chapterNum - 1] + ".A." + GRead.bookCode [GState.chapterNum - 1] + "." + islandNum.ToString () + ".1"; // breatheout.A.NG.2.1
		string lowerfirstAudio = firstAudio.ToLower ();
		if (!GState.slideAudios.ContainsKey (firstAudio)) {
			bHasAlready = false;
		}
		if (bHasAlready) {
			Debug.Log ("-- Already Had Assets Ready so not opening bundles again");
			if (bWaitingForNotes) {
				AndroidNativeUtility.HidePreloader();
				onNotes (GState.islandToLoad);
			}
			yield break;
		}

		Debug.Log ("-- Need to Load Assets from Bundles");
		// Frees the slides currently held before loading another island's set.
		unloadResources ();

		// Load sprites
		string conceptBundleName = GRead.bundlePrefix + "c" + GRead.bookCode[GState.chapterNum -1];
		string remoteSpriteBundleUrl = GRead.bundleUrl + conceptBundleName;
		string localSpriteBundleUrl = "file://" + GRead.CacheDirectory + "/" + conceptBundleName + ".assetBundle";
				
		localSpriteBundleUrl = (Application.platform == RuntimePlatform.WindowsEditor ? "file://" : "") + Application.streamingAssetsPath + "/" + conceptBundleName;
		Debug.Log ("-- localSpriteBundleUrl: " + localSpriteBundleUrl);
		WWW spriteRequest = WWW.LoadFromCacheOrDownload(localSpriteBundleUrl, 1); 

		yield return spriteRequest;
				
		if (spriteRequest.error != null) {
			Debug.Log ("-- Error Loading Bundle: " + spriteRequest.error);
		} else {
			AssetBundle spriteBundle = spriteRequest.assetBundle;
			// Bundle asset names come back as lower-case paths, so each slide name is lower-cased
			// and matched as a substring, and the first hit wins. The sprite is still cached under
			// its mixed-case name.
			GState.spritesInBundle = new List<string>(spriteBundle.GetAllAssetNames());

			for (int slideNum = 1; slideNum < 5; slideNum++) {
				string spriteName = GRead.chapterCode [GState.chapterNum - 1] + ".C." + GRead.bookCode [GState.chapterNum - 1] + "." + islandNum + "." + slideNum; // breatheout.C.NG.2.1

				string lowerSpriteName = spriteName.ToLower ();
				if (!GState.slideSprites.ContainsKey (spriteName)) {

					// Search for the sprite that contains this name in the bundle
					string assetName = string.Empty;
					for (int assetIndex = 0; assetIndex < GState.spritesInBundle.Count; assetIndex++) {
						string bundledName = GState.spritesInBundle[assetIndex];
						
						if (bundledName.Contains (lowerSpriteName)) {
							assetName = bundledName;
												Debug.Log("-- FOund Sprite " + spriteName + " in bundle! ");
							break;
						}
					}

					// Load the good one only!
					if (!string.IsNullOrEmpty (assetName)) {
						Sprite s = spriteBundle.LoadAsset (assetName, typeof(Sprite)) as Sprite; 
						if (s != null) {
							GState.slideSprites.Add(spriteName, s);
							Debug.Log("Added sprite: " + spriteName);
						} else {
							Debug.Log ("-- Couldnt load sprite from bundle: " + assetName);
						}
					} else {
						Debug.Log ("-- Did not find sprite in Bundle");
					}
				}
			}
			// Unload(false) releases the bundle but keeps the sprites already loaded from it alive
			// in the cache.
			spriteBundle.Unload (false);
		}
		spriteRequest.Dispose ();
		
		// Load audios
		string audioBundleName = GRead.bundlePrefix + "a" + GRead.bookCode[GState.chapterNum -1];
		string remoteAudioBundleUrl = GRead.bundleUrl + audioBundleName;
		string localAudioBundleUrl = "file://" + GRead.CacheDirectory + "/" + audioBundleName + ".assetBundle";
				
		localAudioBundleUrl = (Application.platform == RuntimePlatform.WindowsEditor ? "file://" : "") + Application.streamingAssetsPath + "/" + audioBundleName;
		Debug.Log ("-- localAudioBundleUrl: " + localAudioBundleUrl);
		WWW audioRequest = WWW.LoadFromCacheOrDownload (localAudioBundleUrl, 1);
		yield return audioRequest;
				
		if (audioRequest.error != null) {
			Debug.Log ("-- Error Loading AUDIO Bundle: " + audioRequest.error);
		} else {
			AssetBundle audioBundle = audioRequest.assetBundle;
			GState.audiosInBundle = new List<string>(audioBundle.GetAllAssetNames());

			for (int slideNum = 1; slideNum < 5; slideNum++) {
				string audioName = GRead.chapterCode [GState.chapterNum - 1] + ".A." + GRead.bookCode [GState.chapterNum - 1] + "." + islandNum + "." + slideNum; // breatheout.A.NG.2.1
				
				string lowerAudioName = audioName.ToLower ();
				if (!GState.slideAudios.ContainsKey (audioName)) {
					// Search for the audio clip that contains this name in the bundle
					string assetName = string.Empty;
					for (int assetIndex = 0; assetIndex < GState.audiosInBundle.Count; assetIndex++) {
						string bundledName = GState.audiosInBundle[assetIndex];
						
						if (bundledName.Contains (lowerAudioName)) {
							assetName = bundledName;
							break;
						}
					}
					
					// Load the good one only!
					if (!string.IsNullOrEmpty (assetName)) {
						AudioClip s = audioBundle.LoadAsset (assetName, typeof(AudioClip)) as AudioClip;
						if (s != null) {
							GState.slideAudios.Add(audioName, s);
							Debug.Log ("-- added audio " + audioName); // ex: waterinhand.a.ccd.2.
						} else {
							Debug.Log ("-- Couldnt load audio from bundle: "+ assetName);
						}
					} else {
						Debug.Log ("-- Did not find audio in Bundle");
					}
				}
			}
			audioBundle.Unload (false);
		}
		audioRequest.Dispose ();
		
		// Only an onNotes-started load calls back into onNotes, which then shows the note.
		if (bWaitingForNotes) {
			AndroidNativeUtility.HidePreloader();
			onNotes (GState.islandToLoad);
		}
	}
	
	private IEnumerator GotoNotesScreen() {
		// Waits until the level's slides are cached, since LoadSlidesWithAudio reads them from the
		// shared dictionaries. The flag and the preloader are cleared only at the end.
		yield return StartCoroutine (LoadIslandAssets (GState.levelNum));
		buttonBack.SetActive (true);
		GState.LevelState = GState.eLevelState.NOTESSCREEN;
		LoadSlidesWithAudio ();
		balls[0].GetComponent<UI2DSprite>().sprite2D = ballHighlightedSprite;
		notesLoading = false;
		AndroidNativeUtility.HidePreloader ();
	}

	private IEnumerator GotoGameScreen() {
		// The level's slide assets are cached before the game scene loads.
		yield return StartCoroutine (LoadIslandAssets (GState.levelNum)); 
		
		L_LoadingScreen.resetAndLoad(); Application.LoadLevel("s4_Game");
	}

	public void GotoTreasureScreen() {
		// Reuses the popup without popupClosed. It sets isPlayTreasure so the play button starts
		// the treasure, centres that button, and hides the revision popup.
		localState = eLocalState.POPUPOPENED;
		popup.SetActive (true);

		GState.isPlayTreasure = true;

		var uglyHtmlString = GRead.treasureDescriptionUnlocked;
		popupContentText.text = GState.formatTextToBoxSize(uglyHtmlString, dummyContentText, 4.4f);
		var uglyHtmlString1 = GRead.treasureMissionUnlocked;
		popupContentMissionText.text = GState.formatTextToBoxSize(uglyHtmlString1, dummyContentText, 4.4f);
		popupPlayButton.SetActive(true);
		popupPlayButton.transform.localPosition = new Vector3(0, popupPlayButton.transform.localPosition.y, popupPlayButton.transform.localPosition.z);
		popupMissionImage.SetActive(true);
		popupFishImage.SetActive(false);
		popupReviewButton.SetActive(false);

		treasureRevisionPopup.SetActive(false);
		
	}

	/// <summary>
	/// The menu's own views. MENU, ISLANDS, NOTES and ERRORNOTES are the ones backButtonPressed
	/// handles directly.
	/// </summary>
	private enum eLocalState {
		MENU = 0,
		ISLANDS = 1,
		NOTES = 2,
		PERFORMANCE = 3,
		POPUPOPENED = 4,
		ERRORNOTES = 5,
		RANKSCREEN = 6,
		TESTQUESTION = 7,
	}
}
