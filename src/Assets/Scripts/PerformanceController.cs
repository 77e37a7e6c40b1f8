/*
 * Shows a chapter's progress screens from saved per-level data in GSave and GRead. OnEnable fills
 * the chapter summary and gives one list tab per level a colour and a grade. enablePerfScreen
 * reads the level number from the tapped tab's name, stores it in tLevelNum and fills the detail
 * page: grade, hearts, current and past scores and times, feedback text and up to three note
 * buttons. The note callbacks record which note was opened in GState.perfNoteNumPressed. The next
 * enablePerfScreen call reads that value to play a flip animation through flipSprite and
 * flipSpriteBack. disablePerfScreen clears that state and returns to the list.
 */
using UnityEngine;

public class PerformanceController : MonoBehaviour {
	
	//---------Result page objects-------------
	public TextMesh goalCleared;
	public TextMesh coinsEarned;
	public TextMesh timeSpent;
	public TextMesh scholarship;
	
	//---------Performance page objects-------------
	public UI2DSprite header;
	public UI2DSprite bgPerformance;
	public UILabel titleText;  
	public UI2DSprite circle;
	public UILabel circleText;
	public UILabel coinsEarnedText;
	
	
	public UI2DSprite heart1;
	public UI2DSprite heart2;
	public UI2DSprite heart3;
	
	public UILabel currentAttemptScoreText;
	public UILabel attempt1ScoreText;
	public UILabel attempt2ScoreText;
	public UILabel attempt3ScoreText;
	public UILabel attempt4ScoreText;
	
	
	public UILabel currentAttemptTimeText;
	public UILabel attempt1TimeText;
	public UILabel attempt2TimeText;
	public UILabel attempt3TimeText;
	public UILabel attempt4TimeText;
	
	public UILabel feedbackText;
	
	public UI2DSprite notes1;
	public UI2DSprite notes2;
	public UI2DSprite notes3;
	
	public UI2DSprite miniNoteStatus1;
	public UI2DSprite miniNoteStatus2;
	public UI2DSprite miniNoteStatus3;
	
	public UILabel noMoreHwText;
	
	public Sprite blankNote;
	public Sprite tickNote;
	public Sprite crossNote;
	
	public GameObject scrollView;
	public Sprite whiteCircle;
	public Sprite redCircle;
	public Sprite yellowCircle;
	public Sprite greenCircle;
	/// <summary>
	/// Indexed by level slot j in OnEnable, so perfLevel, sTitleText, sCircle and sCircleText each
	/// need at least as many entries as the current chapter has levels.
	/// </summary>
	public GameObject[] perfLevel;
	
	public UILabel[] sTitleText;
	public UI2DSprite[] sCircle;
	public UILabel[] sCircleText;
	
	/// <summary>
	/// Holds the 1-based note column of each of the level's non-zero notes, with 0 for an empty
	/// slot; enablePerfScreen fills it, and the flip and notes callbacks read it.
	/// </summary>
	private int[] notesArray;
	public A3_MenuController menuController;
	/// <summary>
	/// The tab last passed to enablePerfScreen; being static, it is shared by every instance.
	/// </summary>
	public static GameObject lastObject;
	/// <summary>
	/// Zero-based index of the level whose detail page is open; flipSpriteBack and the notes
	/// callbacks read it, so they depend on enablePerfScreen having run first.
	/// </summary>
	private int tLevelNum;
	
	
	/// <summary>
	/// Unity calls this each time the object is activated, so the list and the summary are rebuilt
	/// from saved data on every show.
	/// </summary>
	void OnEnable()
	{
		Debug.Log("perf enabled");
		// GState.chapterNum is 1-based, hence the -1 when indexing the per-chapter tables.
		for(int j=0; j < GRead.totalNumberOfLevels[GState.chapterNum-1]; j++){
			perfLevel[j].SetActive(true);
			sTitleText[j].text = GRead.levelNames[GState.chapterNum-1, j];
			// Colour bands: 70 and up green, 40 to 69 yellow, 1 to 39 red, 0 white; a negative
			// score matches no branch and keeps whatever sprite is already there. For example, 55
			// gives yellow.
			if(GSave.levelTotalScore[j]>=70)
				sCircle[j].sprite2D = greenCircle;
			else if(GSave.levelTotalScore[j] >= 40 )
				sCircle[j].sprite2D = yellowCircle;
			else if(GSave.levelTotalScore[j] > 0)
				sCircle[j].sprite2D = redCircle;
			else if(GSave.levelTotalScore[j] == 0)
				sCircle[j].sprite2D = whiteCircle;
			
			// Grade bands from A1 (90 to 100) down to E2 (1 to 19); for example, 35 falls in 33 to
			// 39 and gives "D". A score of 0, over 100 or negative gives empty text.
			if(GSave.levelTotalScore[j]>=90 && GSave.levelTotalScore[j] <= 100)
				sCircleText[j].text = "A1";
			else if(GSave.levelTotalScore[j]>=80 && GSave.levelTotalScore[j] < 90)
				sCircleText[j].text = "A2";
			else if(GSave.levelTotalScore[j]>=70 && GSave.levelTotalScore[j] < 80)
				sCircleText[j].text = "B1";
			else if(GSave.levelTotalScore[j]>=60 && GSave.levelTotalScore[j] < 70)
				sCircleText[j].text = "B2";
			else if(GSave.levelTotalScore[j]>=50 && GSave.levelTotalScore[j] < 60)
				sCircleText[j].text = "C1";
			else if(GSave.levelTotalScore[j]>=40 && GSave.levelTotalScore[j] < 50)
				sCircleText[j].text = "C2";
			else if(GSave.levelTotalScore[j]>=33 && GSave.levelTotalScore[j] < 40)
				sCircleText[j].text = "D";
			else if(GSave.levelTotalScore[j]>=20 && GSave.levelTotalScore[j] < 33)
				sCircleText[j].text = "E1";
			else if(GSave.levelTotalScore[j]>0 && GSave.levelTotalScore[j] < 20)
				sCircleText[j].text = "E2";
			else if(GSave.levelTotalScore[j] == 0)
				sCircleText[j].text = string.Empty;
			else 
				sCircleText[j].text = string.Empty;
		}
		
		//--------result page----------
		int totalLearnedConcepts = 0;
		
		// A level counts as cleared only when its skillState is 2.
		for(int i=0; i<GRead.totalNumberOfLevels[GState.chapterNum-1]; i++)
		{
			if(GSave.skillState[i] == 2)
			{
				totalLearnedConcepts += 1;
			}
		}
		// For example, 3 cleared of 5 levels shows "3/5".
		goalCleared.text = string.Empty+totalLearnedConcepts+"/"+GRead.totalNumberOfLevels[GState.chapterNum-1];
		
		int totalScore = 0;
		int averageScore = 0;
		
		// Only cleared levels add to the total, so the average ignores levels not yet cleared.
		for(int i=0; i<GRead.totalNumberOfLevels[GState.chapterNum-1]; i++)
		{
			if(GSave.skillState[i] == 2)
			{
				totalScore = totalScore + GSave.levelTotalScore[i];
			}
		}
		// The guard avoids dividing by zero when nothing is cleared; integer division truncates,
		// so scores 85 and 70 give 155/2 = 77.
		if(totalLearnedConcepts != 0 )
			averageScore = totalScore/totalLearnedConcepts;
		else
			averageScore = 0;
		
		coinsEarned.text = string.Empty + averageScore + "%";
		
		// Expects a time string with at least one ':'; the first two fields are zero-padded to two
		// digits and any later field is dropped, so "5:7" shows "05:07".
		string[] timeSpentPerChapter = GState.ttlStringTimeInApp[GState.chapterNum-1].Split(':');
		if(timeSpentPerChapter[0].Length == 1)
			timeSpentPerChapter[0] = "0"+timeSpentPerChapter[0];
		if(timeSpentPerChapter[1].Length == 1)
			timeSpentPerChapter[1] = "0"+timeSpentPerChapter[1];
		
		timeSpent.text = string.Empty+timeSpentPerChapter[0]+":"+timeSpentPerChapter[1];
		
		int totalQAttempted = 0;
		// Sums every entry of levelQAttempted, not just the current chapter's level count.
		for(int i=0; i<GSave.levelQAttempted.Length; i++)
		{
			totalQAttempted += GSave.levelQAttempted[i];
		}
		scholarship.text = totalQAttempted.ToString();
		
		//---------Performance-------------
		notes1.gameObject.SetActive(false);
		notes2.gameObject.SetActive(false);
		notes3.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Expects the tab to be named "perfTab" followed by a 1-based level number, so "perfTab3"
	/// gives tLevelNum 2.
	/// </summary>
	public void enablePerfScreen(GameObject go)
	{
		lastObject = go;
		// Analytics is skipped when running in the Windows editor.
		if(Application.platform != RuntimePlatform.WindowsEditor)
			GState.sendAnalytic ("Buttons", "s3_MenuScene", "PerfLevel-"+go.name);
		string levelName = go.name;
		levelName = levelName.Replace("perfTab",string.Empty);
		int.TryParse(levelName, out tLevelNum);
		tLevelNum--;
		
		titleText.text = GRead.levelNames[GState.chapterNum-1,tLevelNum]; 
		
		// Same colour and grade bands as the list tabs in OnEnable, applied to the selected level.
		if(GSave.levelTotalScore[tLevelNum]>=70)
			circle.sprite2D = greenCircle;
		else if(GSave.levelTotalScore[tLevelNum] >= 40 )
			circle.sprite2D = yellowCircle;
		else if(GSave.levelTotalScore[tLevelNum] > 0)
			circle.sprite2D = redCircle;
		else if(GSave.levelTotalScore[tLevelNum] == 0)
			circle.sprite2D = whiteCircle;
		
		if(GSave.levelTotalScore[tLevelNum]>=90 && GSave.levelTotalScore[tLevelNum] <= 100)
			circleText.text = "A1";
		else if(GSave.levelTotalScore[tLevelNum]>=80 && GSave.levelTotalScore[tLevelNum] < 90)
			circleText.text = "A2";
		else if(GSave.levelTotalScore[tLevelNum]>=70 && GSave.levelTotalScore[tLevelNum] < 80)
			circleText.text = "B1";
		else if(GSave.levelTotalScore[tLevelNum]>=60 && GSave.levelTotalScore[tLevelNum] < 70)
			circleText.text = "B2";
		else if(GSave.levelTotalScore[tLevelNum]>=50 && GSave.levelTotalScore[tLevelNum] < 60)
			circleText.text = "C1";
		else if(GSave.levelTotalScore[tLevelNum]>=40 && GSave.levelTotalScore[tLevelNum] < 50)
			circleText.text = "C2";
		else if(GSave.levelTotalScore[tLevelNum]>=33 && GSave.levelTotalScore[tLevelNum] < 40)
			circleText.text = "D";
		else if(GSave.levelTotalScore[tLevelNum]>=20 && GSave.levelTotalScore[tLevelNum] < 33)
			circleText.text = "E1";
		else if(GSave.levelTotalScore[tLevelNum]>0 && GSave.levelTotalScore[tLevelNum] < 20)
			circleText.text = "E2";
		else if(GSave.levelTotalScore[tLevelNum] == 0)
			circleText.text = string.Empty;
		else 
			circleText.text = string.Empty;
		
		coinsEarnedText.text = GSave.levelTotalScore[tLevelNum].ToString();
		
		// Shows as many hearts as levelHearts holds, from 0 to 3; any other value leaves the
		// hearts as they were.
		if(GSave.levelHearts[tLevelNum] == 3)
		{
			heart1.gameObject.SetActive(true);
			heart2.gameObject.SetActive(true);
			heart3.gameObject.SetActive(true);
		}
		else if(GSave.levelHearts[tLevelNum] == 2)
		{
			heart1.gameObject.SetActive(true);
			heart2.gameObject.SetActive(true);
			heart3.gameObject.SetActive(false);
		}
		else if(GSave.levelHearts[tLevelNum] == 1)
		{
			heart1.gameObject.SetActive(true);
			heart2.gameObject.SetActive(false);
			heart3.gameObject.SetActive(false);
		}
		else if(GSave.levelHearts[tLevelNum] == 0)
		{
			heart1.gameObject.SetActive(false);
			heart2.gameObject.SetActive(false);
			heart3.gameObject.SetActive(false);
		}
		
		// A zero is shown as "-" for no attempt. oldScores column 0 fills attempt4 and column 3
		// fills attempt1, so the stored columns appear in reverse order.
		currentAttemptScoreText.text = (GSave.levelTotalScore[tLevelNum]==0)?"-":GSave.levelTotalScore[tLevelNum]+"%";
		attempt4ScoreText.text = (GSave.oldScores[tLevelNum,0]==0) ? "-" : GSave.oldScores[tLevelNum,0] + "%";
		attempt3ScoreText.text = (GSave.oldScores[tLevelNum,1]==0) ? "-" : GSave.oldScores[tLevelNum,1] + "%";
		attempt2ScoreText.text = (GSave.oldScores[tLevelNum,2]==0) ? "-" : GSave.oldScores[tLevelNum,2] + "%";
		attempt1ScoreText.text = (GSave.oldScores[tLevelNum,3]==0) ? "-" : GSave.oldScores[tLevelNum,3] + "%";
		
		// levelTPQ and oldSpeeds are shown with an "s" suffix, using the same zero-as-"-" rule and
		// the same reversed column order as the scores.
		currentAttemptTimeText.text = (GSave.levelTPQ[tLevelNum]==0)?"-":GSave.levelTPQ[tLevelNum]+"s";
		attempt4TimeText.text = (GSave.oldSpeeds[tLevelNum,0]==0) ? "-" : GSave.oldSpeeds[tLevelNum,0] + "s";
		attempt3TimeText.text = (GSave.oldSpeeds[tLevelNum,1]==0) ? "-" : GSave.oldSpeeds[tLevelNum,1] + "s";
		attempt2TimeText.text = (GSave.oldSpeeds[tLevelNum,2]==0) ? "-" : GSave.oldSpeeds[tLevelNum,2] + "s";
		attempt1TimeText.text = (GSave.oldSpeeds[tLevelNum,3]==0) ? "-" : GSave.oldSpeeds[tLevelNum,3] + "s";
		
		string feedbackMessage=string.Empty;
		
		// The message is chosen by hearts (0 Lack, 1 Fair, 2 Good, 3 Strong) and by levelTPQ bands
		// 0 to 7, over 7 up to 14, and over 14 up to 20. For example, 2 hearts and a TPQ of 10
		// give the Good, average-speed text. Hearts outside 0 to 3 or a TPQ outside 0 to 20 leave
		// the message empty.
		if(GSave.levelHearts[tLevelNum]==0){
			if(GSave.levelTPQ[tLevelNum] >=0 && GSave.levelTPQ[tLevelNum] <=7)
			{
				feedbackMessage = "Lack conceptual Clarity, Go through Notes! You answer fast. Take time to answer correctly.";	
			}
			if(GSave.levelTPQ[tLevelNum] >7 && GSave.levelTPQ[tLevelNum] <=14)
			{
				feedbackMessage = "Lack conceptual Clarity, Go through Notes! Your speed is Average. Practice more.";	
			}
			if(GSave.levelTPQ[tLevelNum] > 14 && GSave.levelTPQ[tLevelNum] <=20)
			{
				feedbackMessage = "Lack conceptual Clarity, Go through Notes! You answer slow. Practice hard.";	
			}
		}
		if(GSave.levelHearts[tLevelNum]==1){
			if(GSave.levelTPQ[tLevelNum] >=0 && GSave.levelTPQ[tLevelNum] <=7)
			{
				feedbackMessage = "Fair conceptual Clarity, Go through Notes! You answer fast. Take time to answer correctly.";	
			}
			if(GSave.levelTPQ[tLevelNum] >7 && GSave.levelTPQ[tLevelNum] <=14)
			{
				feedbackMessage = "Fair conceptual Clarity, Go through Notes! Your speed is Average. Practice more to answer faster.";	
			}
			if(GSave.levelTPQ[tLevelNum] > 14 && GSave.levelTPQ[tLevelNum] <=20)
			{
				feedbackMessage = "Fair conceptual Clarity, Go through Notes! You answer slow. Practice hard to answer faster.";	
			}
		}
		if(GSave.levelHearts[tLevelNum]==2){
			if(GSave.levelTPQ[tLevelNum] >=0 && GSave.levelTPQ[tLevelNum] <=7)
			{
				feedbackMessage = "Good conceptual Clarity, Go through Notes! You answer fast. Take time to answer correctly.";	
			}
			if(GSave.levelTPQ[tLevelNum] >7 && GSave.levelTPQ[tLevelNum] <=14)
			{
				feedbackMessage = "Good conceptual Clarity, Go through Notes! Your speed is Average. Practice more to answer faster.";	
			}
			if(GSave.levelTPQ[tLevelNum] > 14 && GSave.levelTPQ[tLevelNum] <=20)
			{
				feedbackMessage = "Good conceptual Clarity, Go through Notes! You answer slow. Practice hard to answer faster.";	
			}
		}
		if(GSave.levelHearts[tLevelNum]==3){
			if(GSave.levelTPQ[tLevelNum] >=0 && GSave.levelTPQ[tLevelNum] <=7)
			{
				feedbackMessage = "Strong conceptual Clarity! You answer fast. You're doing great !!!";	
			}
			if(GSave.levelTPQ[tLevelNum] >7 && GSave.levelTPQ[tLevelNum] <=14)
			{
				feedbackMessage = "Strong conceptual Clarity! Your speed is Average. Answer faster with a little practice.";	
			}
			if(GSave.levelTPQ[tLevelNum] > 14 && GSave.levelTPQ[tLevelNum] <=20)
			{
				feedbackMessage = "Strong conceptual Clarity! You answer slow. Need more practice to answer faster.";	
			}
		}
		
		feedbackText.text = feedbackMessage;
		// A level with score 0 shows no feedback, whatever its hearts and time.
		if(GSave.levelTotalScore[tLevelNum]==0)
			feedbackText.text = string.Empty;
		// -1 marks an empty slot; the +1 step below turns an empty slot into 0 and note column i
		// into i+1.
		notesArray = new int[3]{-1,-1,-1};
		
		int j=0;
		// Collects, in order, the columns of the level's four note entries that are above 0. For
		// example, the row {0,2,0,1} gives {1,3,-1}, which becomes {2,4,0} after the increment.
		for(int i=0; i<4; i++)
		{
			if(GSave.notes[tLevelNum,i] > 0)
			{
				notesArray[j] = i;
				j++;
			}
		}
		
		for(int i=0; i<3; i++)
		{
			notesArray[i]++;
		}
		
		// A slot is shown only when it holds a note; a note value of 1 shows the blank icon, 2 the
		// tick and 3 the cross.
		if(notesArray[0] >0)
		{
			Debug.Log("notes array: " + GSave.notes[tLevelNum,notesArray[0]-1]);
			notes1.gameObject.SetActive(true);
			// On a fresh open (perfNoteNumPressed 0) the icon is set directly. On return from the
			// note this slot opened, with revisePressed set, the icon flips instead and
			// flipSpriteBack sets the sprite at the midpoint. Any other state leaves the icon
			// unchanged.
			if(GState.perfNoteNumPressed==0){
				if(GSave.notes[tLevelNum,notesArray[0]-1]==1 )
				{
					miniNoteStatus1.sprite2D = blankNote;
				}
				else if(GSave.notes[tLevelNum,notesArray[0]-1]==2)
				{
					miniNoteStatus1.sprite2D = tickNote;
				}
				else if(GSave.notes[tLevelNum,notesArray[0]-1]==3)
				{
					miniNoteStatus1.sprite2D = crossNote;
				}
			}
			else
			if(GState.perfNoteNumPressed==1 && GState.revisePressed ){
				flipSprite(miniNoteStatus1);
			}
		}
		
		if(notesArray[1] >0)
		{
			notes2.gameObject.SetActive(true);
			if(GState.perfNoteNumPressed==0){
				if(GSave.notes[tLevelNum,notesArray[1]-1]==1 )
				{
					miniNoteStatus2.sprite2D = blankNote;
				}
				else if(GSave.notes[tLevelNum,notesArray[1]-1]==2)
				{
					miniNoteStatus2.sprite2D = tickNote;
				}
				else if(GSave.notes[tLevelNum,notesArray[1]-1]==3)
				{
					miniNoteStatus2.sprite2D = crossNote;
				}
			}
			else
			if(GState.perfNoteNumPressed==2 && GState.revisePressed ){
				flipSprite(miniNoteStatus2);
			}
		}
		
		if(notesArray[2] >0)
		{
			notes3.gameObject.SetActive(true);
			if(GState.perfNoteNumPressed==0){
				if(GSave.notes[tLevelNum,notesArray[2]-1]==1 )
				{
					miniNoteStatus3.sprite2D = blankNote;
				}
				else if(GSave.notes[tLevelNum,notesArray[2]-1]==2)
				{
					miniNoteStatus3.sprite2D = tickNote;
				}
				else if(GSave.notes[tLevelNum,notesArray[2]-1]==3)
				{
					miniNoteStatus3.sprite2D = crossNote;
				}
			}
			else
			if(GState.perfNoteNumPressed==3 && GState.revisePressed ){
				flipSprite(miniNoteStatus3);
			}
		}
		
		// All three slots at 0 means the level has no notes.
		if(notesArray[0] == 0 && notesArray[1] == 0 && notesArray[2] == 0 )
			noMoreHwText.text = "No homework";
		else
			noMoreHwText.text = string.Empty;
		
		// Swaps the level list for the detail page.
		scrollView.SetActive(false);
		header.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Squashes the icon to zero width over 0.5 s, then iTween calls flipSpriteBack on this object
	/// by name, so that method's name must stay as it is.
	/// </summary>
	private void flipSprite(UI2DSprite spriteObj){
		iTween.ScaleTo(spriteObj.gameObject, iTween.Hash("scale",new Vector3(0f,1f,1f), "time",0.5f, "easetype", iTween.EaseType.easeInCubic, 
			"oncomplete", "flipSpriteBack", "oncompletetarget", this.gameObject));
	}
	
	/// <summary>
	/// Picks the slot from GState.perfNoteNumPressed, applies the sprite for its current
	/// GSave.notes value while the icon has no width, then scales it back to full size.
	/// </summary>
	void flipSpriteBack(){
		if(GState.perfNoteNumPressed==1){
			if(GSave.notes[tLevelNum,notesArray[0]-1]==1 )
			{
				miniNoteStatus1.sprite2D = blankNote;
			}
			else if(GSave.notes[tLevelNum,notesArray[0]-1]==2)
			{
				miniNoteStatus1.sprite2D = tickNote;
			}
			else if(GSave.notes[tLevelNum,notesArray[0]-1]==3)
			{
				miniNoteStatus1.sprite2D = crossNote;
			}
			
			iTween.ScaleTo(miniNoteStatus1.gameObject, iTween.Hash("scale",new Vector3(1f,1f,1f), "time",0.5f, "easetype", iTween.EaseType.easeInCubic));
		}
		else
		if(GState.perfNoteNumPressed==2){
			if(GSave.notes[tLevelNum,notesArray[1]-1]==1 )
			{
				miniNoteStatus2.sprite2D = blankNote;
			}
			else if(GSave.notes[tLevelNum,notesArray[1]-1]==2)
			{
				miniNoteStatus2.sprite2D = tickNote;
			}
			else if(GSave.notes[tLevelNum,notesArray[1]-1]==3)
			{
				miniNoteStatus2.sprite2D = crossNote;
			}
			
			iTween.ScaleTo(miniNoteStatus2.gameObject, iTween.Hash("scale",new Vector3(1f,1f,1f), "time",0.5f, "easetype", iTween.EaseType.easeInCubic));
		}
		else
		if(GState.perfNoteNumPressed==3){
			if(GSave.notes[tLevelNum,notesArray[2]-1]==1 )
			{
				miniNoteStatus3.sprite2D = blankNote;
			}
			else if(GSave.notes[tLevelNum,notesArray[2]-1]==2)
			{
				miniNoteStatus3.sprite2D = tickNote;
			}
			else if(GSave.notes[tLevelNum,notesArray[2]-1]==3)
			{
				miniNoteStatus3.sprite2D = crossNote;
			}
			
			iTween.ScaleTo(miniNoteStatus3.gameObject, iTween.Hash("scale",new Vector3(1f,1f,1f), "time",0.5f, "easetype", iTween.EaseType.easeInCubic));
		}	
	}
	//---------------------notes button callbacks--------------------
	public void notes1Pressed(){
		// Builds noteValue as "level.column", both 1-based; for example, tLevelNum 2 with
		// notesArray[0] = 4 gives "3.4". It records slot 1 and its current icon in GState so the
		// next enablePerfScreen can flip the icon on return.
		GState.sendAnalytic ("Buttons", "s3_MenuScene", "MistakeNotes1");
		header.gameObject.SetActive(false);
		int levelToShow = tLevelNum+1;
		GState.noteValue = string.Empty + levelToShow + "." + notesArray[0];
		menuController.onNotes(levelToShow);
		GState.perfNoteNumPressed = 1;
		GState.notesStatusCircle = miniNoteStatus1.sprite2D;
	}
	
	/// <summary>
	/// Same as notes1Pressed, for the second note slot.
	/// </summary>
	public void notes2Pressed(){
		GState.sendAnalytic ("Buttons", "s3_MenuScene", "MistakeNotes2");
		header.gameObject.SetActive(false);
		int levelToShow = tLevelNum+1;
		GState.noteValue = string.Empty + levelToShow + "." + notesArray[1];
		menuController.onNotes(levelToShow);
		GState.perfNoteNumPressed = 2;
		GState.notesStatusCircle = miniNoteStatus2.sprite2D;
	}
	
	/// <summary>
	/// Same as notes1Pressed, for the third note slot.
	/// </summary>
	public void notes3Pressed(){
		GState.sendAnalytic ("Buttons", "s3_MenuScene", "MistakeNotes3");
		header.gameObject.SetActive(false);
		int levelToShow = tLevelNum+1;
		GState.noteValue = string.Empty + levelToShow + "." + notesArray[2];
		menuController.onNotes(levelToShow);
		GState.perfNoteNumPressed = 3;
		GState.notesStatusCircle = miniNoteStatus3.sprite2D;
	}
	//----------------------------------------------------------------
	public void reset()
	{
		// Returns to the list like disablePerfScreen but leaves the GState note state untouched.
		scrollView.SetActive(true);
		header.gameObject.SetActive(false);
	}
	
	public void enableHeader()
	{
		header.gameObject.SetActive(true);
	}
	
	public void disablePerfScreen(GameObject go)
	{
		Debug.Log("disable perf screen");
		// Clearing the note state makes the next enablePerfScreen set the icons directly instead
		// of flipping them.
		GState.perfNoteNumPressed = 0;
		GState.revisePressed = false;
		GState.notesStatusCircle = null;
		notes1.gameObject.SetActive(false);
		notes2.gameObject.SetActive(false);
		notes3.gameObject.SetActive(false);
		scrollView.SetActive(true);
		header.gameObject.SetActive(false);
	}
}
