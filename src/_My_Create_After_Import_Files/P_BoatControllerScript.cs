/*
 * Moves the boat sideways each frame by its velocity and animates its sprite with a coroutine; the
 * eaten sequence plays once, then the looping frames start again.
 */
using UnityEngine;
using System.Collections;

public class P_BoatControllerScript : MonoBehaviour 
{
	public Sprite[] frames, eatenFrames;
	public float framesPerSecond;
	public float speed = 4f, boosterSpeed = 10f;
	public bool movedBackToQuestion;

	private float velocity;

	void OnEnable () 
	{
		StartCoroutine(AnimateBoat(frames, true));
	}

	void Update () 
	{
		transform.position = new Vector3(transform.position.x + velocity * Time.deltaTime, transform.position.y, transform.position.z);
	}

	public void moveBoat(){
		velocity = speed;
	}

	public void startBooster(){
		velocity = boosterSpeed;
	}

	public void stopBooster(){
		GState.isBooster = false;
		// Only a moving boat falls back to normal speed, so stopping the booster leaves a stopped
		// boat stopped.
		if(velocity > 0)
			velocity = speed;
	}

	public void stopBoat(){
		velocity = 0;
	}

	public void stopBoatAnim(){
		StopAllCoroutines();
		GetComponent<SpriteRenderer>().sprite = frames[0];
	}

	public void eatenByShark(){
		StopAllCoroutines();
		StartCoroutine(AnimateBoat(eatenFrames, false));
	}

	IEnumerator AnimateBoat(Sprite[] seq, bool loop)
	{
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		for(int i = 0; loop || i < seq.Length; i++)
		{
			sr.sprite = seq[i % seq.Length];
			yield return new WaitForSeconds(1f/framesPerSecond);
		}
		// Reached only after a one-shot sequence, since a looping one never ends.
		StartCoroutine(AnimateBoat(frames, true));
	}
}
