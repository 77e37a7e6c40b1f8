/*
 * A touch button that shrinks to 90% while held and plays its sound on press. On release it calls
 * the A5_TreasureController method picked by buttonName, mostly after sending a "Buttons"
 * analytics event. The Escape key also triggers the "back" button while the hint screen shows.
 */
using UnityEngine;

public class B_TreaureButtons : MonoBehaviour, ITouchable3D {
	public string buttonName;
	public A5_TreasureController treasureController;
	
	private Vector3 normal;
	private Vector3 shrunk;

	public AudioClip buttonPressedSnd;
	
	void Start(){
		// z is forced to 1 in both cached scales; only x and y keep the scene's values.
		normal = new Vector3(transform.localScale.x, transform.localScale.y, 1.0f);
		shrunk = new Vector3(transform.localScale.x * 0.9f, transform.localScale.y * 0.9f, 1.0f);
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape) && buttonName == "back" && GState.LevelState == GState.eLevelState.HINTSCREEN){
			buttonActivated ();
		}
	}

	public void OnTouchBegan(){
		if(GState.gameSound){
			GetComponent<AudioSource>().PlayOneShot(buttonPressedSnd, 1.0f);
		}
		transform.localScale = shrunk;
	}
	public void OnTouchEnded(){
		// Scale is restored before the action runs, since the action may change screens.
		transform.localScale = normal;
		buttonActivated ();
	}
	public void OnTouchMoved(){
		transform.localScale = shrunk;
	}
	public void OnTouchStayed(){
		transform.localScale = shrunk;
	}
	
	/// <summary>
	/// Restores the button's size when the touch ends or moves off it, so it never stays shrunk.
	/// </summary>
	public void OnTouchEndedAnywhere(){
		transform.localScale = normal;
	}
	public void OnTouchMovedAnywhere(){
		transform.localScale = normal;
	}
	public void OnTouchStayedAnywhere(){}

	/// <summary>
	/// The checks are separate ifs, so a name matching none of them does nothing. "claim",
	/// "nextQuestion", "prevQuestion" and "revBack" send no analytics event.
	/// </summary>
	void buttonActivated(){
		if(buttonName == "playButton"){
			GState.sendAnalytic("Buttons", "s5_TreasureScene", "Play");
			treasureController.playButtonPressed();
		}

		if(buttonName == "claim"){
			treasureController.scholarshipPresssed();
		}

		if(buttonName == "back"){
			GState.sendAnalytic("Buttons", "s5_TreasureScene", "Back");
			treasureController.backButtonPressed();
		}
		if(buttonName == "next"){
			GState.sendAnalytic("Buttons", "s5_TreasureScene", "Next");
			treasureController.nextButtonPressed();
		}
		if(buttonName == "review"){
			GState.sendAnalytic("Buttons", "s5_TreasureScene", "Review");
			treasureController.reviewButtonPressed();
		}

		if(buttonName == "nextQuestion"){
			treasureController.nextRevQuestion();
		}
		if(buttonName == "prevQuestion"){
			treasureController.prevRevQuestion();
		}
		if(buttonName == "revBack"){
			treasureController.reviewBackButtonPressed();
		}
		if(buttonName == "leaderboard"){
			GState.sendAnalytic("Buttons", "s5_TreasureScene", "Leaderboard");
			treasureController.leaderboard();
		}
		if(buttonName == "gPlusButton"){
			GState.sendAnalytic("Buttons", "s5_TreasureScene", "gPlusButton");
			treasureController.gPlusButtonPressed();
		}
		if(buttonName == "closeBrainiacPopup"){
			GState.sendAnalytic("Buttons", "s5_TreasureScene", "closeBrainiacPopup");
			treasureController.brainiacPopupCrossPressed();
		}
	}
}
