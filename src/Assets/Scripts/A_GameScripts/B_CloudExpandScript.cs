/*
 * When enabled, grows a cloud to 0.8 scale while spinning it for one second, then hides it.
 */
using UnityEngine;

public class B_CloudExpandScript : MonoBehaviour 
{
	float timer;
	int k = 0;

	void Start () 
	{
	
	}

	void Update () 
	{
		if(timer>0)
		{
			timer-=Time.deltaTime;
			// Turns one degree per frame, wrapping at 360.
			this.transform.localRotation = Quaternion.Euler(0f, 0f, k++);
			k%=360;
		}

		if(timer<0)
			this.gameObject.SetActive(false);
	
	}
	void OnEnable()
	{
		timer = 1f;
		k = 0;
		// Starting from zero scale makes iTween grow the cloud to 0.8 over 0.7 s with an ease-in.
		this.transform.localScale = new Vector3(0,0,1);

		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(0.8f,0.8f,1), 
			"time", 0.7f, "easeType", iTween.EaseType.easeInCirc));

	}
	void done()
	{
		this.gameObject.SetActive(false);
	}
}
