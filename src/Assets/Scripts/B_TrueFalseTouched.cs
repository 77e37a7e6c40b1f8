/*
 * A True or False answer button that scales down while pressed. On release during the game screen,
 * it records the player's choice in GState, compares it with GState.currentAnswer, and turns green
 * or red. While GState.resetLevelState is set, it restores the sprite it had at start.
 */
using UnityEngine;

public class B_TrueFalseTouched : MonoBehaviour, ITouchable3D {

	public string touch;
	public Sprite greenSprite;
	public Sprite redSprite;
	
	private Sprite orangeSprite;

	private Vector3 scaleIdle;
	private Vector3 scalePressed;
	
	void Start () {
		scaleIdle = new Vector3(transform.localScale.x, transform.localScale.y, 1.0f);
		scalePressed = new Vector3(scaleIdle.x * 0.9f, scaleIdle.y * 0.9f, 1.0f);

		// The "orange" sprite is whatever the renderer shows when the scene starts, and it is used
		// for resets.
		orangeSprite = gameObject.GetComponent<SpriteRenderer>().sprite;
	}

	void Update(){
		// This runs every frame while the flag stays true, so the reset needs no one-frame timing.
		if(GState.resetLevelState == true){
			resetToOrange ();
		}
	}

	public void OnTouchBegan(){
		transform.localScale = scalePressed;
	}
	public void OnTouchEnded(){
		transform.localScale = scaleIdle;
		
		if(GState.LevelState == GState.eLevelState.GAMESCREEN){
			checkAnswer ();
		}
	}
	public void OnTouchMoved(){
		transform.localScale = scalePressed;
	}
	public void OnTouchStayed(){
		transform.localScale = scalePressed;
	}

	public void OnTouchEndedAnywhere(){
		transform.localScale = scaleIdle;
	}
	public void OnTouchMovedAnywhere(){
		transform.localScale = scaleIdle;
	}
	public void OnTouchStayedAnywhere(){}

	void checkAnswer(){
		// Moving tfTouchState off IDLE makes both buttons ignore further presses and pauses the
		// timer script's countdown until something sets it back to IDLE.
		if(GState.tfTouchState == GState.eTouchTrueFalse.IDLE){
			if(touch == "T"){
				GState.sendAnalytic("Buttons", Application.loadedLevelName.ToString(), "True");
				GState.tfTouchState = GState.eTouchTrueFalse.TRUE;
				
				// If currentAnswer is neither "T" nor "F", the choice is recorded but no verdict
				// or colour is set.
				if(GState.currentAnswer == "T" && touch == "T"){
					GState.answeredCorrectOrWrong = GState.eCorrectWrong.CORRECT;
					gameObject.GetComponent<SpriteRenderer>().sprite = greenSprite;
				}
				else if(GState.currentAnswer == "F" && touch == "T"){
					GState.answeredCorrectOrWrong = GState.eCorrectWrong.WRONG;
					gameObject.GetComponent<SpriteRenderer>().sprite = redSprite;
				}
			}
			else if(touch == "F"){
				GState.sendAnalytic("Buttons", Application.loadedLevelName.ToString(), "False");
				GState.tfTouchState = GState.eTouchTrueFalse.FALSE;
				
				if(GState.currentAnswer == "F" && touch == "F"){
					GState.answeredCorrectOrWrong = GState.eCorrectWrong.CORRECT;
					gameObject.GetComponent<SpriteRenderer>().sprite = greenSprite;
				}
				else if(GState.currentAnswer == "T" && touch == "F"){
					GState.answeredCorrectOrWrong = GState.eCorrectWrong.WRONG;
					gameObject.GetComponent<SpriteRenderer>().sprite = redSprite;
				}
			}
		}
	}

	public void resetToOrange(){
		gameObject.GetComponent<SpriteRenderer>().sprite = orangeSprite;
	}
}
