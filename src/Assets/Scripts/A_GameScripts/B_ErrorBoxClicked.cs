/*
 * Shows an error box that hides on click or after five seconds.
 */
using UnityEngine;
using System.Collections;

public class B_ErrorBoxClicked : MonoBehaviour 
{

	// Use this for initialization
	void OnEnable () 
	{
		// Deactivating the object stops this coroutine, so an earlier click ends the timer too.
		StartCoroutine(killYourself (5f));
	}


	IEnumerator killYourself(float time)
	{
		yield return new WaitForSeconds(time);
		OnMouseDown ();
	}

	void OnMouseDown()
	{

		this.gameObject.SetActive(false);

	}
}
