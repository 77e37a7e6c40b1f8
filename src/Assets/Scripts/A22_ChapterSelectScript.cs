/*
 * Runs the chapter selection screen. At start it totals each chapter's saved scores from
 * PlayerPrefs into the displayed currency, fills in or hides the chapter boxes, and schedules
 * local notifications. After a short delay it centers the scroll view on the current chapter and
 * starts background server requests. GState.sliderNum holds the 0-based index of the centered
 * chapter: ScaleToSelected keeps it in step with the box scales, and ChapterClicked turns it into
 * the 1-based GState.chapterNum before loading that chapter's data and changing scene. Server
 * replies arrive in coroutines, and the notification reply feeds ParseNotices, which shows notices
 * one by one through ShowNotice and CloseNotice.
 */
using UnityEngine;
using System.Collections;
using System;
using GooglePlayGames;
using LitJson;
using System.Collections.Generic;
using System.Text;
using SimpleJSON;

public class A22_ChapterSelectScript : MonoBehaviour {

	public const string notificationURL = "http://api.learning-server.example/";

	public List<GameObject> chapterBoxes;
	public List<UILabel> chapterNames;
	public GameObject selectors;

	/// <summary>
	/// Loop index shared by SetAllCurrencies and HideUnnecessaryChapters; the other loops here
	/// declare their own local index.
	/// </summary>
	int i;
	/// <summary>
	/// Centering targets indexed by the 0-based chapter slot, so they must line up with
	/// chapterBoxes.
	/// </summary>
	public Transform[] toPos;
	public UICenterOnChild childCenter;
	public List<UI2DSprite> uiIconSprites;
	public List<Sprite> uiSprites;
	public List<UILabel> uiSeasonNames;
	
	public TextMesh learningCurrencyText;
	
	public GameObject ldrBg;
	/// <summary>
	/// Mirrors whether the leaderboard background is shown, so the popup button can toggle it.
	/// </summary>
	bool isLdrBg;

	public GameObject scrollUI;

	public GameObject errorBox;
	public TextMesh errorMessage;

	bool bSignedIn;

	int totalTreasureCurrency;
	int totalLearningCurrency;

    public GameObject progressPanel;
    public UIProgressBar progressBar;	
	public UILabel currentProgress;
	public UILabel percentProgress;
	
    RemoteFile currentDownload;
    WWW streamRequest;
	float totalProgress;
	bool bFirstFile;
	
	public GameObject updatePopup;
	public GameObject closePopupBtn;

	/// <summary>
	/// Learning currency shown to the player: the saved LC for swords plus promo LC.
	/// </summary>
	int displayTotalCurrency;

	string userID;

	bool bErrorFree;
	bool networkMessage;

	string activeNoticeLink;
	
	public UI2DSprite noticeSprite;
	public GameObject selectSeasonText;
	
	/// <summary>
	/// Index of the notice currently on screen; CloseNotice uses it to step to the next one.
	/// </summary>
	int noticesCount;
	int[] noticesID;

	Sprite [] noticeSprites;
	string [] noticeAllLinks;

	/// <summary>
	/// Notification entries from the last get_notifications reply, filled in WaitForRequest and
	/// read by ParseNotices and CloseNotice.
	/// </summary>
	JSONArray notices;

	public GameObject scroll;

	public GameObject lcPopup;
	public UILabel lcAmount;

	public GameObject[] menuBtns;


	// Use this for initialization
	void Start () {

		// Time tracking is switched off while the player is on this screen.
		GState.bTimeTrackingEnabled = false;

        userID = PlayGamesPlatform.Instance.GetUserId();
		bSignedIn = false;

		// Notifications are fetched once per set flag: the flag is cleared right after the request
		// starts, so returning to this scene does not fetch them again.
		if(PlayerPrefs.GetInt("Notification") == 1)
		{
			GetNotifications();
			PlayerPrefs.SetInt ("Notification", 0);
		}

		GState.sendAnalytic("SceneNavigation", "SceneName","s2_1_Chapters");

		SetAllCurrencies();

		HideUnnecessaryChapters();

		// Paired with the unsubscribe in OnDestroy, so the centering widget does not call back
		// into a destroyed script.
		childCenter.onCenter += ScaleToSelected; 

		// The delay lets the scroll view settle before centering on the saved chapter and starting
		// the network calls.
		StartCoroutine(WaitAndUpdate(0.4f));

		SetLocalNotifications();

		IncrementTimesChapterPlayed();

		if(string.IsNullOrEmpty(GSave.pEmail))
		{
			//Get the user's gmail from device!
			SendSaveEmail();
		}

		//scale down the first chapter if the player is not on the first chapter!
		if(GState.sliderNum != 0)
		{
			// This reads sliderNum as left by an earlier visit, because WaitAndUpdate only sets it
			// after its delay.
			ScaleDownFirstChapter();
		}

	}

	void OnDestroy()
	{
		childCenter.onCenter -= ScaleToSelected; 
	}

	void ScaleDownFirstChapter()
	{
		Debug.Log ("Scale Down First Chapter");
		chapterBoxes[0].transform.localScale = new Vector3(0.7f, 0.7f, 1);
	}

	void SetAllCurrencies()
	{
		totalTreasureCurrency = 0;
		totalLearningCurrency = 0;

		int totalOverallLearningScore = 0;

		// Both sums read one PlayerPrefs key per chapter, with suffixes 1 to numberOfChapters.
		for(i = 0; i < GRead.numberOfChapters; i++)
		{
			totalTreasureCurrency += PlayerPrefs.GetInt("treasureCoins" + (i + 1));
			totalLearningCurrency += PlayerPrefs.GetInt("leaderHighScore" + (i + 1));
			totalOverallLearningScore += PlayerPrefs.GetInt("leaderHighScore" + (i + 1));
		}

		// Sword purchases are subtracted from the total score. For example, a score total of 500
		// with 2 swords deducted at 100 each stores 300, and the display then adds the promo LC on
		// top.
		GSave.saveUsedLCForSwords(totalOverallLearningScore - (GSave.getSwordsDeductedThruLC() * GRead.currencyForSword));
		displayTotalCurrency = (GSave.getUsedLCForSwords() + GSave.getPromoLC());
		learningCurrencyText.text = displayTotalCurrency.ToString();
	}

	void HideUnnecessaryChapters()
	{
		// Runs over a fixed 13 slots, so chapterBoxes and the other UI lists need at least 13
		// entries. Slots at or beyond numberOfChapters are hidden rather than filled.
		for(i = 0; i < 13; i++)
		{
			if(i >= GRead.numberOfChapters)
			{
				chapterBoxes[i].SetActive(false);
			}
			else
			{
				chapterNames[i].text = GRead.gameName[i];
				// getGameLevel is treated as 1-based here: level 1 selects uiSprites[0], so it
				// must fall between 1 and uiSprites.Count.
				uiIconSprites[i].sprite2D = uiSprites[GState.getGameLevel(i + 1) - 1];
				uiSeasonNames[i].text = GState.seasonNameWithNewLine(i + 1, true);
			}
		}
	}

	void IncrementTimesChapterPlayed()
	{
		int times = GSave.getTimesChapterPlayed();
		times ++;
		GSave.setTimesChapterPlayed(times);
	}

	/// <summary>
	/// Sends the save email.
	/// </summary>
	void SendSaveEmail()
	{
		//Create a new instance of the form
		WWWForm form = new WWWForm();
		// Registers the player's email with the server. The reply is handled by WaitForRequest
		// under the "emailId" tag.
		form.AddField("action", "add_user_email" );
		form.AddField("game", GRead.regGame );
		string email;
        // In the editor there is no signed-in Play Games user, so a fixed email is used in place
        // of one.
        if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			email = "test.user@mail.example";
		}
		else
		{
			 email = ((PlayGamesLocalUser)Social.localUser).Email;
		}
		// The email is saved locally before the request is sent. Start then skips this method on
		// later visits, because pEmail is no longer empty.
		GSave.pEmail = email;
		GSave.savePlayerNguiData();
		form.AddField("email", email );
		form.AddField("userID", userID);

		Debug.Log("email " + email);
	
		//send the URL to the server
		WWW request = new WWW(GRead.regURL, form); 

		StartCoroutine(WaitForRequest(request, "emailId"));
		
	}

	IEnumerator WaitAndUpdate(float time)
	{
		yield return new WaitForSeconds(time);

		// chapterNum is 1-based and sliderNum is 0-based. For example, chapter 3 centers slot 2.
		GState.sliderNum = GState.chapterNum - 1;
		childCenter.CenterOn(toPos[GState.sliderNum]);
		chapterBoxes[GState.sliderNum].transform.localScale = new Vector3(1, 1, 1);

		displayTotalCurrency = (GSave.getUsedLCForSwords() + GSave.getPromoLC());
		learningCurrencyText.text = displayTotalCurrency.ToString();

		// These server calls run only after the first delay, once the screen is laid out.
		SendSnapshots();

		StartCoroutine(SendTimeSpent());

		SendVersionCheck();
		
		//Rescale the first chapter again if the sliderNum is NOT 0 because it would have reset itself.
		yield return new WaitForSeconds(time);
		// The centering above can put chapter 0 back to full scale, so after a second delay it is
		// shrunk again unless it is the selected one.
		if(GState.sliderNum != 0)
		{
			chapterBoxes[0].transform.localScale = new Vector3(0.7f, 0.7f, 1);
		}
	}

    void Update()
    {
		// On Android the back key maps to Escape. Each press opens a new exit confirmation dialog.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			AndroidDialog dialog = AndroidDialog.Create("Exit?", "Are you sure you want to exit the application?", "Yes", "Cancel"); 
			dialog.ActionComplete += OnDialogClose;
		}
    }
	
	void OnDialogClose(AndroidDialogResult result) {
		switch (result) {
		case AndroidDialogResult.YES:
			Application.Quit();
			break;
		case AndroidDialogResult.NO:
			break;
		}
	}
	
	void ScaleToSelected(GameObject go) {
		// Called by UICenterOnChild whenever a child is centered; re-centering the current box
		// changes nothing. go must be one of chapterBoxes, because its index becomes the new
		// sliderNum.
		if(chapterBoxes[GState.sliderNum] == go)
		{
			return;
		}


		//The box might still be animating it's scale. We need to stop that animation and cancel it so that the scale is reset properly.
		iTween.Stop(chapterBoxes[GState.sliderNum]);

		Debug.Log ("ScaleToSelected: Stopped Scaling ChapterBox " + GState.sliderNum);

		// The old box is set straight to 0.7 while the new one is tweened up to 1 over 0.5
		// seconds.
		chapterBoxes[GState.sliderNum].transform.localScale = new Vector3(0.7f, 0.7f, 1);

		Debug.Log ("ScaleToSelected: Scaled Down ChapterBox " + GState.sliderNum);

		GState.sliderNum = chapterBoxes.IndexOf(go);

		Debug.Log ("ScaleToSelected: Updated sliderNum to " + GState.sliderNum);

		iTween.ScaleTo(chapterBoxes[GState.sliderNum], new Vector3(1, 1, 1), 0.5f);
		
		Debug.Log ("ScaleToSelected: Scaled Up ChapterBox " + GState.sliderNum);
		Debug.Log ("ScaleToSelected: After Scaling: " + GState.sliderNum);
	}
		
	public void ChapterClicked()
	{
		GState.sendAnalytic("Buttons", "s2_1_Chapters", GRead.chapterCode[GState.sliderNum]);
		// chapterNum must be set before GetQuestionBank and the skill-data loop, since both read
		// it.
		GState.chapterNum = (GState.sliderNum + 1);

		GetQuestionBank();

		GSave.init();
		GSave.loadGlobalData();
		GSave.loadPowerupValues();

		// Skill data is loaded for levels 1 through the level count of the chosen chapter.
		for (int i = 1; i <= GRead.totalNumberOfLevels[GState.chapterNum - 1]; i++)
		{
			GSave.loadSkillData(i);
		}

		GSave.loadPreviousScores();


		// Writes the PlayerPrefs changes to disk before the scene changes.
		PlayerPrefs.Save();
		
		LoadChapter();
	}

	void LoadChapter () {

		GState.JumpState = GState.eJumpToState.MENUSTARTED;

		selectors.SetActive(false);

		L_LoadingScreen.resetAndLoad();

		int showStory = PlayerPrefs.GetInt("showStory" + GState.chapterNum);
		// An unset key reads as 0, so the story scene plays the first time a chapter is opened.
		// Later visits go straight to the menu scene once the key is set to something else.
		if(showStory == 0)
		{
			Application.LoadLevel("s2_5_story"); //story scene
		}
		else
		{
			Application.LoadLevel("s3_MenuScene"); //menu scene
		}
	}

	void GetQuestionBank()
	{
		// Points the shared question and treasure lists at the chosen chapter's banks. A
		// chapterNum outside 1 to 13 leaves the previous banks in place.
		switch(GState.chapterNum)
		{
			case 1:
			{
				G_QuestionBank.questions = G_QuestionBank.questions1;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList1A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList1B;
				break;
			}
			case 2:
			{
				G_QuestionBank.questions = G_QuestionBank.questions2;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList2A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList2B;
				break;
			}
			case 3:
			{
				G_QuestionBank.questions = G_QuestionBank.questions3;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList3A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList3B;
				break;
			}
			case 4:
			{
				G_QuestionBank.questions = G_QuestionBank.questions4;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList4A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList4B;
				break;
			}
			case 5:
			{
				G_QuestionBank.questions = G_QuestionBank.questions5;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList5A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList5B;
				break;
			}
			
			case 6:
			{
				G_QuestionBank.questions = G_QuestionBank.questions6;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList6A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList6B;
				break;
			}
			case 7:
			{
				G_QuestionBank.questions = G_QuestionBank.questions7;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList7A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList7B;
				break;
			}	
			case 8:
			{
				G_QuestionBank.questions = G_QuestionBank.questions8;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList8A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList8B;
				break;
			}
			case 9:
			{
				G_QuestionBank.questions = G_QuestionBank.questions9;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList9A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList9B;
				break;
			}
			case 10:
			{
				G_QuestionBank.questions = G_QuestionBank.questions10;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList10A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList10B;
				break;
			}
			case 11:
			{
				G_QuestionBank.questions = G_QuestionBank.questions11;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList11A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList11B;
				break;
			}
			case 12:
			{
				G_QuestionBank.questions = G_QuestionBank.questions12;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList12A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList12B;
				break;
			}
			case 13:
			{
				G_QuestionBank.questions = G_QuestionBank.questions13;
				G_QuestionBank.treasureListA = G_QuestionBank.treasureList13A;
				G_QuestionBank.treasureListB = G_QuestionBank.treasureList13B;
				break;
			}
		}
	}

	public void LeaderboardPopUpButtonClicked()
	{
		// Toggles the leaderboard background. The two leaderboard buttons below always close it
		// and reset the flag.
		isLdrBg = !(isLdrBg);

		ldrBg.SetActive(isLdrBg);
		
	}
	
	public void LearningCurrencyButtonClicked()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI(GRead.overallLearningLeaderboardCurrency);
		isLdrBg = false;
		ldrBg.SetActive(false);
	}

	public void KnowledgeCurrencyButtonClicked()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI(GRead.overallKnowledgeLeaderboardCurrency);
		isLdrBg = false;
		ldrBg.SetActive(false);
		
	}

	public void ShareButtonClicked()
	{
		string str = "Join your friend " + GSave.pName + " in Knowledge Kombat quest. Download now - https://play.google.com/store/apps/details?id=" + GRead.bundleId;

		GState.sendAnalytic("Buttons", "s2_1_Chapters", "Share");
		// Calls a Java method named shareText on the current Unity activity, passing subject, body
		// and title in that order. That method must exist on the activity class.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("shareText", new object[3] { GRead.shareSubject, str, GRead.shareTitle});
	}

	void errorBoxActivate(string errorText)
	{
		errorBox.SetActive(true);
		errorMessage.text = errorText;
	}

	public void SignOutClicked()
	{
        // After signing out, the loading screen is reset and the login scene is loaded.
        PlayGamesPlatform.Instance.SignOut();
        L_LoadingScreen.resetAndLoad();
        Application.LoadLevel("s2_LoginScene");

	}

	void SetLocalNotifications()
	{
		string title1 = "You have almost reached the Top keep climbing, human. #PlayToLearn #AlviRo";
		string title2 = "Don’t give up, you can beat them with your wisdom. #PlayToLearn #AlviRo knowledge.";
		string title3 = "Go check out your performance and rock " + GRead.productName + "!"; 
		string title4 = "Hey, you haven't played in a while! How about a dose of " + GRead.productName;
		int unlockedTreasures = 0;
		// Cancelling first keeps notifications from stacking each time this scene opens, since
		// every visit schedules a full new set.
		SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications ();

		for(int i = 1; i <= GRead.numberOfChapters; i++)
		{
			// A bTreasurePlayed value of 2 counts as unlocked for that chapter.
			if(PlayerPrefs.GetInt("bTreasurePlayed" + i) == 2)
			{//they've unlocked the treasure
				unlockedTreasures ++;
			}
		}

		// When every chapter's treasure is unlocked, the two earlier reminders switch to the
		// generic title4 text.
		if(unlockedTreasures == GRead.numberOfChapters)
		{
			title1 = title4;
			title2 = title4;
		}

		//title1 in 48 hrs
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification( GRead.productName, title1, 172800 );

		//title2 in 72 hrs
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification( GRead.productName, title2, 259200 );

		// title3  5 days from now
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification( GRead.productName, title3, 432000 );

		// title4  every 5 days after that for 1 year
		for(int i = 2; i < 73; i++)
		{
			// i runs from 2 to 72, giving 71 more notifications at 2 through 72 times the title3
			// delay.
			SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification( GRead.productName, title4, (432000*i) );
		}
	}

	IEnumerator WaitForRequest(WWW request, string reqTag)
	{
		// wait until the download is done
		yield return request;

		// The native preloader is hidden as soon as any tracked request ends, whether it succeeded
		// or failed.
		AndroidNativeUtility.HidePreloader();
		
		if (request.error == null)
		{
			JSONNode data = JSONNode.Parse(request.text);
			// A reply with a non-empty errors array is reported using its first entry. Only the
			// get_notifications and emailId tags show a message.
			if(data != null && data["errors"] != null && data["errors"].Count > 0)
			{
				string error = data["errors"][0];
				if(reqTag == "get_notifications")
				{
					AndroidMessage.Create("Error", "Couldn't get notifications because " + error);
				}
				else if(reqTag == "emailId")
				{
					AndroidMessage.Create("Error", "Couldn't save emailId because " + error);
				}

			}
			else 
			{
				// Any other tag, such as the watch_notification tag from ShowNotice, gets no
				// handling beyond hiding the preloader.
				if(reqTag == "get_notifications")
			    {
					notices = data["notifications"].AsArray;

					Debug.Log ("--Notices: notices Count" + data["notifications"].AsArray);
					StartCoroutine(ParseNotices());

			    }
				else if(reqTag == "emailId")
				{
					string email;
					if (Application.platform == RuntimePlatform.WindowsEditor)
					{
						email = "test.user@mail.example";
					}
					else
					{
						email = ((PlayGamesLocalUser)Social.localUser).Email;
					}

					GSave.pEmail = email;

					GSave.savePlayerNguiData();

				}

			}

		}
		else
		{
			Debug.Log ("-- "	+ reqTag + " Request Failed: " + request.error);
		}
	}

	void SendSnapshots()
	{
		// Attempt snapshots are sent first; treasure snapshots follow either here or through the
		// chain at the end of SendAttemptSnapshots.
		GSave.LoadSnapshots();
		
		int num = GSave.savedAttemptData.Count;
		if(num > 0)
		{
			StartCoroutine(SendAttemptSnapshots());
		}
		else if(GSave.savedTreasureData.Count > 0)
		{
			StartCoroutine(SendTreasureSnapshots());
		}
	}

	IEnumerator SendAttemptSnapshots()
	{ 
		// Both the action and the user ID go in the query string, and the attempt list is posted
		// as a JSON body.
		string saveSnapshotLink = GRead.regURL + "?game=" + GRead.regGame + "&action=save_offline_skill_attempt_data&userID=" + PlayGamesPlatform.Instance.GetUserId();
		string jsonString = JsonMapper.ToJson(GSave.savedAttemptData); 

		Dictionary<string,string> headers = new Dictionary<string,string>();
		headers.Add("Content-Type", "application/json");
		headers.Add("Content-Length", jsonString.Length.ToString());

		byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToCharArray());		

		WWW request = new WWW(saveSnapshotLink, pData, headers);
		// wait until the download is done
		yield return request;

		string message = request.error != null ? request.error : request.text;

		if (request.error == null)
		{
			JSONNode data = JSONNode.Parse(request.text);
			if(data != null && data["saved"] != null)
			{
				bool bSaved = data["saved"].AsBool;
				// The local counter is cleared only when the server replies with saved true; on
				// any other reply the counter is left as it was.
				if(bSaved == true)
				{
					PlayerPrefs.SetInt("numAttemptSnapshots", 0);
					PlayerPrefs.Save();
				}

			}

		}

		// Chains to the treasure upload whenever the treasure counter is positive, whatever the
		// attempt upload's result.
		if(PlayerPrefs.GetInt("numTreasureAttemptSnapshots") > 0)
		{
			StartCoroutine(SendTreasureSnapshots());
		}

	}
	
	IEnumerator SendTreasureSnapshots()
	{
		string saveTreasureSnapshotLink = GRead.regURL + "?game=" + GRead.regGame + "&action=save_offline_treasure_attempt_data&userID=" + PlayGamesPlatform.Instance.GetUserId();
		string jsonString = JsonMapper.ToJson(GSave.savedTreasureData); 
		
		Dictionary<string,string> headers = new Dictionary<string,string>();
		headers.Add("Content-Type", "application/json");
		headers.Add("Content-Length", jsonString.Length.ToString());
		
		byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToCharArray());		
		
		WWW request = new WWW(saveTreasureSnapshotLink, pData, headers);
		// wait until the download is done
		yield return request;

		string message = request.error != null ? request.error : request.text;
		
		if (request.error == null)
		{
			JSONNode data = JSONNode.Parse(request.text);
			if(data != null && data["saved"] != null)
			{
				bool bSaved = data["saved"].AsBool;
				if(bSaved == true)
				{
					// Same rule as for attempt snapshots: the counter is cleared only after a
					// saved true reply.
					PlayerPrefs.SetInt("numTreasureAttemptSnapshots", 0);
					PlayerPrefs.Save();
				}
				
			}
			
		}

		yield return null;
	}

	IEnumerator SendTimeSpent()
	{
		// In the editor a fixed user ID stands in, because no Play Games user is signed in.
		string userID = Application.platform == RuntimePlatform.WindowsEditor ? "100000000000000000001" : PlayGamesPlatform.Instance.GetUserId();
		string saveTimeLink = GRead.regURL + "?game=" + GRead.regGame + "&action=save_chapter_times&userID=" + userID;
		Debug.Log ("-- SendTimeSpent saveLink: " + saveTimeLink);

		List<Dictionary<string, object>> timeDataList = new List<Dictionary<string, object>>();

		// Builds one entry per chapter, pairing the chapter code with that chapter's total time as
		// a string.
		for(int i = 0; i < GRead.numberOfChapters; i++)
		{
			Dictionary<string,object> timeData = new Dictionary<string, object>();
			timeData.Add ("chapterID", GRead.chapterCode[i]);
			timeData.Add ("time", GState.ttlTimeInApp[i].ToString());
			timeDataList.Add(timeData);
		}

		string jsonString = JsonMapper.ToJson(timeDataList); 
		Debug.Log ("--SendTimeSpent jsonString" + jsonString);
		
		Dictionary<string,string> headers = new Dictionary<string,string>();
		headers.Add("Content-Type", "application/json");
		headers.Add("Content-Length", jsonString.Length.ToString());
		
		byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToCharArray());		
		
		WWW request = new WWW(saveTimeLink, pData, headers);
		// wait until the download is done
		yield return request;

		string message = request.error != null ? request.error : request.text;
		Debug.Log ("--SendTimeSpent Response result: " + message);
	}


	public void OpenUpdatePopup(bool bForceUpdate)
	{
		updatePopup.SetActive(true);
		// In a forced update the close button is hidden, so the popup can only be left through the
		// update button.
		closePopupBtn.SetActive(!bForceUpdate);
	}
	
	public void UpdateButtonPressed()
	{
		Application.OpenURL(GRead.rateUrl);
	}
	
	public void CloseUpdatePopup()
	{
		updatePopup.SetActive(false);	
	}

	void SendVersionCheck ()
	{
		//Create a new instance of the form
		WWWForm form = new WWWForm();
		form.AddField("game", GRead.regGame);
		form.AddField("action", "get_version" );

		//send the URL to the server
		WWW request = new WWW(GRead.regURL, form); 

		StartCoroutine(WaitForVersionReq(request));

	}

	IEnumerator WaitForVersionReq (WWW req) {
		// wait until the download is done
		yield return req;

		string result = req.error == null ? req.text : req.error;
		Debug.Log("--WaitForVersionReq response = " + result);
		
		if (req.error == null)
		{
			JSONNode json = JSONNode.Parse(result);
			
			string version = json["version"];
			string appVersion = Application.version;
			
			string minVersion = json["min_version_required"];
			
			// System.Version needs at least major.minor, or the constructor throws. The app
			// version and both server fields must follow that form.
			Version serverVer = new Version(version);
	
			Version localVer = new Version(appVersion);
			
			Version minVer = new Version(minVersion);
			
			// For example, local 1.2 with server 1.4 shows the popup. If min_version_required is
			// 1.3, the update is forced; if it is 1.1, the popup can be closed.
			if(localVer < serverVer)
			{
				bool bForceUpdate = (localVer < minVer);
				OpenUpdatePopup(bForceUpdate);
			}
			
		}
	}

	public void GetNotifications()
	{
		//Create a new instance of the form
		WWWForm form = new WWWForm();
		form.AddField("game", GRead.regGame);
		form.AddField("action", "get_notifications" );
		form.AddField("userID", PlayGamesPlatform.Instance.GetUserId());

		//send the URL to the server
		WWW request = new WWW(GRead.regURL, form); 

		StartCoroutine(WaitForRequest(request, "get_notifications"));
	}

	IEnumerator ParseNotices()
	{
		Debug.Log ("--Notices: ParseNotices " + notices.Count);
		// The three arrays share indexes with notices, so entry i of each belongs to the same
		// notice.
		noticeAllLinks = new string [notices.Count];
		noticeSprites = new Sprite [notices.Count];
		noticesID = new int [notices.Count];

		for(int i = 0; i < notices.Count; i ++)
		{
			Debug.Log ("--Notices: Parse Notice work" + i);
			JSONNode notice = notices[i];

			int noticeNumber = notice["numtimes"].AsInt;
			int noticeId = notice["notificationID"].AsInt;
			string noticeSize = notice["size"].Value;
			string noticeLink = notice["link"].Value;

			noticeAllLinks[i] = noticeLink;
			noticesID[i] = noticeId;

			string noticeImage = notificationURL + notice["image"].Value;
			Debug.Log ("Image " + notice["image"].Value );
			WWW request = new WWW(noticeImage);
			// Images are downloaded one at a time in list order. A failed download leaves that
			// sprite null.
			yield return request;

			if (request.error == null)
			{
				Texture2D texture = request.texture;

				noticeSprites[i] = Sprite.Create(request.texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f,0.5f));
			}

			// The first notice is shown as soon as its own image arrives, while the later images
			// are still downloading.
			if(i == 0)
			{
				Debug.Log ("--Notices: Try to Show Notice 0");
				ShowNotice(0);
			}
		}
	}

	public void ShowNotice(int index)
	{
		Debug.Log ("--Notices: Show Notice " + index);
		// A notice with no sprite is skipped: nothing is shown, recorded or blocked.
		if(noticeSprites[index] != null)
		{
			activeNoticeLink = noticeAllLinks[index];
			noticeSprite.sprite2D = noticeSprites[index];
			noticeSprite.MakePixelPerfect();

			WWWForm form = new WWWForm();
			form.AddField("game", GRead.regGame);
			form.AddField("action", "watch_notification" );
			// Records the view on the server for this notification ID.
			form.AddField("notificationID", noticesID[index]);
			form.AddField("userID", PlayGamesPlatform.Instance.GetUserId());

			Debug.Log ("Server get version call");
			//send the URL to the server
			WWW request = new WWW(GRead.regURL, form); 
			
			StartCoroutine(WaitForRequest(request, "watch_notification"));

			TweenAlpha.Begin(noticeSprite.gameObject, 0.25f, 1);

			noticesCount = index;

			// Menu button colliders are turned off so taps reach the notice and not the menu
			// behind it.
			for(int i = 0; i < menuBtns.Length; i++)
			{
				menuBtns[i].GetComponent<BoxCollider2D>().enabled = false;
			}
		}

		
	}

	public void CloseNotice()
	{
		Debug.Log ("--Notices: Close Notice");
		TweenAlpha.Begin(noticeSprite.gameObject, 0.25f, 0);

		// Steps through the notices in order until the last index has been shown.
		if(noticesCount < notices.Count - 1)
		{
			noticesCount ++;
			Debug.Log("NoticeCalll AfterC close " + noticesCount);
			ShowNotice(noticesCount);
		}

		for(int i = 0; i < menuBtns.Length; i++)
		{
			menuBtns[i].GetComponent<BoxCollider2D>().enabled = true;
		}
	}

	public void ClickNotice()
	{
		if(!string.IsNullOrEmpty(activeNoticeLink))
		{
			Application.OpenURL(activeNoticeLink);
		}
	}

	public void ShowLCPopup()
	{
		// The scroll UI is hidden while the LC popup is shown, and CloseLCPopup turns it back on.
		scrollUI.SetActive(false);
		TweenAlpha.Begin(lcPopup, 0.25f, 1);
	}

	public void CloseLCPopup()
	{
		TweenAlpha.Begin(lcPopup, 0.25f, 0);
		scrollUI.SetActive(true);
	}
}
