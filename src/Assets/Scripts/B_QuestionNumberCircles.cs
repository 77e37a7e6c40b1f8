/*
 * Shows a question-result circle: a won or lost sprite chosen from GState.fourInARow (0–3) and
 * whether the last answer was correct. The choice depends only on these shared GState values, not
 * on which object carries the script.
 */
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


		// Maps fourInARow 0–3 to sprite sets 1–4; for example, fourInARow 2 with WRONG shows
		// lost3. Any other value or answer state leaves the current sprite unchanged.
		if(GState.fourInARow == 0 && GState.answeredCorrectOrWrong == GState.eCorrectWrong.CORRECT)
		{
			GetComponent<SpriteRenderer>().sprite = won1;
		}	
		else if(GState.fourInARow == 0 && GState.answeredCorrectOrWrong == GState.eCorrectWrong.WRONG)
		{
			GetComponent<SpriteRenderer>().sprite = lost1;
		}
		else if(GState.fourInARow == 1 && GState.answeredCorrectOrWrong == GState.eCorrectWrong.CORRECT)
		{
			GetComponent<SpriteRenderer>().sprite = won2;
		}	
		else if(GState.fourInARow == 1 && GState.answeredCorrectOrWrong == GState.eCorrectWrong.WRONG)
		{
			GetComponent<SpriteRenderer>().sprite = lost2;
		}
		else if(GState.fourInARow == 2 && GState.answeredCorrectOrWrong == GState.eCorrectWrong.CORRECT)
		{
			GetComponent<SpriteRenderer>().sprite = won3;
		}
		else if(GState.fourInARow == 2 && GState.answeredCorrectOrWrong == GState.eCorrectWrong.WRONG)
		{
			GetComponent<SpriteRenderer>().sprite = lost3;
		}
		else if(GState.fourInARow == 3 && GState.answeredCorrectOrWrong == GState.eCorrectWrong.CORRECT)
		{
			GetComponent<SpriteRenderer>().sprite = won4;
		}
		else if(GState.fourInARow == 3 && GState.answeredCorrectOrWrong == GState.eCorrectWrong.WRONG)
		{
			GetComponent<SpriteRenderer>().sprite = lost4;
		}
		// Checked after the mapping, so a pending replay overrides it and restores idle in that
		// frame.
		if(GState.isReplayPressed)
		{
			resetSprites();
		}

		// Pressing G logs the current streak counter.
		if(Input.GetKeyDown(KeyCode.G))
			Debug.Log(GState.fourInARow);

	
	}//Update()

	void resetSprites()
	{
		GetComponent<SpriteRenderer>().sprite = idle;
	}
}
