using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/**
 * 	GSave.cs is used to save the game data into the user's device.
 */
public class GSave : MonoBehaviour
{
	/**
	 * 	skillState signifies how many stars are associated with each skill. The value of a skillState can vary between 0 - 3.
	 */
	public static int[] skillState;
	
	/**
	 * 	levelHearts signifies how many number of times the player gets in 1 attempts for each attempt of a skill. This is similar to Votes in A1 and Answers in A2.
	 */
	public static int[] levelHearts;

	/**
	 * 	levelSkillScore signifies the score given by Level Complete screen. The reward is a black star and the score is given based on whether the user has completed all tiles in quickfire games. 
	 */
	public static int[] levelSkillScore;

	/**
	 * 	levelHeartScore signifies the score given by Level Complete screen. The reward is a red star and the score is given based on whether the user has used questions less than certain number of times.
	 */
	public static int[] levelHeartScore;

	/**
	 * 	levelTPQ signifies the time each question take from you, to get a yellow star. There is a standard upper limit that takes you to get a yellow star. Everything below it will not get you yellow star.
	 */
	public static int[] levelTPQ;

	/**
	 * 	levelTotalScore is the total scores given on Level Complete screen.
	 */
	public static int[] levelTotalScore;

	/**
	 * 	levelHighscore is the maximum of levelTotalScore of all the attempts done by the user.
	 */
	public static int[] levelHighscore;
	
	/**
	 * 	This signifies the total attempts the user has taken to complete a single skill.
	 */
	public static int[] levelQAttempted;

	/**
	 * 	This signifies the scores that the user has obtained in his last 5 attempts. The order of attempts is stored in an array.
	 */
	public static int[,] oldScores;
	
	/**
	 * 	This signifies the TPQ values that the user has taken in his last 5 attempts. The order of attempts is stored in an array.
	 */
	public static int[,] oldSpeeds;

	/**
	 * There are indicators below each Treasure. They signify which question has right / wrong attempt or has been ignored.
	 * 0 	-> 	Right
	 * 1	->	Wrong
	 * -1	->	Ignore
	 */
	public static int[,] notes;

	/**
	 * The following items are used to keep track of the user's details.
	 */
	public static string pName;
	public static string pEmail;
	public static string pMobile;
	public static string pParentsMobile;
	public static string pParentsName;
	public static string pUserCountryCode;
	public static string pParentCountryCode;
	public static string dob;
	public static int age;
	public static int profileComplete;
	public static string pLicense;
	public static string pSchool;
	public static string pGrade;
	public static string pSection;
	public static int bRegistered;

	/**
	 * This signifies the total number of coins (called powerup scores in the app) that the user has earned, so far.
	 * These coins are used to get powerups in the paid levels.
	 */
	public static int treasureCoins;

	/**
	 * This signifies the total scholarship that the user has. These are earned by completing paid levels.
	 */
	public static int scholarship;

	/**
	 * 0	-	The user has NOT played 100 points in each of the 5 skills.
	 * 100	-	The user has played 100 points in each of the 5 skills, but has not sent the SMS to the server.
	 * 200	-	The user has played 100 points in each of the 5 skills, and has sent the SMS to the server.
	 */
	public static int b100Sent;
	/**
	 * 0	-	The user has NOT played even once in each of the 5 skills.
	 * 1	-	The user has played atleast once in each of the 5 skills, but has not sent the SMS to the server.
	 * 2	-	The user has played atleast once in each of the 5 skills, and has sent the SMS to the server.
	 */
	public static int b50Sent;
	public static int cached50Pending;
	public static int cached100Pending;

	/**
	 * This is the SMS text provided to the users to multiply their coins. 
	 * These SMSes are sent to the server, whenever the user's internet connection is deemed good to do so.
	 */
	public static string smsText50;
	public static string smsText100;

	/**
	 * The categorywise ranks of the current user.
	 */
	public static int globalRank;
	public static int classRank;
	
	/**
	 * An integer value that signifies whether the user has rated the app in Google Play Store.
	 * -1	-	The user has not clicked on the Rate button in the popup screen that comes when coin screen is opened.
	 * 0	-	The user has clicked on the Rate button, but the user hasn't yet rated in Google Play Store app. So, the popup will come again when the user launches the app.
	 * 1	-	The user has given the rating in Google Play Store app.
	 */
	public static int rateNum;
	
	/**
	 * This is the number of swords that the user has, which the user can use to unlock paid levels.
	 */
	public static int swords;

	/**
	 * This is the referall code provided to a user who has registered. If the user's friend enters this code during a game, then the user gets some free swords.
	 */
	public static string myRefCode;

	/**
	 * This array stores the information about which paid levels the user has paid for.
	 * The value is 1 if the user has paid for that particular paid level, 0 if the user has not paid for that particular paid level.
	 */
	public static int[] paidLevels;

	/**
	 * Load all question-images, question-only-images, and solution-images. Available in all scenes.
	 */
	
	public static Sprite[] qImageSpriteList;
	public static Dictionary< QImageTuple, int> qImageDict = new Dictionary< QImageTuple, int >();

	public static Sprite[] qImageOnlySpriteList;
	public static Dictionary< QImageTriple, int> qImageOnlyDict = new Dictionary<QImageTriple, int>();

	public static Sprite[] solutionSpriteList;
	public static Dictionary< QImageTriple, int> solutionDict = new Dictionary<QImageTriple, int>();

	/**
	 * Initialize the question images details, the arrays, and variables.
	 */
	public static void init(){
		// Every per-skill array is sized from the current chapter's level count, so chapterNum
		// must be set (1-based) before this runs. Elsewhere a skill number n is stored at index
		// n-1.
		skillState = new int[GRead.totalNumberOfLevels[GState.chapterNum-1]];
		levelHearts = new int[GRead.totalNumberOfLevels[GState.chapterNum-1]];
		levelSkillScore = new int[GRead.totalNumberOfLevels[GState.chapterNum-1]];
		levelHeartScore = new int[GRead.totalNumberOfLevels[GState.chapterNum-1]];
		levelTPQ = new int[GRead.totalNumberOfLevels[GState.chapterNum-1]];
		levelTotalScore = new int[GRead.totalNumberOfLevels[GState.chapterNum-1]];
		levelHighscore = new int[GRead.totalNumberOfLevels[GState.chapterNum-1]];
		levelQAttempted= new int[GRead.totalNumberOfLevels[GState.chapterNum-1]];
		oldScores= new int[GRead.totalNumberOfLevels[GState.chapterNum-1],5];
		oldSpeeds = new int[GRead.totalNumberOfLevels[GState.chapterNum-1],5];
		// Powerups start all off here. loadPowerupValues later fills this same array in place.
		powerupsActive = new int[8];
		// Each skill keeps four note slots, matching the four-column loops in saveSkillData and
		// loadSkillData.
		notes = new int[GRead.totalNumberOfLevels[GState.chapterNum-1],4];

		qImageSpriteList = null;
		// Each dictionary is rebuilt together with its sprite array, because each value is an
		// index into the array loaded just after it.
		qImageDict = new Dictionary< QImageTuple, int>();
		qImageSpriteList = Resources.LoadAll<Sprite>("Question images/"+GState.chapterNum+"/");
		for(int i = 0, sz = qImageSpriteList.Length; i < sz; i++){ 
			string spriteName = qImageSpriteList[i].name;
			// Sprite names are dot-separated numbers, and the first part is not used: "13.15.2"
			// maps to level 15, question 2. A name with fewer parts or a non-numeric part throws.
			// Dictionary.Add also throws if a second sprite has the same level and question.
			string[] parts = spriteName.Split(new [] { '.' });
			int level = Convert.ToInt32(parts[1]);//13.15.2
			int question = Convert.ToInt32(parts[2]);//13.15.2
			qImageDict.Add(new QImageTuple(level,question), i);
		}// for
		
		qImageOnlySpriteList = null;
		qImageOnlyDict = new Dictionary< QImageTriple, int>();
		qImageOnlySpriteList = Resources.LoadAll<Sprite>("Question only images/"+GState.chapterNum+"/"); 
		for(int i = 0, sz = qImageOnlySpriteList.Length; i < sz; i++){ 
			string spriteName = qImageOnlySpriteList[i].name;
			string[] parts = spriteName.Split(new [] { '.' });
			int level = Convert.ToInt32(parts[1]);//13.15.2
			int question = Convert.ToInt32(parts[2]);//13.15.2
			int row = Convert.ToInt32(parts[3]);//13.15.2
			qImageOnlyDict.Add(new QImageTriple(level,question,row), i);
		}// for
		
		solutionSpriteList = null;
		solutionDict = new Dictionary< QImageTriple, int>();
		// Same naming as the question-only images. Level, question and row together must be unique
		// within a chapter.
		solutionSpriteList = Resources.LoadAll<Sprite>("Solution images/"+GState.chapterNum+"/"); 
		Debug.Log("Gsave -- SolutionImages Loaded = "+solutionSpriteList.Length);
		for(int i = 0, sz = solutionSpriteList.Length; i < sz; i++){ 
			string spriteName = solutionSpriteList[i].name;
			string[] parts = spriteName.Split(new [] { '.' });
			int level = Convert.ToInt32(parts[1]);//13.15.2
			int question = Convert.ToInt32(parts[2]);//13.15.2
			int row = Convert.ToInt32(parts[3]);//13.15.2
			solutionDict.Add(new QImageTriple(level,question,row), i);
		}// for
	}//init()
	
	/**
	 * There are two GameObjects which save the snapshots of the LevelScene. 
	 * All LevelScenes are destroyed when the user has played the game once. Also, new LevelScenes are created and destroyed when the user switches between Question Details and LevelScene.
	 * To keep the snapshot saved carefully, we have GameObjects and script always alive in the Start screen, which save the snapshots.
	 * To reinstatiate their values, we have script running, this is the script.
	 */
	public static List<string> savedAttemptData = new List<string> ();
	public static List<string> savedTreasureData = new List<string> ();
	/// <summary>
	/// Snapshot keys are 1-based, from "attemptSnapshot1" up to the stored count. A count that was
	/// never stored reads as 0 and leaves the list empty. Both lists are replaced here, never
	/// appended to.
	/// </summary>
	public static void LoadSnapshots(){
		savedAttemptData = new List<string>();
		// Load saved snapshots (saved in SaveSnapshots.cs)
		int numSavedSnapshots = PlayerPrefs.GetInt("numAttemptSnapshots");
		Debug.Log("-- LoadSnapshots numSavedSnapshots="+numSavedSnapshots);
		for(int i = 1; i <= numSavedSnapshots; i++){
			string tempsnapshot = PlayerPrefs.GetString("attemptSnapshot"+i);
			Debug.Log("-- Snapshot["+i+"] = "+tempsnapshot);
			savedAttemptData.Add(tempsnapshot);
		}
	
		savedTreasureData = new List<string>();
		// Load saved snapshots (saved in SaveSnapshots.cs)
		int numTreasureSavedSnapshots = PlayerPrefs.GetInt("numTreasureAttemptSnapshots");
		Debug.Log("-- LoadSnapshots numTreasureAttemptSnapshots="+numTreasureSavedSnapshots);
		for(int i = 1; i <= numTreasureSavedSnapshots; i++){
			string tempsnapshot = PlayerPrefs.GetString("treasureAttemptSnapshot"+i);
			Debug.Log("-- Treasure Snapshot["+i+"] = "+tempsnapshot);
			savedTreasureData.Add(tempsnapshot);
		}
	}//LoadSnapshots()

	/**
	 * Save the user's profile details, in PlayerPrefs method. The user is marked as registered.
	 */
	public static void savePlayerNguiData(){
		// bRegistered is always stored as 1, whatever the field holds, and the field itself is not
		// changed. Several keys ("DOB", "School", "Grade", "Section", "refCode") differ from the
		// field names and must stay in step with readPlayerNguiData.
		PlayerPrefs.SetString("pName", pName);
		PlayerPrefs.SetString("pMobile", pMobile);
		PlayerPrefs.SetString("pParentsMobile", pParentsMobile);
		PlayerPrefs.SetString("pEmail", pEmail);
		PlayerPrefs.SetString("pLicense", pLicense);
		PlayerPrefs.SetString("pUserCountryCode", pUserCountryCode);
		PlayerPrefs.SetString("pParentCountryCode", pParentCountryCode);
		PlayerPrefs.SetInt("bRegistered", 1);
		PlayerPrefs.SetInt("profileComplete", profileComplete);
		PlayerPrefs.SetInt("age", age);
		PlayerPrefs.SetString("DOB", dob);
		PlayerPrefs.SetString("School", pSchool);
		PlayerPrefs.SetString("Grade", pGrade);
		PlayerPrefs.SetString("Section", pSection);
		PlayerPrefs.SetString("refCode", myRefCode);
		PlayerPrefs.Save();
	}//savePlayerNguiData()

	/**
	 * Load the user's profile details, in PlayerPrefs method.
	 */
	public static void readPlayerNguiData(){
		// Keys that were never written read back as empty strings and 0, so a user who never saved
		// a profile gets bRegistered 0.
		pName = PlayerPrefs.GetString("pName");
		pMobile = PlayerPrefs.GetString("pMobile");
		pParentsMobile = PlayerPrefs.GetString("pParentsMobile");
		pEmail = PlayerPrefs.GetString("pEmail");
		pLicense = PlayerPrefs.GetString("pLicense");
		pUserCountryCode = PlayerPrefs.GetString("pUserCountryCode");
		pParentCountryCode = PlayerPrefs.GetString("pParentCountryCode");
		bRegistered = PlayerPrefs.GetInt("bRegistered");
		profileComplete = PlayerPrefs.GetInt("profileComplete");
		age = PlayerPrefs.GetInt("age");
		dob = PlayerPrefs.GetString("DOB");
		pSchool = PlayerPrefs.GetString("School");
		pGrade = PlayerPrefs.GetString("Grade");
		pSection = PlayerPrefs.GetString("Section");
		myRefCode = PlayerPrefs.GetString("refCode");
	}//readPlayerNguiData()

	/**
	 * Names of the concept slides.
	 */
	public static List<string> conceptSlideNames = new List<string>();
	
	/**
	 * Names of the audio slides.
	 */
	public static List<string> audioSlideNames = new List<string>();

	/**
	 * powerupsActive has the array list which has the powerups, which have been selected in Treasure Details screen.
	 */
	public static int[] powerupsActive = new int[8];
	
	/**
	 * When the user receieves various achievements by playing certain achievements, those are symbolized using achievementsUnlocked.
	 * achievementsUnlocked is filled as soon as the user achieves anything, so that the achievements list can be updated accordingly.
	 */
	public static Dictionary<string, bool> achievementsUnlocked = new Dictionary<string, bool>();

	/**
	 * If the user has played in any chapter, then that chapter number is added in chaptersPlayed. 
	 * The list looks like -	[1x,2x,3x,5x]
	 */
	public static List<int> chaptersPlayed = new List<int>();

	/**
	 * If the user has played in any chapter and has completed the chapter, the chapter number is added in seasonsCompleted. 
	 * The list looks like -	[1x,2x,3x,5x]
	 */
	public static List<int> seasonsCompleted = new List<int>();
	
	/**
	 * Load the user's played chapters, in PlayerPrefs method.
	 * Chapters are added in order during gameplay
	 */
	public static void loadChaptersPlayed(){
		// Keys are 1-based. A slot that reads as -1 (never written) is skipped, so the list can
		// come out shorter than the stored count.
		chaptersPlayed = new List<int>();
		int chPlayed = PlayerPrefs.GetInt("numChaptersPlayed", 0);
		if(chPlayed > 0){
			for(int i = 0; i < chPlayed; i++){
				int chNumPlayed = PlayerPrefs.GetInt("chaptersPlayed"+(i+1), -1);
				if(chNumPlayed != -1){
					chaptersPlayed.Add(chNumPlayed);
				}//if
			}
		}
	}//loadChaptersPlayed()
	
	/**
	 * Save the user's played chapters, in PlayerPrefs method.
	 * Chapters are added in order during gameplay
	 */
	public static void saveChaptersPlayed(){
		// Keys past the new count are left in place. They are never read, because loading stops at
		// numChaptersPlayed.
		int totalChapters = chaptersPlayed.Count;
		PlayerPrefs.SetInt("numChaptersPlayed", totalChapters);
		for(int i = 0; i < totalChapters; i++){
			PlayerPrefs.SetInt("chaptersPlayed"+(i+1), chaptersPlayed[i]);
		}
		PlayerPrefs.Save();
	}//saveChaptersPlayed()
	
	/**
	 * Load all the user's completed chapters, started most recently.
	 * Chapters are added in reverse order during gameplay
	 */
	public static void loadSeasonsCompleted(){
		// Same layout as chaptersPlayed: 1-based keys, with -1 slots skipped.
		seasonsCompleted = new List<int>();
		int chCompleted = PlayerPrefs.GetInt("numSeasonsCompleted", 0);
		if(chCompleted > 0){
			for(int i = 0; i < chCompleted; i++){
				int chNumFinished = PlayerPrefs.GetInt("seasonsCompleted"+(i+1), -1);
				if(chNumFinished != -1){
					seasonsCompleted.Add(chNumFinished);
				}//if
			}
		}
	}//loadSeasonsCompleted()
	
	
	/**
	 * Saves the user's season (chapter) that has been completed, in PlayerPrefs method.
	 * Chapters are added in reverse order during gameplay
	 */
	public static void saveSeasonsCompleted(){
		int totalSeasons = seasonsCompleted.Count;
		PlayerPrefs.SetInt("numSeasonsCompleted", totalSeasons);
		for(int i = 0; i < totalSeasons; i++){
			PlayerPrefs.SetInt("seasonsCompleted"+(i+1), seasonsCompleted[i]);
		}
		PlayerPrefs.Save();
	}//saveSeasonsCompleted()
	
	/**
	 * Saves the user'd data, in PlayerPrefs method. In this method, the data is for each skill from which the user is exiting the gameplay.
	 * 
	 * It takes input of the skill value that has to be saved, and whether the current island also needs to be saved.
	 */
	public static void saveSkillData(int skillValue, bool save){
		// Keys append the chapter and the skill as plain digits, so chapter 2, skill 3 gives
		// "skillState23". skillValue is 1-based and must not exceed the level count that init
		// used.
		PlayerPrefs.SetInt("skillState"+GState.chapterNum+skillValue, skillState[skillValue-1]);
		PlayerPrefs.SetInt("levelHearts"+GState.chapterNum+skillValue, levelHearts[skillValue-1]);
		PlayerPrefs.SetInt("levelSkillScore"+GState.chapterNum+skillValue, levelSkillScore[skillValue-1]);
		PlayerPrefs.SetInt("levelHeartScore"+GState.chapterNum+skillValue, levelHeartScore[skillValue-1]);
		PlayerPrefs.SetInt("levelTPQ"+GState.chapterNum+skillValue, levelTPQ[skillValue-1]);
		PlayerPrefs.SetInt("levelTotalScore"+GState.chapterNum+skillValue, levelTotalScore[skillValue-1]);
		PlayerPrefs.SetInt("levelHighscore"+GState.chapterNum+skillValue, levelHighscore[skillValue-1]);
		if(save){
			// The island is stored per chapter, and only when the caller passes true.
			PlayerPrefs.SetInt("currentIslandNum"+GState.chapterNum, GState.currentIslandNum);
		}
		for(int i=0 ; i < 4 ; i++){
			// One key per note column: chapter 2, skill 3, column 1 is "notes231".
			PlayerPrefs.SetInt("notes"+GState.chapterNum+skillValue+i, notes[skillValue-1, i]);
		}
		PlayerPrefs.SetInt("levelQAttempted"+GState.chapterNum+skillValue, levelQAttempted[skillValue-1]);
		PlayerPrefs.Save();
	}//saveSkillData()
	
	/**
	 * Saves the note of a single question of a skill, in PlayerPrefs method.
	 */
	public static void saveNoteData(int skillValue, int questionNum, int rightWrongOrIgnore){
		//0 - right 1 - wrong -1 - ignore
		PlayerPrefs.SetInt("notes"+GState.chapterNum+skillValue+questionNum, rightWrongOrIgnore);
		// Only the stored value changes here. The notes array keeps its value until loadSkillData
		// reads it back, and only questionNum 0 to 3 lands in a slot that loadSkillData reads.
		PlayerPrefs.Save();
	}//saveNoteData()
	
	/**
	 * Loads the user'd data, in PlayerPrefs method.
	 * It takes input of the skill value that has to be loaded.
	 */
	public static void loadSkillData(int skillValue){
		// Keys that were never saved read as 0. For notes, 0 is the value meaning right, whereas
		// resetSkillData writes -1.
		skillState[skillValue-1] = PlayerPrefs.GetInt("skillState"+GState.chapterNum+skillValue);
		levelHearts[skillValue-1] = PlayerPrefs.GetInt("levelHearts"+GState.chapterNum+skillValue);
		levelSkillScore[skillValue-1] = PlayerPrefs.GetInt("levelSkillScore"+GState.chapterNum+skillValue);
		levelHeartScore[skillValue-1] = PlayerPrefs.GetInt("levelHeartScore"+GState.chapterNum+skillValue);
		levelTPQ[skillValue-1] = PlayerPrefs.GetInt("levelTPQ"+GState.chapterNum+skillValue);
		levelTotalScore[skillValue-1] = PlayerPrefs.GetInt("levelTotalScore"+GState.chapterNum+skillValue);
		levelHighscore[skillValue-1] = PlayerPrefs.GetInt("levelHighscore"+GState.chapterNum+skillValue);
		for(int i=0 ; i < 4 ; i++){
			notes[skillValue-1, i] = PlayerPrefs.GetInt("notes"+GState.chapterNum+skillValue+i);
		}
		levelQAttempted[skillValue-1] = PlayerPrefs.GetInt("levelQAttempted"+GState.chapterNum+skillValue);
	}//loadSkillData()
	
	/**
	 * Resets the user'd data, in PlayerPrefs method.
	 * It takes input of the skill value whose data has to be reset.
	 */
	public static void resetSkillData(int skillValue){
		// Only stored values change; the in-memory arrays keep their values until loadSkillData
		// runs. There is no PlayerPrefs.Save call here, so the writes reach disk at the next save.
		// Notes go to -1 (ignore), every other field goes to 0, and currentIslandNum is kept.
		PlayerPrefs.SetInt("skillState"+GState.chapterNum+skillValue, 0);
		PlayerPrefs.SetInt("levelHearts"+GState.chapterNum+skillValue, 0);
		PlayerPrefs.SetInt("levelSkillScore"+GState.chapterNum+skillValue, 0);
		PlayerPrefs.SetInt("levelHeartScore"+GState.chapterNum+skillValue, 0);
		PlayerPrefs.SetInt("levelTPQ"+GState.chapterNum+skillValue, 0);
		PlayerPrefs.SetInt("levelTotalScore"+GState.chapterNum+skillValue, 0);
		PlayerPrefs.SetInt("levelHighscore"+GState.chapterNum+skillValue, 0);
		for(int i=0 ; i < 4 ; i++){
			PlayerPrefs.SetInt("notes"+GState.chapterNum+skillValue+i, -1);
		}
		PlayerPrefs.SetInt("levelQAttempted"+GState.chapterNum+skillValue, 0);
	}
	
	/**
	 * Reset all of the data except which skills have been done. The meaning of that is - If the user has gotten 3 stars in 3040, then they will have 3040 still done, 
	 * but on Island 3, none of the stars (black, yellow, red) will be related to user's previous attempt. 1) Points will become 0, 2) There won't be any star to show, or lock/unlock next skill. 
	 * 		You will still see that both Island 3 and 3040 have been completed, since it was 100%.
	 * This will ESPECIALLY BE BENIFICIAL FOR THE USER IF he did not create his profile before, and now he's going to create his profile, and then he does not get connected with teacher, immediately 
	 * because of his wrong date of birth or something, and then he's having fun playing the game, but does not realize that his entries are not considered by teacher, even though it is a registered
	 * user. He will have luck marching on.
	 */
	public static void resetGlobalData(){
		// Most keys are per chapter, but rateTheApp and swords are shared by all chapters, so
		// resetting one chapter clears those two for every chapter. The static fields are not
		// touched; loadGlobalData brings them back in line with storage.
		PlayerPrefs.SetInt("treasureCoins"+GState.chapterNum, 0);
		PlayerPrefs.SetInt("scholarship"+GState.chapterNum, 0);
		PlayerPrefs.SetInt("b50Sent"+GState.chapterNum, 0);
		PlayerPrefs.SetInt("b100Sent"+GState.chapterNum, 0);
		PlayerPrefs.SetInt("cached50Pending"+GState.chapterNum, 0);
		PlayerPrefs.SetInt("cached100Pending"+GState.chapterNum, 0);
		PlayerPrefs.SetString("smsText50"+GState.chapterNum, string.Empty);
		PlayerPrefs.SetString("smsText100"+GState.chapterNum, string.Empty);
		PlayerPrefs.SetInt("bTreasurePlayed"+GState.chapterNum, 0);
		PlayerPrefs.SetInt("rateTheApp", 0);
		PlayerPrefs.SetInt("swords", 0);
	}
	
	/**
	 * Load all of the user's powerups activation details.
	 */
	public static void loadGlobalData(){
		// Keys that were never written read as 0 or as empty strings.
		treasureCoins = PlayerPrefs.GetInt("treasureCoins"+GState.chapterNum);
		scholarship = PlayerPrefs.GetInt("scholarship"+GState.chapterNum);
		b100Sent = PlayerPrefs.GetInt("b100Sent"+GState.chapterNum);
		b50Sent = PlayerPrefs.GetInt("b50Sent"+GState.chapterNum);
		cached50Pending = PlayerPrefs.GetInt("cached50Pending"+GState.chapterNum);
		cached100Pending = PlayerPrefs.GetInt("cached100Pending"+GState.chapterNum);
		smsText50 = PlayerPrefs.GetString("smsText50"+GState.chapterNum);
		smsText100 = PlayerPrefs.GetString("smsText100"+GState.chapterNum);
		
		// Rating and swords are read without the chapter suffix, matching how saveRating and
		// saveSwords write them.
		rateNum = PlayerPrefs.GetInt("rateTheApp");
		
		swords = PlayerPrefs.GetInt("swords");
		
		getGameAudioMusic();
	}//loadGlobalData()
	
	/**
	 * Save the game Music value (background music in gameplay).
	 */
	public static void setGameMusic(int gameMusic){
		PlayerPrefs.SetInt("gameMusic", gameMusic);
		PlayerPrefs.Save();
	}
	
	/**
	 * Save the slide Audio value (the audio that plays in concept slide).
	 */
	public static void setSlideAudio (int slideAudio){
		PlayerPrefs.SetInt("slideAudio", slideAudio);
		PlayerPrefs.Save();
	}
	
	/**
	 * Save the game Audio value (all sounds played during gameplay).
	 */
	public static void setGameAudio(int gameAudio){
		PlayerPrefs.SetInt("gameAudio", gameAudio);
		PlayerPrefs.Save();
	}
	
	/**
	 * Load game audio, music and slide sound.
	 */
	public static void getGameAudioMusic (){
		// The default of 1 keeps every sound on for a fresh install. Any stored value other than 0
		// counts as on.
		GState.gameMusic = PlayerPrefs.GetInt("gameMusic", 1) == 0 ? false : true;
		GState.gameSound = PlayerPrefs.GetInt("gameAudio", 1) == 0 ? false : true;
		GState.slideSound = PlayerPrefs.GetInt("slideAudio", 1) == 0 ? false : true;
	}
	
	/// <summary>
	/// The key is "oldScores" + chapter + level index + slot. The level index here is 0-based,
	/// unlike the 1-based skill keys, so chapter 1, index 2, slot 4 is "oldScores124". oldScores
	/// must already be sized for this chapter.
	/// </summary>
	public static void savePreviousScores(){Debug.Log("[save]PreviousScores");
		for(int i=0; i < GRead.totalNumberOfLevels[GState.chapterNum-1]; i++){
			for(int j=0; j < 5; j++){
				PlayerPrefs.SetInt("oldScores"+GState.chapterNum.ToString()+i+j, oldScores[i,j]);
				PlayerPrefs.SetInt("oldSpeeds"+GState.chapterNum.ToString()+i+j, oldSpeeds[i,j]);
			}
		}
		PlayerPrefs.Save();
	}//savePreviousScores()

	public static void loadPreviousScores(){Debug.Log("--[load]PreviousScores");
		// The arrays are reallocated first so that they match the current chapter's level count
		// before filling. Keys that were never saved read as 0.
		oldScores= new int[GRead.totalNumberOfLevels[GState.chapterNum-1],5];
		oldSpeeds = new int[GRead.totalNumberOfLevels[GState.chapterNum-1],5];
		for(int i=0; i < GRead.totalNumberOfLevels[GState.chapterNum-1]; i++){
			for(int j=0; j < 5; j++){
				oldScores[i,j] = PlayerPrefs.GetInt("oldScores"+GState.chapterNum+i+j);
				oldSpeeds[i,j] = PlayerPrefs.GetInt("oldSpeeds"+GState.chapterNum+i+j);
			}
		}
	}//loadPreviousScores()

	public static void updatePreviousScores(){Debug.Log("--[update]PreviousScores");
		// Slot 4 holds the newest attempt and slot 0 the oldest, so [a,b,c,d,e] becomes
		// [b,c,d,e,new]. levelNum is 1-based, and levelTotalScore and levelTPQ must already hold
		// this attempt's values. Only memory changes here; savePreviousScores persists the result.
		int i= GState.levelNum - 1;
		for(int j=0; j < 4; j++){
			oldScores[i,j] = oldScores[i, j+1];
			oldSpeeds[i,j] = oldSpeeds[i, j+1];
		}
		oldScores[i,4] = levelTotalScore[i];
		oldSpeeds[i,4] = levelTPQ[i];
	}//updatePreviousScores()

	/**
	 * Load user's purchased powerups.
	 */
	public static void loadPowerupValues(){
		// Fills the array in place, so it must already hold 8 slots, as init sets up.
		for(int i = 0; i < 8; i++){
			powerupsActive[i] = PlayerPrefs.GetInt("powerup"+GState.chapterNum+i);
		}
	}
	
	/**
	 * Save the user's active powerups.
	 */
	public static void savePowerupValues(){
		for(int i = 0; i < 8; i++){
			PlayerPrefs.SetInt("powerup"+GState.chapterNum+i, powerupsActive[i]);
		}
		PlayerPrefs.Save();
	}
	
	/**
	 * Save the value of whether the user has liked the app, opened the Google Play Store Link to rate the app, or user has not pressed any of the buttons to start with.
	 */
	public static void saveRating(){
		PlayerPrefs.SetInt("rateTheApp", rateNum);
		PlayerPrefs.Save();
	}
	
	/**
	 * Load the value of whether the user has liked the app, opened the Google Play Store Link to rate the app, or user has not pressed any of the buttons to start with.
	 */
	public static int loadRating(){
		rateNum = PlayerPrefs.GetInt("rateTheApp");
		return rateNum;
	}
	
	/**
	 * Save the user's number of swords.
	 */
	public static void saveSwords(){
		PlayerPrefs.SetInt("swords", swords);
		PlayerPrefs.Save();
	}
	
	/**
	 * Save the user's referral code.
	 */
	public static void saveRefCode(){
		PlayerPrefs.SetString("refCode", myRefCode);
		PlayerPrefs.Save();
	}
	
	/**
	 * On a paid level, when the user purchases a sword, we save its value.
	 */
	public static void saveUsedLCForSwords(int value){
		PlayerPrefs.SetInt("LCAfterPurchasingSwords", value);
		PlayerPrefs.Save();
	}
	
	/**
	 * On a paid level, when the user purchases a sword, we load its value.
	 */
	public static int getUsedLCForSwords(){
		return PlayerPrefs.GetInt("LCAfterPurchasingSwords");
	}
	
	public static int getPromoLC(){
		return PlayerPrefs.GetInt("PromoLC");
	}
	
	public static void savePromoLC(int val){
		PlayerPrefs.SetInt("PromoLC", val);
		PlayerPrefs.Save();
	}
	
	/**
	 * While buying a paid item on a paid level, you may buy it through sword also. This is to save how many swords have you used to buy such items.
	 */
	public static void saveSwordsDeductedThruLC(int value){
		PlayerPrefs.SetInt("LCSwords", value);
		PlayerPrefs.Save();
	}//saveSwordsDeductedThruLC
	
	/**
	 * While buying a paid item on a paid level, you may buy it through sword also. This is to load how many swords have you used to buy such items.
	 */
	public static int getSwordsDeductedThruLC(){
		return PlayerPrefs.GetInt("LCSwords");
	}
	
	public static void setTimesChapterPlayed(int value){
		PlayerPrefs.SetInt("chapterStarted", value);
		PlayerPrefs.Save();
	}
	
	public static int getTimesChapterPlayed(){
		return PlayerPrefs.GetInt("chapterStarted");
	}
	
	/**
	 * Save the user's profile complete state
	 */
	public static void saveProfileComplete(){
		PlayerPrefs.SetInt("profileComplete", profileComplete);
		PlayerPrefs.Save();
	}
	
	/**
	 * Load all the user's achievements details.
	 */
	public static void loadAchievements(){
		achievementsUnlocked = new Dictionary<string, bool>();
		// Keys are 1-based, starting at "achUnlocked1". Empty names are skipped, and a name stored
		// twice makes Dictionary.Add throw.
		int numAchieventsUnlocked = PlayerPrefs.GetInt("numAchieventsUnlocked");
		if(numAchieventsUnlocked > 0){
			for(int i = 0; i < numAchieventsUnlocked; i++){
				string ach1 = PlayerPrefs.GetString("achUnlocked"+(i+1));
				if(!string.IsNullOrEmpty(ach1)){
					achievementsUnlocked.Add(ach1, true);
				}
			}
		}
	}
	
	/**
	 * Save all the user's achievements details.
	 */
	public static void saveAchievements(){
		// Writes only when the dictionary has grown past the stored count, and then rewrites every
		// name from index 1. A dictionary that has shrunk leaves storage unchanged. There is no
		// PlayerPrefs.Save call here.
		int numAchieventsUnlocked = PlayerPrefs.GetInt("numAchieventsUnlocked");
		if(achievementsUnlocked.Count > numAchieventsUnlocked){
			numAchieventsUnlocked = achievementsUnlocked.Count;
			PlayerPrefs.SetInt("numAchieventsUnlocked", numAchieventsUnlocked);
			int achIndex = 0;
			foreach(string key in achievementsUnlocked.Keys){
				PlayerPrefs.SetString("achUnlocked"+(achIndex+1), key);
				achIndex++;
			}
		}
	}
}//class
