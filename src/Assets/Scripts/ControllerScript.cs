/*
 * Runs an adaptive multiple-choice quiz. It parses EditMe.QuestionBank, shows random unused
 * questions from five index sets, and moves between sets by streaks and mistakes. When the score
 * reaches 50, or on the third mistake, it writes EditMe.path and winLose and loads "GameOver"
 * after three seconds. Answered entries in the set lists are overwritten with -2 for correct or -1
 * for wrong. Negative entries mark used questions, and -1 marks a set that holds a mistake.
 * ansButtonsState blocks input from an answer until the next question shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControllerScript : MonoBehaviour {

	public UILabel questionText;
	public UILabel solutionText;
	public UILabel optionA;
	public UILabel optionB;
	public UILabel optionC;
	public UILabel optionD;
	public UILabel correctWrongText;
	public UILabel winLostText;
	
	private string answer;

	private enum AnswerButtonsState {
		IDLE,
		TOUCHABLE,
		UNTOUCHABLE
	}


	private enum QuestionSetState {
		Q_SET_1,
		Q_SET_2,
		Q_SET_3,
		Q_SET_4,
		Q_SET_5
	}
	
	private AnswerButtonsState ansButtonsState;
	private QuestionSetState qSetState;
	private string[] questions;
	private string[] answers;
	private string[] solutionsLong;
	private string[] optionsA;
	private string[] optionsB;
	private string[] optionsC;
	private string[] optionsD;
	private string[] questionIds;

	/// <summary>
	/// Each list holds indexes into the parsed question arrays.
	/// </summary>
	private List<int> qSet1;
	private List<int> qSet2;
	private List<int> qSet3;
	private List<int> qSet4;
	private List<int> qSet5;

	/// <summary>
	/// i is a shared counter reused by several methods' loops.
	/// </summary>
	private int i;
	private int j;
	private int k;

	private string currentQuestion;
	private string currentAnswer;
	private string currentSoultionLong;
	private string currentOptionA;
	private string currentOptionB;
	private string currentOptionC;
	private string currentOptionD;
	private string currentQuestionId;
	private int indexOfQSet;
	/// <summary>
	/// This is the position within the current set, which setMarkerOnQuestion later overwrites.
	/// That is why the marker must be set before qSetState changes.
	/// </summary>
	private int indexOfLocalQSet;

	private int rightQuestions;
	private int wrongQuestions;
	private int continuousCorrects;

	private List<string> listOfIds;

	private int score;

	void Start () {
		ansButtonsState = AnswerButtonsState.TOUCHABLE;
		rightQuestions = 0;
		wrongQuestions = 0;
		continuousCorrects = 0;
		score = 0;

		listOfIds = new List<string>();

		qSet1 = new List<int>{0,1,2,3};
		qSet2 = new List<int>{4,5,6,7};

		qSet3 = new List<int>{16,17,18};
		qSet4 = new List<int>{8,9,12,13,15,19,20};
		qSet5 = new List<int>{10,11,14};

		initQuestionArrays();

		print ("get questions set 1");
		qSetState = QuestionSetState.Q_SET_1;
		displayFromQSet ();
	}

	void initQuestionArrays(){
		int len = EditMe.QuestionBank.Length;

		questions = new string[len];
		optionsA = new string[len];
		optionsB = new string[len];
		optionsC = new string[len];
		optionsD = new string[len];
		answers = new string[len];
		solutionsLong = new string[len];
		questionIds = new string[len];

		for(i=0; i<len; i++){
			// Each entry needs at least eight '@'-separated fields: question, options A–D, answer,
			// long solution and id. Fewer fields throw an index error.
			string[] separateQuestion = EditMe.QuestionBank[i].Split('@');

			questions[i] = separateQuestion[0];
			optionsA[i] = separateQuestion[1];
			optionsB[i] = separateQuestion[2];
			optionsC[i] = separateQuestion[3];
			optionsD[i] = separateQuestion[4];
			answers[i] = separateQuestion[5];
			solutionsLong[i] = separateQuestion[6];
			questionIds[i] = separateQuestion[7];
		}
	}

	void displayFromQSet(){
		List<int> qSet = new List<int>();
		
		if(qSetState == QuestionSetState.Q_SET_1){
			qSet = qSet1;
		}
		else if(qSetState == QuestionSetState.Q_SET_2){
			qSet = qSet2;
		}
		else if(qSetState == QuestionSetState.Q_SET_3){
			qSet = qSet3;
		}
		else if(qSetState == QuestionSetState.Q_SET_4){
			qSet = qSet4;
		}
		else if(qSetState == QuestionSetState.Q_SET_5){
			qSet = qSet5;
		}

		// A set with no entries of zero or more has been fully answered.
		if(!qSet.Exists(q => q >= 0)){
			qSetState = QuestionSetState.Q_SET_5;	// the set is used up: go on with set 5
			qSet = qSet5;
		}
		
		int len = qSet.Count;
		
		indexOfLocalQSet = Random.Range(0, len);

		// Random index positions are redrawn until one falls on an unanswered entry.
		while(wrongQuestions < 3){
			if(qSet[indexOfLocalQSet] < 0){
				indexOfLocalQSet = Random.Range(0, len);
			}

			if(qSet[indexOfLocalQSet] >= 0){
				break;
			}
		}

		indexOfQSet = qSet[indexOfLocalQSet];

		currentQuestion = questions[indexOfQSet];	
		currentOptionA = optionsA[indexOfQSet];
		currentOptionB = optionsB[indexOfQSet];
		currentOptionC = optionsC[indexOfQSet];
		currentOptionD = optionsD[indexOfQSet];
		currentAnswer = answers[indexOfQSet];
		currentSoultionLong = solutionsLong[indexOfQSet];
		currentQuestionId = questionIds[indexOfQSet];
		
		questionText.text = currentQuestion;
		solutionText.text = currentSoultionLong;

		optionA.text = currentOptionA;
		optionB.text = currentOptionB;
		optionC.text = currentOptionC;
		optionD.text = currentOptionD;
	}

	void Update () {
		correctWrongText.text = "Mistakes: " + wrongQuestions + ", Correct in a row: " + continuousCorrects;
	}

	//=====================================================
	// functions that works at different UI states
	//=====================================================

	public void answerOptionPressed(GameObject obj){
		if(ansButtonsState == AnswerButtonsState.TOUCHABLE){
			// The character at index 7 of the pressed object's name must equal the answer field,
			// so button names need at least eight characters.
			if(currentAnswer == obj.name.Substring(7,1)){
				print ("correct");
				setMarkerOnQuestion(-2);
				rightQuestions++;
				continuousCorrects++;

				// Each id gets "1" appended for correct or "0" for wrong, building the answer path
				// that is passed to the next scene.
				string ids = currentQuestionId + "1";
				listOfIds.Add(ids);

				// Score is added before the state changes, so points come from the set the
				// question came from.
				setScore();

				if(qSetState == QuestionSetState.Q_SET_1){
					qSetState = QuestionSetState.Q_SET_2;
				}
				else if(qSetState == QuestionSetState.Q_SET_2){
					qSetState = QuestionSetState.Q_SET_3;
				}
				else if(qSetState == QuestionSetState.Q_SET_3 && getQuestionSetsWrong() < 2 && continuousCorrects == 3){
					qSetState = QuestionSetState.Q_SET_4;
				}
				else if(qSetState == QuestionSetState.Q_SET_3 && getQuestionSetsWrong() == 2 && continuousCorrects < 3){
					qSetState = QuestionSetState.Q_SET_5;
				}

				else if(qSetState == QuestionSetState.Q_SET_5 && getQuestionSetsWrong() < 2 && continuousCorrects == 3){
					qSetState = QuestionSetState.Q_SET_4;
				}
				else if(qSetState == QuestionSetState.Q_SET_5 && getQuestionSetsWrong() < 2 && continuousCorrects <3){
					qSetState = QuestionSetState.Q_SET_5;
				}

				print (qSetState);

				// For example, 10 + 10 + 10 from sets 1–3 plus 20 from set 4 reaches 50.
				if(score >= 50){
					print ("i won yaay!");
					EditMe.path = convertListToString(listOfIds);
					winLostText.text = "You win!";
					EditMe.winLose = "You win!";
					StartCoroutine(WaitAndChangeScene());
				}
				else{
					StartCoroutine(WaitAndChangeQuestion());
				}
			}
			else{
				wrongQuestions++;
				print ("wrong");
				// On the third mistake, the question gets no marker and the game ends.
				if(wrongQuestions < 3){
					setMarkerOnQuestion(-1);

					string ids = currentQuestionId + "0";
					listOfIds.Add(ids);

					StartCoroutine(WaitAndChangeQuestion());
					continuousCorrects = 0;
				}
				else{
					string ids = currentQuestionId + "0";
					listOfIds.Add(ids);
					EditMe.path = convertListToString(listOfIds);
					winLostText.text = "You lose!";
					print ("Game over nigga");
					StartCoroutine(WaitAndChangeScene());
					EditMe.winLose = "You lose!";
				}
			}

			// This blocks repeated presses until WaitAndChangeQuestion re-enables the buttons.
			ansButtonsState = AnswerButtonsState.UNTOUCHABLE;
		}
	}

	void setMarkerOnQuestion(int value){
		List<int> qSet = new List<int>();

		if(qSetState == QuestionSetState.Q_SET_1){
			qSet1[indexOfLocalQSet] = value;
		}
		else if(qSetState == QuestionSetState.Q_SET_2){
			qSet2[indexOfLocalQSet] = value;
		}
		else if(qSetState == QuestionSetState.Q_SET_3){
			qSet3[indexOfLocalQSet] = value;
		}
		else if(qSetState == QuestionSetState.Q_SET_4){
			qSet4[indexOfLocalQSet] = value;
		}
		else if(qSetState == QuestionSetState.Q_SET_5){
			qSet5[indexOfLocalQSet] = value;
		}

		print (string.Empty + qSet1[0] + "," + qSet1[1] + "," + qSet1[2] + "," + qSet1[3]);
	}

	/// <summary>
	/// Counts how many sets contain at least one -1, from 0 to 5. Each loop stops at the first hit,
	/// so a set counts once however many mistakes it holds.
	/// </summary>
	int getQuestionSetsWrong(){
		int totalSetsWrong = 0;	

		for(i = 0; i < qSet1.Count; i++){
			if(qSet1[i] == -1){
				totalSetsWrong++;
				break;
			}
		}

		for(i = 0; i < qSet2.Count; i++){
			if(qSet2[i] == -1){
				totalSetsWrong++;
				break;
			}
		}

		for(i = 0; i < qSet3.Count; i++){
			if(qSet3[i] == -1){
				totalSetsWrong++;
				break;
			}
		}

		for(i = 0; i < qSet4.Count; i++){
			if(qSet4[i] == -1){
				totalSetsWrong++;
				break;
			}
		}

		for(i = 0; i < qSet5.Count; i++){
			if(qSet5[i] == -1){
				totalSetsWrong++;
				break;
			}
		}

		return totalSetsWrong;
	}

	/// <summary>
	/// Each correct answer scores 10, except in set 4, where it scores 20.
	/// </summary>
	void setScore(){
		if(qSetState == QuestionSetState.Q_SET_1){
			score += 10;
		}
		else if(qSetState == QuestionSetState.Q_SET_2){
			score += 10;
		}
		else if(qSetState == QuestionSetState.Q_SET_3){
			score += 10;
		}
		else if(qSetState == QuestionSetState.Q_SET_4){
			score += 20;
		}
		else if(qSetState == QuestionSetState.Q_SET_5){
			score += 10;
		}
	}

	IEnumerator WaitAndChangeQuestion(){
		yield return new WaitForSeconds(1);
		displayFromQSet();
		ansButtonsState = AnswerButtonsState.TOUCHABLE;
	}

	IEnumerator WaitAndChangeScene(){
		yield return new WaitForSeconds(3);
		Application.LoadLevel("GameOver");
	}

	/// <summary>
	/// Every id is followed by ", ", so ids "a1" and "b0" give "a1, b0, " with a trailing
	/// separator.
	/// </summary>
	string convertListToString(List<string> ids){
		string val = string.Empty;

		int len = ids.Count;

		for(i = 0; i < len; i++){
			val = val + ids[i] + ", ";
		}

		return val;
	}
}
