using UnityEngine;

public class G_AppTimeCount : MonoBehaviour
{
	float[] cTime;
	int i;
	string s;
	int n;

	void Start ()
	{
		cTime = new float[GRead.numberOfChapters];
		Xkcd.ttlTimeInApp = new float[GRead.numberOfChapters];
		Xkcd.ttlStringTimeInApp = new string[GRead.numberOfChapters];

		Xkcd.happyTime = new int[GRead.numberOfChapters];

		DontDestroyOnLoad (gameObject);

		for (i = 0; i < GRead.numberOfChapters; i++)
		{
			Xkcd.ttlTimeInApp [i] = PlayerPrefs.GetFloat ("TotalTime" + (i + 1).ToString ());
			cTime [i] = 0f;

			Debug.Log("-- START Xkcd.ttlTimeInApp["+i+"] = " + Xkcd.ttlTimeInApp[i]);
		}
	}

	//Called Once per Frame 
	void Update ()
	{
		if (Xkcd.bTimeTrackingEnabled == true)
		{
			cTime [(Xkcd.chapterNum - 1)] += Time.deltaTime;

			n = (int)(Xkcd.ttlTimeInApp [(Xkcd.chapterNum - 1)] + cTime [(Xkcd.chapterNum - 1)]);
			s = string.Format ("{0:00}:{1:00}:{2:00}", n / 3600, (n / 60) % 60, n % 60);
			Xkcd.ttlStringTimeInApp [(Xkcd.chapterNum - 1)] = s;

			Xkcd.happyTime [(Xkcd.chapterNum - 1)] = n;
		}
	}

	//Called when App Is Paused
	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus == true)
		{
			for (i = 0; i < GRead.numberOfChapters; i++)
			{
				Xkcd.ttlTimeInApp [i] += cTime [i];

				PlayerPrefs.SetFloat ("TotalTime" + (i + 1).ToString (), Xkcd.ttlTimeInApp [i]);

				Debug.Log("-- PAUSE Xkcd.ttlTimeInApp["+i+"] = " + Xkcd.ttlTimeInApp[i]);

				cTime [i] = 0f;
			}

			PlayerPrefs.Save ();
		}
	}

	//Called When App Quits
	void OnApplicationQuit ()
	{
		for (i = 0; i < GRead.numberOfChapters; i++)
		{
			Xkcd.ttlTimeInApp [i] += cTime [i];

			PlayerPrefs.SetFloat ("TotalTime" + (i + 1).ToString (), Xkcd.ttlTimeInApp [i]);

			Debug.Log("-- QUIT Xkcd.ttlTimeInApp["+i+"] = " + Xkcd.ttlTimeInApp[i]);

			cTime [i] = 0f;
		}

		PlayerPrefs.Save ();
	}
}
