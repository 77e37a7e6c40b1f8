using UnityEngine;

public class B_QuestionNumberCircles : MonoBehaviour {

	public Sprite idle;
	public Sprite won1;
	public Sprite won2;
	public Sprite won3;
	public Sprite won4;
	public Sprite lost1;
	public Sprite lost2;
	public Sprite lost3;
	public Sprite lost4;



	void Start () {
		GetComponent<SpriteRenderer>().sprite = idle;
	}
	
	// Update is called once per frame
	void Update () {


		if(Xkcd.fourInARow == 0 && Xkcd.answeredCorrectOrWrong == Xkcd.eCorrectWrong.CORRECT)
		{
			GetComponent<SpriteRenderer>().sprite = won1;
		}	
		else if(Xkcd.fourInARow == 0 && Xkcd.answeredCorrectOrWrong == Xkcd.eCorrectWrong.WRONG)
		{
			GetComponent<SpriteRenderer>().sprite = lost1;
		}
		else if(Xkcd.fourInARow == 1 && Xkcd.answeredCorrectOrWrong == Xkcd.eCorrectWrong.CORRECT)
		{
			GetComponent<SpriteRenderer>().sprite = won2;
		}	
		else if(Xkcd.fourInARow == 1 && Xkcd.answeredCorrectOrWrong == Xkcd.eCorrectWrong.WRONG)
		{
			GetComponent<SpriteRenderer>().sprite = lost2;
		}
		else if(Xkcd.fourInARow == 2 && Xkcd.answeredCorrectOrWrong == Xkcd.eCorrectWrong.CORRECT)
		{
			GetComponent<SpriteRenderer>().sprite = won3;
		}
		else if(Xkcd.fourInARow == 2 && Xkcd.answeredCorrectOrWrong == Xkcd.eCorrectWrong.WRONG)
		{
			GetComponent<SpriteRenderer>().sprite = lost3;
		}
		else if(Xkcd.fourInARow == 3 && Xkcd.answeredCorrectOrWrong == Xkcd.eCorrectWrong.CORRECT)
		{
			GetComponent<SpriteRenderer>().sprite = won4;
		}
		else if(Xkcd.fourInARow == 3 && Xkcd.answeredCorrectOrWrong == Xkcd.eCorrectWrong.WRONG)
		{
			GetComponent<SpriteRenderer>().sprite = lost4;
		}
		if(Xkcd.isReplayPressed)
		{
			resetSprites();
		}

		if(Input.GetKeyDown(KeyCode.G))
			Debug.Log(Xkcd.fourInARow);

	
	}//Update()

	void resetSprites()
	{
		GetComponent<SpriteRenderer>().sprite = idle;
	}
}
