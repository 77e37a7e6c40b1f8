/*
 * Drives the shark: a one-shot bite animation, hiding, resetting to its start position, a timed
 * freeze shown by an ice block and a net shown with GState.isNet. Freezing moves the shared GState
 * timer from STARTTIME to FREEZETIME and thawing moves it back, each only from the state the other
 * sets.
 */
using UnityEngine;
using System.Collections;

public class P_SharkControllerScript : MonoBehaviour 
{
	public Sprite[] frames;
	public float framesPerSecond;
	public GameObject iceBlock, net;
	public float freezeTime = 5f;
	public bool isSharkFrozen;

	private SpriteRenderer sr;
	private Vector3 startPos;
	private float frozenLeft;

	void Start () 
	{
		sr = GetComponent<SpriteRenderer>();
		startPos = transform.localPosition;
	}

	void Update () 
	{
		if(isSharkFrozen)
		{
			frozenLeft -= Time.deltaTime;
			// With freezeTime 5, the shark thaws on the first frame whose countdown reaches zero,
			// about five seconds later.
			if(frozenLeft <= 0)
				unFreezeShark();
		}
	}

	public void eatThePlayer(){
		StartCoroutine(Bite());
	}

	IEnumerator Bite()
	{
		for(int i = 0; i < frames.Length; i++)
		{
			sr.sprite = frames[i];
			yield return new WaitForSeconds(1f/framesPerSecond);
		}
		sr.sprite = frames[0];
	}

	public void hideShark(){
		gameObject.SetActive(false);
	}

	public void resetShark(){
		gameObject.SetActive(true);
		StopAllCoroutines();
		transform.localPosition = startPos;
		sr.sprite = frames[0];
		// Clears the ice without the timer change that unFreezeShark makes.
		justUnfreeze();
	}

	// the ice block stops the clock while it lasts
	public void freezeShark(){
		isSharkFrozen = true;
		frozenLeft = freezeTime;
		iceBlock.SetActive(true);
		if(GState.timeState == GState.eTimer.STARTTIME)
			GState.timeState = GState.eTimer.FREEZETIME;
	}

	public void unFreezeShark(){
		justUnfreeze();
		if(GState.timeState == GState.eTimer.FREEZETIME)
			GState.timeState = GState.eTimer.STARTTIME;
	}

	public void justUnfreeze(){
		isSharkFrozen = false;
		iceBlock.SetActive(false);
	}

	public void netShark(){
		GState.isNet = true;
		net.SetActive(true);
	}

	public void unNetShark(){
		GState.isNet = false;
		net.SetActive(false);
	}
}
