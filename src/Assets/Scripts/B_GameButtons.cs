/*
 * A touchable game-screen button whose behaviour is chosen by the buttonName string set on each
 * instance. While it is pressed, the touch callbacks shrink it to 90% of its scale, and they
 * restore the scale when the touch ends. Only a release on the button itself runs buttonActivated.
 * That method tests buttonName against each known name, sends an analytics event for most of them,
 * and then calls the assigned A4_GameController or sets shared GState flags. The Escape key acts
 * as a tap, but only for the pause button on GAMESCREEN.
 */
using UnityEngine;

public class B_GameButtons : MonoBehaviour , ITouchable3D {
	public string buttonName;
	public A4_GameController gameController;

	private Vector3 normal;
	private Vector3 shrunk;
	public AudioClip buttonPressedSnd;
	public Sprite off;
	public Sprite on;

	void Start()
	{

		// Captures the editor-set scale as the idle size and forces z to 1; for example, a 2×2
		// button gives normal (2,2,1) and shrunk (1.8,1.8,1).
		normal 	= new Vector3(transform.localScale.x, transform.localScale.y, 1);
		shrunk 	= new Vector3(transform.localScale.x * 0.9f, transform.localScale.y * 0.9f, 1);
		// Every instance clears the shared replay flag, so the flag starts false whichever
		// button's Start runs first.
		GState.isReplayPressed = false;
	}

	void Update () {

		// Escape only triggers the pause button, and buttonActivated checks GAMESCREEN again
		// before it opens the quit popup.
		if(Input.GetKeyDown(KeyCode.Escape) && 
		   buttonName == "pause" && 
		   GState.LevelState == GState.eLevelState.GAMESCREEN )
		{
			buttonActivated();
		}

	}//Update
	
	
	public void OnTouchBegan() 
    {
		// The slideAudio toggle makes no click sound; every other name plays buttonPressedSnd when
		// game sound is on.
		if(GState.gameSound && buttonName != "slideAudio")
		{
			GetComponent<AudioSource>().PlayOneShot(buttonPressedSnd);
		}
		transform.localScale = shrunk;
	}
	
	
	public void OnTouchEnded() 
    {
		transform.localScale = normal;
		buttonActivated();
	}
	
	
	public void OnTouchMoved() 
    {
		transform.localScale = shrunk;
	}
	
	
	public void OnTouchStayed() 
    {
		transform.localScale = shrunk;
	}
	
	
	/// <summary>
	/// A release elsewhere only restores the scale, so dragging off the button cancels the press
	/// without activating it.
	/// </summary>
	public void OnTouchEndedAnywhere() 
    {
		transform.localScale = normal;
	}
	
	
	public void OnTouchMovedAnywhere() 
    {
		transform.localScale = normal;
	}
	
	
	public void OnTouchStayedAnywhere() 
    {
	}

	/// <summary>
	/// Runs each time the object is enabled, so the toggle's sprite matches the stored slideSound.
	/// Note that the sprite named off is shown while slide sound is on, and on while it is off.
	/// </summary>
	void OnEnable()
	{
		if(buttonName == "slideAudio")
		{
			if(GState.slideSound)
			{
				GetComponent<SpriteRenderer>().sprite = off;
			}
			else if(!GState.slideSound)
			{
				GetComponent<SpriteRenderer>().sprite = on;
			}
		}
	}
	
	/// <summary>
	/// Uses independent ifs, not else-if. Each name matches one branch, but pause also needs
	/// GAMESCREEN and the powerups need GState.isPowerupClickable, or the press does nothing.
	/// </summary>
	void buttonActivated()
	{
		if(buttonName == "notes")
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Notes");
			gameController.notesPressed();	
		}
		if(buttonName == "replay")
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Replay");

			// On the lost screen, replay calls the controller directly. Anywhere else it only
			// raises GState.isReplayPressed, which other scripts poll, such as
			// B_QuestionNumberCircles, which resets its sprite.
			if(GState.LevelState == GState.eLevelState.LOSTSCREEN)
			{
				gameController.lostReplayPressed();
			}
			else
			{
				GState.isReplayPressed = true;
			}
		}
		if(buttonName == "video")
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Video");

			// chapterNum and levelNum are 1-based, so chapter 2, level 3 reads videoLinks[1,2].
			Application.OpenURL(GRead.videoLinks[GState.chapterNum - 1, GState.levelNum - 1 ]);
		}

		if(buttonName == "pause" && GState.LevelState == GState.eLevelState.GAMESCREEN)
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Pause");
			gameController.openQuitPopup();
		}
		
		if(buttonName == "keepPlaying")
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Dialog keep playing");
			gameController.closeQuitPopup();
		}
		
		if(buttonName == "quit")
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Dialog Quit");
			gameController.quitPressed();
		}
		
		if(buttonName == "continue")
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Win Continue");
			gameController.continuePressed();
		}
		if(buttonName == "next")
		{
			GState.sendAnalytic("Buttons", "s4_Game", "To menu");
			gameController.performanceNextPressed();
		}
		if(buttonName == "learn")
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Loose Learn");
			gameController.lostLearnPressed();
		}
		if(buttonName == "backButton")
		{
			GState.sendAnalytic( "Buttons","s4_Game", "Back");
			gameController.backButtonPressed();
		}
		if(buttonName == "notes1")
		{
			GState.sendAnalytic("Buttons", "s4_Game", "MistakeNotes1");
			gameController.gameOverNotesPressed(1);
		}
		if(buttonName == "notes2")
		{
			GState.sendAnalytic("Buttons", "s4_Game", "MistakeNotes2");
			gameController.gameOverNotesPressed(2);
		}
		if(buttonName == "notes3")
		{
			GState.sendAnalytic("Buttons", "s4_Game", "MistakeNotes3");
			gameController.gameOverNotesPressed(3);
		}

		// Flips slideSound, saves it as 1 or 0, and swaps the sprite using the same mapping as
		// OnEnable. slidePlayPressed is then called in both cases.
		if(buttonName == "slideAudio")
		{
			if(GState.slideSound)
			{
				GState.sendAnalytic("Buttons", "s4_Game", "Mute slides audio");
				GState.slideSound = false;
				GSave.setSlideAudio(0);
				GetComponent<SpriteRenderer>().sprite = on;
				Debug.Log("one");
			}
			else if(!GState.slideSound)
			{
				GState.sendAnalytic("Buttons", "s4_Game", "Enable slide audio");
				GState.slideSound = true;
				GSave.setSlideAudio(1);
				GetComponent<SpriteRenderer>().sprite = off;
				Debug.Log("two");
			}
			gameController.slidePlayPressed();
		}

		if(buttonName == "powerupContinue")
		{
			gameController.popupContinuePressed();
		}

		if(buttonName == "hintOk")
		{
			gameController.hintOkPressed();
		}

		// The number passed to powerupPressed matches the name's suffix, 1 to 8.
		if(buttonName == "powerup1" && GState.isPowerupClickable)
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Powerup1");
			gameController.powerupPressed(1);
		}
		if(buttonName == "powerup2" && GState.isPowerupClickable)
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Powerup2");
			gameController.powerupPressed(2);
		}
		if(buttonName == "powerup3" && GState.isPowerupClickable)
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Powerup3");
			gameController.powerupPressed(3);
		}
		if(buttonName == "powerup4" && GState.isPowerupClickable)
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Powerup4");
			gameController.powerupPressed(4);
		}

		if(buttonName == "powerup5" && GState.isPowerupClickable)
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Powerup5");
			gameController.powerupPressed(5);
		}
		if(buttonName == "powerup6" && GState.isPowerupClickable)
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Powerup6");
			gameController.powerupPressed(6);
		}
		if(buttonName == "powerup7" && GState.isPowerupClickable)
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Powerup7");
			gameController.powerupPressed(7);
		}
		if(buttonName == "powerup8" && GState.isPowerupClickable)
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Powerup8");
			gameController.powerupPressed(8);
		}
		if(buttonName == "leaderboard" )
		{
			GState.sendAnalytic("Buttons", "s4_Game", "Leaderboard");
			gameController.leaderboardPressed();
		}
		
			
	}//buttonActivated()

}
