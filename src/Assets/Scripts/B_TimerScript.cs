/*
 * Counts a level clock down only while GState says the clock runs and no true/false answer is
 * pending. It plays a tick at each whole-second change and writes the seconds as two digits into
 * the TextMesh. Other scripts drive it through GState: RESETTIME restarts it at 20.9, add5ToTimer
 * adds five seconds once, and it sets TIMEUP itself.
 */
using UnityEngine;

public class B_TimerScript : MonoBehaviour {
	public float timer;
	public AudioClip sndTick;

	int shownSeconds;
	int seconds;
	bool stop;

	// Use this for initialization
	void Start () {
		stop = false;
		GState.add5ToTimer = false;
		GState.timeState = GState.eTimer.FREEZETIME;
		gameObject.GetComponent<TextMesh>().text = "00";
	}
	
	// Update is called once per frame
	void Update () {
		if(timer > 0 && GState.tfTouchState == GState.eTouchTrueFalse.IDLE && GState.timeState == GState.eTimer.STARTTIME){
			timer -= Time.deltaTime;
			seconds = (int)timer;
			if(seconds != shownSeconds){
				if(GState.gameSound){
					GetComponent<AudioSource>().PlayOneShot(sndTick, 0.5f);
				}
			}
		}

		// (int)timer reaches 0 while under a second still remains (0.7 gives 0), so TIMEUP fires
		// then; stop keeps this to a single time per run.
		if((int)timer <= 0 && !stop){
			timer = 0;
			stop = true;
			GState.timeState = GState.eTimer.TIMEUP;
		}
		
		shownSeconds = (int)timer;
		GState.timeLeft = shownSeconds;

		if(shownSeconds < 10 && shownSeconds > 0){
			gameObject.GetComponent<TextMesh>().text = "0" + shownSeconds;
		}
		else if (shownSeconds >= 10){
			gameObject.GetComponent<TextMesh>().text = "" + shownSeconds;
		}
		else if (shownSeconds == 0){
			gameObject.GetComponent<TextMesh>().text = "00";
		}

		if(GState.add5ToTimer){
			timer += 5;
			GState.add5ToTimer = false;
		}

		if(GState.timeState == GState.eTimer.RESETTIME){
			resetObjs ();
		}
	}

	void resetObjs(){
		timer = 20.9f;
		stop = false;
		GState.add5ToTimer = false;
		GState.timeState = GState.eTimer.STARTTIME;
	}
}
