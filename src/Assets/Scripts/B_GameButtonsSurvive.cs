/*
 * Uses the same touch-scaling pattern as B_GameButtons but drives an A62_Survive controller, with
 * no analytics events, no Escape-key handling and no sprite swap for the slide-audio toggle. A
 * release on the button runs buttonActivated, which dispatches on buttonName. Start clears
 * GState.isReplayPressed.
 */
using UnityEngine;

public class B_GameButtonsSurvive : MonoBehaviour , ITouchable3D {
	public string buttonName;
	public A62_Survive gameController;

	private Vector3 normal;
	private Vector3 shrunk;
	public AudioClip buttonPressedSnd;
	


	void Start()
	{

		normal 	= new Vector3(transform.localScale.x, transform.localScale.y, 1);
		shrunk 	= new Vector3(transform.localScale.x * 0.9f, transform.localScale.y * 0.9f, 1);
		GState.isReplayPressed = false;
	}
	
	
	public void OnTouchBegan() 
    {
		if(GState.gameSound  && buttonName != "slideAudio")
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
	
	void buttonActivated()
	{
		if(buttonName == "notes")
		{
			gameController.notesPressed();	
		}
		if(buttonName == "replay")
		{
			// Replay on the lost screen goes straight to the controller; otherwise it only sets
			// the shared flag for other scripts to poll.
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
			// The level column is integer-divided by 4, so levels 1–4 use column 0 and 5–8 use
			// column 1; for example, levelNum 6 gives (6-1)/4 = 1.
			Application.OpenURL(
				GRead.videoLinks[GState.chapterNum - 1,(GState.levelNum - 1) / 4 ]
				);
		}
		
		if(buttonName == "pause" && GState.LevelState == GState.eLevelState.GAMESCREEN)
		{			
			gameController.openQuitPopup();

		}
		
		if(buttonName == "keepPlaying")
		{
			
			gameController.closeQuitPopup();
		}
		
		if(buttonName == "quit")
		{
			
			gameController.quitPressed();
		}
		
		if(buttonName == "continue")
		{
			gameController.continuePressed();
		}
		
		if(buttonName == "next")
		{
			gameController.performanceNextPressed();
		}
		
		if(buttonName == "learn")
		{

			gameController.lostLearnPressed();
		}
		if(buttonName == "backButton")
		{
			
			gameController.backButtonPressed();
		}
		
		if(buttonName == "notes1")
		{

			gameController.gameOverNotesPressed(1);
		}
		
		if(buttonName == "notes2")
		{

			gameController.gameOverNotesPressed(2);
		}
		
		if(buttonName == "notes3")
		{

			gameController.gameOverNotesPressed(3);
		}
		
		// Flips and saves the slide-audio setting, then notifies the controller, but leaves the
		// button's sprite alone.
		if(buttonName == "slideAudio")
		{
			if(GState.slideSound)
			{

				GState.slideSound = false;

				GSave.setSlideAudio(0);

			}
			else if(!GState.slideSound)
			{

				GState.slideSound = true;

				GSave.setSlideAudio(1);

			}
			gameController.slidePlayPressed();
		}

		if(buttonName == "hintOk")
		{
			gameController.hintOkPressed();
		}

			
	}//buttonActivated()
}
