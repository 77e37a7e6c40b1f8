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
		Xkcd.add5ToTimer = false;
		Xkcd.timeState = Xkcd.eTimer.FREEZETIME;
		gameObject.GetComponent<TextMesh>().text = "00";
	}
	
	// Update is called once per frame
	void Update () {
		if(timer > 0 && Xkcd.tfTouchState == Xkcd.eTouchTrueFalse.IDLE && Xkcd.timeState == Xkcd.eTimer.STARTTIME){
			timer -= Time.deltaTime;
			j = (int)timer;
			if(j != i){
				if(Xkcd.gameSound){
					GetComponent<AudioSource>().PlayOneShot(sndTick, 0.5f);
				}
			}
		}

		if((int)timer <= 0 && !stop){
			timer = 0;
			stop = true;
			Xkcd.timeState = Xkcd.eTimer.TIMEUP;
		}
		
		i = (int)timer;
		Xkcd.timeLeft = i;

		if(i < 10 && i > 0){
			gameObject.GetComponent<TextMesh>().text = "0" + i;
		}
		else if (i >= 10){
			gameObject.GetComponent<TextMesh>().text = "" + i;
		}
		else if (i == 0){
			gameObject.GetComponent<TextMesh>().text = "00";
		}

		if(Xkcd.add5ToTimer){
			timer += 5;
			Xkcd.add5ToTimer = false;
		}

		if(Xkcd.timeState == Xkcd.eTimer.RESETTIME){
			resetObjs ();
		}
	}

	void resetObjs(){
		timer = 20.9f;
		stop = false;
		Xkcd.add5ToTimer = false;
		Xkcd.timeState = Xkcd.eTimer.STARTTIME;
	}
}
