/*
 * Slides the question box out to the right and back in from the left whenever GState.qBoxState
 * becomes CHANGE, then sets the state back to IDLE.
 */
using UnityEngine;

public class B_QuestionBoxMove : MonoBehaviour {

	const float speedOfBox = 10f;

	private Vector3 posLeft;
	private Vector3 posCenter;
	private Vector3 posRight;

	private Vector3 moveToPos;

	private enum eState{LEFT, CENTER, RIGHT}

	private eState posState;
	private bool move;

	void Start()
	{
		posLeft 	= new Vector3(-8, transform.position.y, -1);
		posRight 	= new Vector3(8, transform.position.y, -1);
		posCenter 	= new Vector3(0, transform.position.y, -1);

		posState 	= eState.CENTER;
		moveToPos	= posCenter;
		move		= false;
		GState.qBoxState = GState.eQuestionBoxState.IDLE;

	}
	void Update () 
	{
		// Only starts a slide from rest at the centre, so a CHANGE during a slide is left for the
		// next rest.
		if(GState.qBoxState == GState.eQuestionBoxState.CHANGE && move == false && posState == eState.CENTER)
		{
			posState     = eState.RIGHT;
			moveToPos    = posRight;
			move         = true;

		}
		// The int cast truncates, so any x from 7.0 upward counts, and the box then jumps to x =
		// -8 on the left.
		if(((int)transform.position.x >= 7) && posState == eState.RIGHT)
		{
			transform.position = posLeft;
			moveToPos = posLeft;
			posState = eState.LEFT;
		}

		// Runs in the same frame as the jump, because move is still true. The target becomes the
		// centre and qBoxState is set to IDLE while the box is still sliding back in.
		if( posState == eState.LEFT && move == true)
		{
			moveToPos = posCenter;
			move = false;
			posState = eState.CENTER;
			GState.qBoxState = GState.eQuestionBoxState.IDLE;
		}
		// Covers the fraction 10×deltaTime of the remaining gap each frame, about 1/6 at 60 fps,
		// which gives an ease-out; Vector3.Lerp clamps that fraction at 1.
		transform.position = Vector3.Lerp(transform.position, moveToPos, speedOfBox * Time.deltaTime);		
	}

}
