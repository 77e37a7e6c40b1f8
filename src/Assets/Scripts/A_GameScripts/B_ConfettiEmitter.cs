/*
 * Spawns falling confetti from three pools while emitting is on. createConfetti must run first: it
 * builds the pools of eleven inactive copies of each prefab. startTheConfetti and stopTheConfetti
 * toggle emission. Each pool has its own spawn interval, so the three kinds of confetti come out
 * of step. Update activates one free piece from a pool whenever that pool's timer passes its
 * interval, and a piece is free again once it is deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class B_ConfettiEmitter : MonoBehaviour 
{
	List<GameObject> fallingConfettis1;
	List<GameObject> fallingConfettis2;
	List<GameObject> fallingConfettis3;
	public GameObject confetti01, confetti02, confetti03;
	/// <summary>
	/// Per-pool spawn timers, plus the random scale most recently chosen.
	/// </summary>
	float timer1, timer2, timer3, scl;

	bool startEmitting;

	// Use this for initialization
	void Start () 
	{
		startEmitting = false;
	}

	public void startTheConfetti()
	{
		startEmitting = true;
	}

	/// <summary>
	/// Stops new spawns only; pieces already falling stay active.
	/// </summary>
	public void stopTheConfetti()
	{
		startEmitting = false;
	}

	public void createConfetti()
	{
		fallingConfettis1 = new List<GameObject>();
		// Eleven pieces per pool cap how many of that kind can be active at once.
		for(int i=0; i<11; i++)
		{
			GameObject temp = GameObject.Instantiate(confetti01);
			temp.SetActive(false);
			fallingConfettis1.Add(temp);
		}

		fallingConfettis2 = new List<GameObject>();
		for(int i=0; i<11; i++)
		{
			GameObject temp = GameObject.Instantiate(confetti02);
			temp.SetActive(false);
			fallingConfettis2.Add(temp);
		}

		fallingConfettis3 = new List<GameObject>();
		for(int i=0; i<11; i++)
		{
			GameObject temp = GameObject.Instantiate(confetti03);
			temp.SetActive(false);
			fallingConfettis3.Add(temp);
		}
	}
	
	void Update () 
	{
		if(startEmitting)
		{
			// Timers advance only while emitting, so after a pause they resume from where they
			// stopped.
			timer1+=Time.deltaTime;
			timer2+=Time.deltaTime;
			timer3+=Time.deltaTime;
			if(timer1>0.2f)
			{
				timer1 = 0f;
				// Takes the first inactive piece. If all eleven are active, this tick spawns
				// nothing.
				for(int i=0; i<fallingConfettis1.Count; i++)
				{
					if(fallingConfettis1[i].activeInHierarchy==false)
					{
						// Places the piece at a random x within 3.2 units either side of the main
						// camera, at y 5.7 and z −5.
						fallingConfettis1[i].transform.position = new Vector3((UnityEngine.Random.Range(Camera.main.transform.position.x-3.2f, Camera.main.transform.position.x+3.2f)), 5.7f, -5f);
						fallingConfettis1[i].transform.rotation = Quaternion.identity;
						// Scales x and y by the same random factor from 0.3 to 1, keeping the
						// emitter's z scale.
						scl = UnityEngine.Random.Range(0.3f, 1f);
						fallingConfettis1[i].transform.localScale = new Vector3(scl, scl, this.transform.localScale.z);
						fallingConfettis1[i].SetActive(true);
						break;
					}
				}
			}
			if(timer2>0.23f)
			{
				timer2 = 0f;
				for(int i=0; i<fallingConfettis2.Count; i++)
				{
					if(fallingConfettis2[i].activeInHierarchy==false)
					{
						fallingConfettis2[i].transform.position = new Vector3((UnityEngine.Random.Range(Camera.main.transform.position.x-3.2f, Camera.main.transform.position.x+3.2f)), 5.7f, -5f);
						fallingConfettis2[i].transform.rotation = Quaternion.identity;
						scl = UnityEngine.Random.Range(0.3f, 1f);
						fallingConfettis2[i].transform.localScale = new Vector3(scl, scl, this.transform.localScale.z);
						fallingConfettis2[i].SetActive(true);
						break;
					}
				}
			}
			if(timer3>0.22f)
			{
				timer3 = 0f;
				for(int i=0; i<fallingConfettis3.Count; i++)
				{
					if(fallingConfettis3[i].activeInHierarchy==false)
					{
						fallingConfettis3[i].transform.position = new Vector3((UnityEngine.Random.Range(Camera.main.transform.position.x-3.2f, Camera.main.transform.position.x+3.2f)), 5.7f, -5f);
						fallingConfettis3[i].transform.rotation = Quaternion.identity;
						scl = UnityEngine.Random.Range(0.3f, 1f);
						fallingConfettis3[i].transform.localScale = new Vector3(scl, scl, this.transform.localScale.z);
						fallingConfettis3[i].SetActive(true);
						break;
					}
				}
			}
		}
	}
}
