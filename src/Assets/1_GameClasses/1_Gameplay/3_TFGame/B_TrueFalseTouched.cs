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

		orangeSprite = gameObject.GetComponent<SpriteRenderer>().sprite;
	}

	void Update(){
		if(Xkcd.resetLevelState == true){
			resetToOrange ();
		}
	}

	public void OnTouchBegan(){
		transform.localScale = scalePressed;
	}
	public void OnTouchEnded(){
		transform.localScale = scaleIdle;
		
		if(Xkcd.LevelState == Xkcd.eLevelState.GAMESCREEN){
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
		if(Xkcd.tfTouchState == Xkcd.eTouchTrueFalse.IDLE){
			if(touch == "T"){
				Xkcd.sendAnalytic("Buttons", Application.loadedLevelName.ToString(), "True");
				Xkcd.tfTouchState = Xkcd.eTouchTrueFalse.TRUE;
				
				if(Xkcd.currentAnswer == "T" && touch == "T"){
					Xkcd.answeredCorrectOrWrong = Xkcd.eCorrectWrong.CORRECT;
					gameObject.GetComponent<SpriteRenderer>().sprite = greenSprite;
				}
				else if(Xkcd.currentAnswer == "F" && touch == "T"){
					Xkcd.answeredCorrectOrWrong = Xkcd.eCorrectWrong.WRONG;
					gameObject.GetComponent<SpriteRenderer>().sprite = redSprite;
				}
			}
			else if(touch == "F"){
				Xkcd.sendAnalytic("Buttons", Application.loadedLevelName.ToString(), "False");
				Xkcd.tfTouchState = Xkcd.eTouchTrueFalse.FALSE;
				
				if(Xkcd.currentAnswer == "F" && touch == "F"){
					Xkcd.answeredCorrectOrWrong = Xkcd.eCorrectWrong.CORRECT;
					gameObject.GetComponent<SpriteRenderer>().sprite = greenSprite;
				}
				else if(Xkcd.currentAnswer == "T" && touch == "F"){
					Xkcd.answeredCorrectOrWrong = Xkcd.eCorrectWrong.WRONG;
					gameObject.GetComponent<SpriteRenderer>().sprite = redSprite;
				}
			}
		}
	}

	public void resetToOrange(){
		gameObject.GetComponent<SpriteRenderer>().sprite = orangeSprite;
	}
}
