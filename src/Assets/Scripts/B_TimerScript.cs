using UnityEngine;

public class B_TimerScript : MonoBehaviour {
	public float timer;
	public AudioClip sndTick;

	int i;
	int j;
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
			j = (int)timer;
			if(j != i){
				if(GState.gameSound){
					GetComponent<AudioSource>().PlayOneShot(sndTick, 0.5f);
				}
			}
		}

		if((int)timer <= 0 && !stop){
			timer = 0;
			stop = true;
			GState.timeState = GState.eTimer.TIMEUP;
		}
		
		i = (int)timer;
		GState.timeLeft = i;

		if(i < 10 && i > 0){
			gameObject.GetComponent<TextMesh>().text = "0" + i;
		}
		else if (i >= 10){
			gameObject.GetComponent<TextMesh>().text = "" + i;
		}
		else if (i == 0){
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
