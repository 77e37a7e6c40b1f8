/*
 * Runs one treasure round of ten true/false questions for the current chapter, then shows the
 * rewards and syncs the results. Start builds the question set and shows the hint screen. Update
 * polls the shared GState flags that other code sets when the player answers or the timer runs
 * out, and each result advances col, records the answer and schedules the next question or the
 * game-over screen. At the end winScreenUpdate computes coins and scholarship, stores them in
 * PlayerPrefs and posts to the server. A server attempt ID from SendStartAttempt ties the
 * per-question and finish posts together, and an unfinished result is saved locally as a JSON
 * snapshot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using GooglePlayGames;
using LitJson;

public class A5_TreasureController : MonoBehaviour
{
	// Question Data
	int i;
	/// <summary>
	/// Number of questions resolved so far. It is incremented before each result handler, so col-1
	/// indexes the question just answered and col indexes the next one to show.
	/// </summary>
	int col;

	/// <summary>
	/// Four parallel lists filled by generateQuestionList, where entry k of each belongs to
	/// question k.
	/// </summary>
	List<string> questions;
	List<string> answers;
	List<string> solutions;
    List<string> questionIDs;

    // User Interface
    public GameObject questionScreen;
    public GameObject scrollScore;
    public GameObject winScreen;

    public Sprite wonMarker;
    public Sprite lostMarker;
    public GameObject[] questionMarkers;
    public Sprite nCorrectSprite;
    public UI2DSprite[] nSprite;
    public UILabel[] nSerialNums;
    public UILabel[] nScholarshipValues;

    public UICenterOnChild childCenter;

    public TextMesh questionTextMesh;
    public TextMesh scoreTextMesh;
    public AudioClip qRightSound;
    public AudioClip qWrongSound;

    /// <summary>
    /// Coin ladder indexed by the count of earlier correct answers. The score is therefore 100
    /// times the number of correct answers, e.g. the fourth correct answer sets it to 400.
    /// </summary>
    int[] coinListUpdate = {100, 200, 300, 400, 500, 600, 700, 800, 900, 1000};
	int scoreCoins;
	int correctAns;
	int fCoins;
	int fScholarship;

    public TextMesh rupeeText;
    public TextMesh coinText;

    public TextMesh[] top10NameText;
	public TextMesh[] top10CoinText;
	public TextMesh globalRankText;
	public TextMesh classRankText;
	public TextMesh extraRankText;
	public TextMesh extraNameText;
	public TextMesh extraCoinText;
	public GameObject extraRow;
	public GameObject yellowRow;
	public TextMesh rankRupeeText;
	public TextMesh rankCoinText;
    public GameObject errorBox;
    public TextMesh errorText;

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
	public GameObject revBackBtn;

    /// <summary>
    /// Per-question results for the review screen: whether the player was right, and "True",
    /// "False" or "-" for a timeout.
    /// </summary>
    public bool[] bGotRight;
    public string[] myAnswers;

	/// <summary>
	/// Review record per question: "question@answer@solution@" from playButtonPressed, with the
	/// player's answer appended when it is resolved, then saved by gameOver.
	/// </summary>
	string[] revS = new string[10];
	/// <summary>
	/// "Y" or "N" flag sent to the server by updateSuperBrainiac.
	/// </summary>
	string isSuper = "N";

    public GameObject superBrainiacPopup;
    public GameObject superCloseBtn;
    public GameObject gPlusSuperBtn;
	public TextMesh targetKC;
	public TextMesh remainingKC;
    public GameObject blackBackDrop;
    public GameObject superBrainiacPage;
    public GameObject superBrainiacButton;
    public GameObject moneyEarnedBox;

    /// <summary>
    /// Server ID for this round. It stays empty until the attempt_treasure_level response sets it,
    /// and later posts send whatever value it holds.
    /// </summary>
    string treasureAttemptID;
    int wrongAnswers;
    /// <summary>
    /// Hours and minutes text built by SendMail and reused in the SMS text once the mail request
    /// succeeds.
    /// </summary>
    string timeTaken;

	void Start()
	{
        treasureAttemptID = string.Empty;

        // Resets the round: counters, shared answer and touch state, and a fresh per-question
        // result list that SaveSnapshot later serializes.
        GState.sendAnalytic("SceneNavigation", "SceneName", "s5_TreasureScene");

		i = 0;
		col = 0;

		scoreCoins = 0;
		scoreTextMesh.text = "0";
		correctAns = 0;
        wrongAnswers = 0;

		GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
		GState.tfTouchState = GState.eTouchTrueFalse.TOUCHABLE;
		GState.LevelState = GState.eLevelState.HINTSCREEN;
		GState.levelQuestionData = new List<QuestionData>();

		// The question list must exist before getNextQuestion reads questions[col] with col at 0.
		generateQuestionList();
		getNextQuestion();

		// Highlights the first rung of the ladder; answeredRight lights each later rung.
		nSprite[0].sprite2D = nCorrectSprite;
		nSerialNums[0].color = new Color(1, 1, 1);
		nScholarshipValues[0].color = new Color(1, 1, 1);
		// Moves the camera to the hint screen position; playButtonPressed moves it to x 0 for the
		// game screen.
		Camera.main.transform.position = new Vector3(-20, 0, -10);

		bGotRight = new bool[10];
		myAnswers = new string[10];

		// Adds up the scholarships stored for all chapters and counts chapters whose treasure was
		// played (flag value 2). The cutoff table is indexed by that count. Since
		// playButtonPressed sets the flag only later, this chapter counts only if it was played
		// before.
		int sum = 0;
		int played = 0;
		for(i=1;i<=GRead.numberOfChapters;i++)
		{
			sum += PlayerPrefs.GetInt("treasureScholarship"+i.ToString());
			if(PlayerPrefs.GetInt("bTreasurePlayed"+i.ToString())==2)
			{played++;}
		}

		if(PlayerPrefs.GetInt("isSuperBrainiac")==1)
		{
			superBrainiacPage.SetActive(false);
		}
		Debug.Log(">> getInt isSuperBrainiac"+PlayerPrefs.GetInt("isSuperBrainiac"));

		int currentLC = GSave.getUsedLCForSwords()-GRead.currencyForSword;
		targetKC.text = GRead.cutOffKnowledgeCurrency[played].ToString();
		remainingKC.text = (GRead.cutOffKnowledgeCurrency[played]-sum).ToString();

	}

	void Update()
	{
		// Runs every frame, so each answer is handled in the frame after the answer flag is set.
		checkIfAnsweredRight ();
		
		// The TOUCHABLE check lets the timeout fire once: setting NOTTOUCHABLE blocks repeats
		// until nextQ makes the board touchable again.
		if(GState.timeState==GState.eTimer.TIMEUP && GState.tfTouchState==GState.eTouchTrueFalse.TOUCHABLE)
		{
			GState.tfTouchState = GState.eTouchTrueFalse.NOTTOUCHABLE;
			col += 1;
			timeOver();
		}
	}

	void checkIfAnsweredRight()
	{
		// Resets the flag to IDLE before handling, so one answer is counted once and not again on
		// the next frame.
		if(GState.answeredCorrectOrWrong==GState.eCorrectWrong.CORRECT)
		{
			GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
			col += 1;
			answeredRight();
		}
		
		if(GState.answeredCorrectOrWrong==GState.eCorrectWrong.WRONG)
		{
			GState.answeredCorrectOrWrong = GState.eCorrectWrong.IDLE;
			col += 1;
			answeredWrong();
		}
	}

	/// <summary>
	/// Handles a correct answer: plays the sound, raises the score, lights the next ladder rung,
	/// marks the question, then schedules the next question or the end, and logs the result locally
	/// and to the server.
	/// </summary>
	void answeredRight()
	{
		if(GState.gameSound)
		{GetComponent<AudioSource>().PlayOneShot(qRightSound);}

		// Read before correctAns is incremented, so the first correct answer gives
		// coinListUpdate[0] = 100.
		scoreCoins = coinListUpdate[correctAns];

		bGotRight[col-1] = true;

		correctAns += 1;
		revS[col-1] += GState.tfTouchState==GState.eTouchTrueFalse.TRUE? "True":"False";
		myAnswers[col-1] = GState.tfTouchState==GState.eTouchTrueFalse.TRUE? "True":"False";

        // After the increment, correctAns indexes the next rung to light; after the tenth correct
        // answer the highlight is skipped.
        if(correctAns<10)
		{
			nSprite[correctAns].sprite2D = nCorrectSprite;
			nSerialNums[correctAns].color = new Color(1, 1, 1);
			nScholarshipValues[correctAns].color = new Color(1, 1, 1);
            childCenter.CenterOn(nSprite[correctAns].gameObject.transform);
		}
		questionMarkers[col-1].GetComponent<SpriteRenderer>().sprite = wonMarker;

		scoreTextMesh.text = scoreCoins.ToString();

		if(col==10)
		{
			Debug.Log("Done here");
			StartCoroutine(gameOver(1.0f));
		}

		if(col<10)
		{StartCoroutine(nextQ(1.0f));}

        // Result code 1 means correct; answeredWrong uses -1 and timeOver uses 0. Time spent is 20
        // minus the seconds left, e.g. 14 seconds left gives 6.
        string questionID = questionIDs[col - 1];
        int result = 1;
        int time = 20 - GState.timeLeft;

        QuestionData thisQuestionData = new QuestionData(); 
        thisQuestionData.questionID = questionID;
        thisQuestionData.result = result;
        thisQuestionData.time = time;
        GState.levelQuestionData.Add(thisQuestionData);

        SendAttemptQuestion(questionID, result, time);
    }

	/// <summary>
	/// Handles a wrong answer the same way as answeredRight but leaves the score and ladder
	/// unchanged and counts the miss.
	/// </summary>
	void answeredWrong()
	{
		revS[col-1] += GState.tfTouchState==GState.eTouchTrueFalse.TRUE? "True":"False";
		myAnswers[col-1] = GState.tfTouchState==GState.eTouchTrueFalse.TRUE? "True":"False";

		bGotRight[col-1] = false;

		if(GState.gameSound)
		{GetComponent<AudioSource>().PlayOneShot(qWrongSound);}

		if(col==10)
		{
			Debug.Log("Done here");
			StartCoroutine(gameOver(1.0f));
		}

		questionMarkers[col-1].GetComponent<SpriteRenderer>().sprite = lostMarker;

		if(col<10)
		{StartCoroutine(nextQ(1.0f));}

        string questionID = questionIDs[col - 1];
        int result = -1;
        int time = 20 - GState.timeLeft;

        QuestionData thisQuestionData = new QuestionData(); 
        thisQuestionData.questionID = questionID;
        thisQuestionData.result = result;
        thisQuestionData.time = time;
        GState.levelQuestionData.Add(thisQuestionData);

        wrongAnswers++;

        // Exact equality unlocks the achievement only on the fifth wrong answer of the round, not
        // on later ones.
        if(wrongAnswers == 5)
        {
            AchievementsManager.UnlockAchievement("<ACHIEVEMENT_ID_MIND_OVER_MATTER>");
        }

        SendAttemptQuestion(questionID, result, time);
    }

	/// <summary>
	/// Handles a timeout: records "-" as the player's answer and result code 0, and otherwise
	/// follows answeredWrong.
	/// </summary>
	void timeOver()
	{
		revS[col-1] += "-";
		myAnswers[col-1] = "-";

		bGotRight[col-1] = false;
		
		if(GState.gameSound)
		{GetComponent<AudioSource>().PlayOneShot(qWrongSound);}

		if(col==10)
		{
			Debug.Log("Done here");
			StartCoroutine(gameOver(1.0f));
		}

		questionMarkers[col-1].GetComponent<SpriteRenderer>().sprite = lostMarker;

		if(col<10)
		{StartCoroutine(nextQ(1.0f));}

        string questionID = questionIDs[col - 1];

        int result = 0;
        int time = 20 - GState.timeLeft;

        QuestionData thisQuestionData = new QuestionData();
        thisQuestionData.questionID = questionID;
        thisQuestionData.result = result;
        thisQuestionData.time = time;
        GState.levelQuestionData.Add(thisQuestionData);

        SendAttemptQuestion(questionID, result, time);
    }

	/// <summary>
	/// Waits so the result feedback shows, then loads question col and tells the timer and question
	/// box (through GState) to reset before allowing input again.
	/// </summary>
	IEnumerator nextQ(float time)
	{
		yield return new WaitForSeconds(time);
		getNextQuestion();
		GState.timeState = GState.eTimer.RESETTIME;
		GState.qBoxState = GState.eQuestionBoxState.CHANGE;
		GState.tfTouchState = GState.eTouchTrueFalse.TOUCHABLE;
	}

	/// <summary>
	/// After the delay, computes rewards and shows the win screen unless the super brainiac popup
	/// was opened by winScreenUpdate. It then saves the completed review strings over the ones
	/// stored at the start.
	/// </summary>
	IEnumerator gameOver(float time)
	{
		yield return new WaitForSeconds(time);
		GState.signInToGooglePlayLeaderboard(GRead.knowledgeLeaderBoard[GState.chapterNum-1]);

		winScreenUpdate();
		rankRupeeText.text = scoreTextMesh.text;
		rankCoinText.text = coinText.text;
        Debug.Log("--C: " + rankCoinText.text);
                
        questionScreen.SetActive(false);

		if(!superBrainiacPopup.activeSelf)
		{winScreen.SetActive(true);}

        if(PlayerPrefs.GetInt("isSuperBrainiac")==1)
        { 
            superBrainiacButton.SetActive(true);  
        }

		for(i= 0; i<10; i++)
		{
			Debug.Log(revS[i]);
		}
        for(i=0;i<10;i++)
		{
			// Keys join the chapter number and the question index, e.g. chapter 3 question 7 gives
			// "Review37".
			PlayerPrefs.SetString("Review"+GState.chapterNum+i, revS[i]);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// For each of the ten slots, picks entry k from list A or B at random; Random.Range with ints
	/// excludes the upper bound, so ix is 0 or 1. Each entry is split on '@' into question, answer,
	/// solution and question ID, in that order.
	/// </summary>
	void generateQuestionList()
	{
		questions = new List<string>();
		answers = new List<string>();
		solutions = new List<string>();
		questionIDs = new List<string>();

		for(int k=0;k<10;k++)
		{
			int ix = Random.Range(0, 2);
			string[] arrStr = new string[0] {};

			if(ix==1)
			{arrStr = G_QuestionBank.treasureListA[k].Split('@');}
			if(ix==0)
			{arrStr = G_QuestionBank.treasureListB[k].Split('@');}
			
			questions.Add (arrStr[0]);
			answers.Add (arrStr[1]);
			solutions.Add (arrStr[2]);
            questionIDs.Add(arrStr[3]);
		}
	}

	void getNextQuestion()
	{
		// Shows question col wrapped to the box and publishes its answer through GState for the
		// code that checks the player's touch.
		questionTextMesh.text = GState.formatTextToBoxSize(questions[col], questionTextMesh, 4);
		GState.currentAnswer = answers[col];
        Debug.Log("--> " + GState.currentAnswer);
	}

	/// <summary>
	/// Starts play: switches to the game screen, starts the timer and marks this chapter's treasure
	/// as played.
	/// </summary>
	public void playButtonPressed()
	{
		GState.LevelState = GState.eLevelState.GAMESCREEN;
		Camera.main.transform.position = new Vector3(0, 0, -10);
		GState.timeState = GState.eTimer.STARTTIME;
		scrollScore.SetActive(true);
		questionScreen.SetActive(true);
        PlayerPrefs.SetInt("bTreasurePlayed" + GState.chapterNum.ToString(), 2);
		Debug.Log("Treasure questions: ");
		// Stores the review strings before any answer, so an interrupted round still has saved
		// review text; gameOver overwrites them with the answers appended.
		for(i=0;i<10;i++)
		{
			revS[i] = questions[i]+"@"+answers[i]+"@"+solutions[i]+"@";
			PlayerPrefs.SetString("Review"+GState.chapterNum+i, revS[i]);
		}
		PlayerPrefs.Save();

        // Requests the server attempt ID that the per-question and finish posts send.
        SendStartAttempt();
    }

	public void backButtonPressed()
	{
        L_LoadingScreen.resetAndLoad();
		Application.LoadLevel("s3_MenuScene");
	}

	public void scholarshipPresssed()
	{
		nextButtonPressed();
	}

	public void reviewButtonPressed()
	{
        moneyEarnedBox.SetActive(false);
        initRevScreen();

		winScreen.SetActive(false);
		reviewScreen.SetActive(true);
		revScreenUpdate();
	}

	public void reviewBackButtonPressed()
	{
        moneyEarnedBox.SetActive(true);
        reviewScreen.SetActive(false);
		winScreen.SetActive(true);
	}

	/// <summary>
	/// Review navigation covers questions 1 to 10: Next hides at 10 and Prev hides at 1, and the
	/// other button is shown again whenever the player moves away from an end.
	/// </summary>
	public void nextRevQuestion()
	{
		currentRevNum += 1;
		if(currentRevNum==10)
		{nextButton.SetActive(false);}
		if(currentRevNum>1)
		{prevButton.SetActive(true);}
		
		revScreenUpdate();
	}

	public void prevRevQuestion()
	{
		currentRevNum -= 1;
		if(currentRevNum==1)
		{prevButton.SetActive(false);}
		if(currentRevNum<10)
		{nextButton.SetActive(true);}
		
		revScreenUpdate();
	}


	/// <summary>
	/// Parses the rank response. Rows with both ranks at 0 are top-ten entries written in order to
	/// the next free text slot. A row with ranks belongs to the player; its ranks are saved per
	/// chapter and decide between the extra row and the highlight bar.
	/// </summary>
	IEnumerator GotoRankScreen(WWW rankRequest)
	{
		Debug.Log("Waiting for RANK request");
		yield return rankRequest;
		Debug.Log("RANK request Complete");

		if(rankRequest.error == null)
		{
			Debug.Log("response: " + rankRequest.text);
			var jsonData = JSONArray.Parse(rankRequest.text);

			var jsonArray = jsonData ["data"] as JSONArray;
			var numRows = jsonArray.Count;
			Debug.Log("RANK -- numRows = " + numRows);

			int ctr = 0;

			for (int i = 0; i < numRows; i++) 
			{
				Top10Row singleRow = new Top10Row ();
				singleRow.name = (string)jsonData ["data"] [i] ["usr_name"];
				singleRow.coins = int.Parse((string)jsonData ["data"] [i] ["coins_earned"]);
				singleRow.classRank = int.Parse((string)jsonData ["data"] [i] ["myclassrank"]);
				singleRow.globalRank = int.Parse((string)jsonData ["data"] [i] ["myglobalrank"]);

				if (singleRow.classRank == 0 && singleRow.globalRank == 0) 
				{
					top10NameText [ctr].text = singleRow.name;
					top10CoinText [ctr].text = (string)jsonData ["data"] [i] ["coins_earned"];
					ctr += 1;
				} 
				else 
				{
					GSave.globalRank = singleRow.globalRank;
					GSave.classRank = singleRow.classRank;
					PlayerPrefs.SetInt ("globalRank" + GState.chapterNum, GSave.globalRank);
					PlayerPrefs.SetInt ("classRank" + GState.chapterNum, GSave.classRank);
					PlayerPrefs.Save ();

					globalRankText.text = (string)jsonData ["data"] [i] ["myglobalrank"];
					classRankText.text = (string)jsonData ["data"] [i] ["myclassrank"];

					// Outside the top ten, the player's rank is shown in a separate row below the
					// list.
					if (singleRow.classRank > 10) 
					{
						Debug.Log("RANK -- Wasnt in top 10 so extra row is ENABLED");
						extraRow.SetActive (true);
						yellowRow.SetActive (false);
						extraRankText.text = (string)jsonData ["data"] [i] ["myclassrank"];
						extraNameText.text = GSave.pName;
						extraCoinText.text = (string)jsonData ["data"] [i] ["coins_earned"];
					} 
					else 
					{
						Debug.Log("RANK -- Am in top 10 so extra row is DISABLED");
						extraRow.SetActive (false);
						yellowRow.SetActive (true);
						// Inside the top ten, the highlight bar moves to that row's height, e.g.
						// class rank 3 uses the y of the third name text (index 2).
						Vector3 pos = yellowRow.transform.position;
						pos.y = top10NameText [singleRow.classRank - 1].gameObject.transform.position.y;
						yellowRow.transform.position = pos;
					}
				}
			}
        }
        else
        {
            Debug.Log("RANK - error: " + rankRequest.error);
            errorBox.SetActive(true);
			errorText.text = "Please Connect to Internet";
		}
	}

	/// <summary>
	/// Posts a scholarship mail request with the chapter name, time spent in the app and the
	/// scholarship amount, and moves the camera to the mail screen.
	/// </summary>
	private void SendMail()
	{
		Camera.main.transform.position = new Vector3(-20,-15,-10);
		string regURL = GRead.regURL;

		WWWForm mailForm = new WWWForm();
		mailForm.AddField("action", "ScoreMail");
		mailForm.AddField("email_id", GSave.pEmail);
		mailForm.AddField("chapter", GRead.gameName[GState.chapterNum-1]);
		int timeInSeconds = (int)GState.ttlTimeInApp[GState.chapterNum - 1];
		
		// Splits seconds into zero-padded hours and minutes, e.g. 3725 seconds gives "01 hours, 02
		// minutes".
		string hour = string.Format("{0:00}", (timeInSeconds / 3600) % 60); 
		string minute = string.Format("{0:00}", (timeInSeconds  % 3600) / 60); 
		timeTaken = hour + " hours, " + minute + " minutes";
		mailForm.AddField("time", timeTaken);
		mailForm.AddField("type", "scholar");

		int totalLevelsInChapter = GRead.totalNumberOfLevels[GState.chapterNum-1];
		int totalLevelCoins = 0;

		for(i=0;i<totalLevelsInChapter;i++)
		{totalLevelCoins+=GSave.levelTotalScore[i];}

		mailForm.AddField("scholaramt", GSave.scholarship);
		WWW mailRequest = new WWW(regURL, mailForm);
		StartCoroutine(WaitForMail(mailRequest));
	}

	/// <summary>
	/// Once the mail request succeeds and the parent's country code is "91", sends an SMS to the
	/// parent's number through a second form post.
	/// </summary>
	IEnumerator WaitForMail(WWW mailRequest)
	{
		Debug.Log("Waiting For mailRequest to complete");
		yield return mailRequest;
		Debug.Log("mailRequest completed");
		
		if(mailRequest.error == null)
		{
			Debug.Log("mailRequest Successful");

			if(GSave.pParentCountryCode == "91")
			{			
				// Send SMS to parent
				string smsText = "Your child, "+GSave.pName+" has made you proud today, by earning a scholarship worth "+GSave.scholarship+" by playing education game at Edu-is-fun. The total time spent in learning is "+timeTaken;
				string smsURL = "http://sms.example/sendsms/sendsms.php";

				WWWForm smsForm = new WWWForm();
				smsForm.AddField("username", "<SMS_USERNAME>");
				smsForm.AddField("password", "<SMS_PASSWORD>");
				smsForm.AddField("type", "TEXT");
				smsForm.AddField("sender", "QZSEND");
				smsForm.AddField("mobile", GSave.pParentsMobile);
				smsForm.AddField("message", smsText);
				
				WWW smsRequest = new WWW(smsURL, smsForm);
				StartCoroutine(WaitForSMS(smsRequest));
			}
		}
		else
		{
			Debug.Log("mailRequest Failed with error:" + mailRequest.error);
		}
	}

	IEnumerator WaitForSMS(WWW smsRequest)
	{
		Debug.Log("Waiting For SMS request to complete");
		yield return smsRequest;
		Debug.Log("Request completed");
		
		if(smsRequest.error == null)
		{
			Debug.Log("SMS Sent successfully;");
		}
		else
		{
			Debug.Log("ERROR SENDING SMS:" + smsRequest.error);
		}
	}

	/// <summary>
	/// iTween calls this on each update of the coin tween with the current value, rounded for
	/// display.
	/// </summary>
	void tweenCoins(float val)
	{
		coinText.text = Mathf.RoundToInt(val).ToString();
	}

	/// <summary>
	/// Reports the score to the chapter leaderboard, then works out the final coins and scholarship
	/// and saves them. It decides between the super brainiac popup and the win screen, marks the
	/// chapter complete and sends the finish and super brainiac posts.
	/// </summary>
	void winScreenUpdate()
	{

		int _scoreCoins = int.Parse(scoreTextMesh.text);
		Social.ReportScore(_scoreCoins, GRead.knowledgeLeaderBoard[GState.chapterNum-1], (bool success) => {
		});

		int totalLevelsInChapter = GRead.totalNumberOfLevels[GState.chapterNum-1];
		int totalLevelCoins = 0;

		// The bonus is the number of levels times the total level coins divided by 10, using
		// integer division. For example, 5 levels and 240 coins give 1200/10 = 120, so fCoins ends
		// at 240 + 120 = 360 and the counter tweens from 240 to 360.
		for(i=0;i<totalLevelsInChapter;i++)
		{totalLevelCoins+=GSave.levelTotalScore[i];}
		fCoins = Mathf.RoundToInt((totalLevelsInChapter*totalLevelCoins)/10);
		fScholarship = _scoreCoins;
		GSave.treasureCoins = fCoins;
		fCoins = totalLevelCoins + GSave.treasureCoins;

		Debug.Log("COINS = "+fCoins);
		Debug.Log("SCHOLARSHIP ="+fScholarship);

        rupeeText.text = scoreTextMesh.text;
        coinText.text = fCoins.ToString();

		GState.totalCoins = fCoins;
		GSave.scholarship = fScholarship;

		PlayerPrefs.SetInt("treasureCoins"+GState.chapterNum, GState.totalCoins);
		PlayerPrefs.SetInt("treasureScholarship"+GState.chapterNum, fScholarship);
		PlayerPrefs.Save();

		iTween.ValueTo(coinText.gameObject, iTween.Hash("from", totalLevelCoins, "to", fCoins, "onupdate", "tweenCoins", "onupdatetarget", gameObject));

		int sum = 0; int played = 0;
		for(i=1;i<=GRead.numberOfChapters;i++)
		{
			sum += PlayerPrefs.GetInt("treasureScholarship"+i.ToString());
			if(PlayerPrefs.GetInt("bTreasurePlayed"+i.ToString())==2)
			{played++;}
		}

		// A score of 900 or more means at least nine correct answers. The popup shows only while
		// the stored flag is 0; setting it to 1 keeps it from showing in later rounds.
		if(scoreCoins>=900 && PlayerPrefs.GetInt("isSuperBrainiac")==0)
		{
			questionScreen.SetActive(false);
            superBrainiacPopup.SetActive(true);
            blackBackDrop.SetActive(true);
			winScreen.SetActive(false);
			superBrainiacPopup.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
			// The popup starts at zero scale and bounces up to 0.64.
			iTween.ScaleTo(superBrainiacPopup.gameObject, iTween.Hash("scale", new Vector3 (0.64f, 0.64f, 1.0f), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce));
			PlayerPrefs.SetInt("isSuperBrainiac", 1);
			PlayerPrefs.Save();
			isSuper = "Y";
		}

		else
		if(scoreCoins<=900)
		{
			questionScreen.SetActive(false);
            superBrainiacPopup.SetActive(false);
			winScreen.SetActive(true);
		}
		
		PlayerPrefs.SetInt("bSeasonComplete"+GState.chapterNum.ToString(), 1);
		PlayerPrefs.Save();

        SendFinishAttempt();
        updateSuperBrainiac();
	}

	/// <summary>
	/// Sends lifetime totals to the server: the sum of leaderboard high scores, the sum of treasure
	/// scholarships, the number of treasures played, and the cutoff for that count, read at index
	/// played-1.
	/// </summary>
	void updateSuperBrainiac()
	{
		int sum = 0; int sum2 = 0; int played = 0;
		for(i=1;i<=GRead.numberOfChapters;i++)
		{
			sum += PlayerPrefs.GetInt("leaderHighScore"+i.ToString());
			sum2 += PlayerPrefs.GetInt("treasureScholarship"+i.ToString());
			if(PlayerPrefs.GetInt("bTreasurePlayed"+i.ToString())==2)
			{played++;}
		}

		if(PlayerPrefs.GetInt("isSuperBrainiac")==1)
		{
			isSuper = "Y";
		}

		int currentLC = GSave.getUsedLCForSwords()-GRead.currencyForSword;

		WWWForm regForm = new WWWForm();
		regForm.AddField("action", "UpdateSuperBrain");
		regForm.AddField("email_id", GSave.pEmail);
		regForm.AddField("appcode", GRead.appCode);
		regForm.AddField("c_lc", currentLC);
		regForm.AddField("sword_deduct", GSave.getSwordsDeductedThruLC());
		regForm.AddField("t_lc", sum);
		regForm.AddField("t_kc", sum2);
		regForm.AddField("super_brainiac", isSuper);
		regForm.AddField("trasure_played", played);
		regForm.AddField("cutoff_kc", GRead.cutOffKnowledgeCurrency[played-1]);

		WWW regRequest = new WWW(GRead.regURL, regForm);
		StartCoroutine(WaitForRequest(regRequest, "updateBrainiac"));
	}

	/// <summary>
	/// Reads the name field from the first data row. For the updateBrainiac tag, a non-empty name
	/// other than "Not Success" counts as success and unlocks an achievement. A network error shows
	/// the connection message.
	/// </summary>
	IEnumerator WaitForRequest(WWW request, string reqTAG)
	{
		yield return request;

		if(request.error == null)
		{
			var node = JSONNode.Parse(request.text);
			string name = (string)node["data"][0]["name"];

			if(reqTAG == "updateBrainiac")
			{
				if(!string.IsNullOrEmpty(name) && name!="Not Success")
				{
					errorBox.SetActive(true);
					errorText.text = "Data updated";
                    AchievementsManager.UnlockAchievement("<ACHIEVEMENT_ID_SUPERCHARGED>");
                }
			}
		}

		else
		{
			errorBox.SetActive(true);
			errorText.text = "Please Connect to Internet";
		}
	}

    /// <summary>
    /// Opens the review at question 1 with Prev hidden, matching the button rules in
    /// nextRevQuestion and prevRevQuestion.
    /// </summary>
    void initRevScreen()
	{
		prevButton.SetActive(false);
		nextButton.SetActive(true);
		currentRevNum = 1;

		revScreenUpdate();
	}

	/// <summary>
	/// Shows review question currentRevNum, whose arrays use index currentRevNum-1. A stored answer
	/// of "T" shows as True and any other value as False.
	/// </summary>
	void revScreenUpdate()
	{
		qNumText.text = currentRevNum.ToString();
		questionText.text = GState.formatTextToBoxSize(questions[currentRevNum-1], questionText, 4);
		solutionText.text = GState.formatTextToBoxSize(solutions[currentRevNum-1], solutionText, 4);
		correctAnsText.text = answers[currentRevNum-1]=="T"? "True":"False";
		yourAnsText.text = myAnswers[currentRevNum-1];

		// Moves the page dot 0.3 units per question, e.g. question 4 puts it at x 0.9.
		activeDot.transform.localPosition = new Vector3((currentRevNum-1)*0.3f, 0.0f, -0.1f);

		Debug.Log("My answer "+(currentRevNum-1).ToString()+" ," + yourAnsText.text);
	}

	/// <summary>
	/// After the coin update succeeds, requests the chapter's top-ten list and hands it to
	/// GotoRankScreen; on error it shows the connection message.
	/// </summary>
	IEnumerator WaitForCoinsUpdate(WWW coinRequest)
	{
		Debug.Log("WaitForCoinsUpdate");
		yield return coinRequest;
		Debug.Log("WaitForCoinsUpdate ---- DONE");

		if(coinRequest.error == null)
		{

			Debug.Log("coinRequest response: " + coinRequest.text);

			string rankURL = GRead.regURL;

			WWWForm rankForm = new WWWForm();
			rankForm.AddField("action", "Top10Coins");
			rankForm.AddField("email_id", GSave.pEmail);
			rankForm.AddField("chaptercode", GRead.chapterCode[GState.chapterNum-1]);		
			WWW rankRequest = new WWW(rankURL, rankForm);
			StartCoroutine(GotoRankScreen(rankRequest));
		}

		else
		{
			errorBox.SetActive(true);
			errorText.text = "Please Connect to Internet";
			Debug.Log("coinRequest ERROR: "+ coinRequest.error);
		}
	}

    public void nextButtonPressed()
    {
        L_LoadingScreen.resetAndLoad();
		Application.LoadLevel("s3_MenuScene");
	}

	public void leaderboard()
	{
		GState.signInToGooglePlayLeaderboard(GRead.knowledgeLeaderBoard[GState.chapterNum-1]);
	}

	public void gPlusButtonPressed()
	{
		Application.OpenURL("https://plus.google.com/u/0/communities/116343221018925498873?cfem=1");
	}

	/// <summary>
	/// Shrinks the popup back to zero and, when the tween completes, iTween calls a method named
	/// bgPopupClosed on this object. The win screen and backdrop change right away.
	/// </summary>
	public void brainiacPopupCrossPressed()
	{
		iTween.ScaleTo(superBrainiacPopup.gameObject, iTween.Hash("scale", new Vector3 (0.0f, 0.0f, 1.0f), "time", 0.4f, "easeType", iTween.EaseType.easeOutBounce,"oncomplete", "bgPopupClosed", "oncompletetarget", this.gameObject));
		winScreen.SetActive(true);
		blackBackDrop.SetActive(false);
	}

    /// <summary>
    /// Opens a server attempt for this chapter, keyed by the Play Games user ID; WaitForRequest2
    /// stores the returned ID.
    /// </summary>
    void SendStartAttempt()
    {
        string tag = "attempt_treasure_level";

        WWWForm form = new WWWForm();

        form.AddField("game", GRead.regGame);
        form.AddField("action", "attempt_treasure_level");
        form.AddField("userID", GooglePlayGames.PlayGamesPlatform.Instance.GetUserId());
        form.AddField("chapterID", GRead.chapterCode[GState.chapterNum - 1]);

        WWW request = new WWW(GRead.regURL, form);
        StartCoroutine(WaitForRequest2(request, tag));
    }

    /// <summary>
    /// Sends the final scholarship (fScholarship, set just before in winScreenUpdate) for the
    /// current attempt.
    /// </summary>
    void SendFinishAttempt()
    {
        string tag = "finish_treasure_level_attempt";

        WWWForm form = new WWWForm();

        form.AddField("game", GRead.regGame);
        form.AddField("action", "finish_treasure_level_attempt");
        form.AddField("treasureAttemptID", treasureAttemptID);
        form.AddField("knowledgeCurrency", fScholarship);

        WWW request = new WWW(GRead.regURL, form);
        StartCoroutine(WaitForRequest2(request, tag));
    }

    /// <summary>
    /// Logs one question's result code and time against the current attempt.
    /// </summary>
    void SendAttemptQuestion(string questionID, int result, int time)
    {
        string tag = "attempt_treasure_question";

        WWWForm form = new WWWForm();

        form.AddField("game", GRead.regGame);
        form.AddField("action", "attempt_treasure_question");
        form.AddField("treasureAttemptID", treasureAttemptID);
        form.AddField("treasureQuestionID", questionID);
        form.AddField("result", result);
        form.AddField("time", time);

        WWW request = new WWW(GRead.regURL, form);
        StartCoroutine(WaitForRequest2(request, tag));
    }

    /// <summary>
    /// Handles replies by tag, and only when they carry no errors field: the start reply sets the
    /// attempt ID, and the finish reply is checked for its finished flag. When the finish post
    /// fails, or the server says the attempt is not finished, the round is saved locally instead.
    /// Failures for the other tags are ignored.
    /// </summary>
    IEnumerator WaitForRequest2(WWW request, string reqTag)
    {
        yield return request;
        if (request.error == null)
        {
            var data = JSONNode.Parse(request.text);
            if (data != null && data["errors"] == null)
            {
                if (reqTag == "attempt_treasure_level")
                {
                    treasureAttemptID = data["treasureAttemptID"];
                }
                else if (reqTag == "finish_treasure_level_attempt")
                {
                    bool bFinished = data["finished"].AsBool;
                    if (!bFinished)
                    {
                        SaveSnapshot();
                    }
                }
            }
        }
        else if (reqTag == "finish_treasure_level_attempt")
        {
            SaveSnapshot();
        }
    }

    /// <summary>
    /// Appends a numbered snapshot. The stored count is incremented first, so the first snapshot is
    /// saved under "treasureAttemptSnapshot1". It holds the chapter, scholarship, local time and
    /// this round's per-question results, serialized with LitJson.
    /// </summary>
    void SaveSnapshot()
    {
        int numTreasureAttemptSnapshots = PlayerPrefs.GetInt("numTreasureAttemptSnapshots");
        numTreasureAttemptSnapshots++;

        PlayerPrefs.SetInt("numTreasureAttemptSnapshots", numTreasureAttemptSnapshots);

        TreasureAttemptData snapshotData = new TreasureAttemptData();
        snapshotData.knowledgeCurrency = fScholarship;
        snapshotData.chapterID = GRead.chapterCode[GState.chapterNum - 1];
        snapshotData.timeStamp = System.DateTime.Now.ToString();
        snapshotData.questions = GState.levelQuestionData;

        string snapshotDataJson = JsonMapper.ToJson(snapshotData);

        PlayerPrefs.SetString("treasureAttemptSnapshot" + numTreasureAttemptSnapshots, snapshotDataJson);

        PlayerPrefs.Save();
    }
}
