/*
 * Tracks time spent in each chapter and keeps it across sessions in PlayerPrefs, under keys
 * TotalTime1, TotalTime2 and so on. Start loads the saved totals into GState. Update adds frame
 * time to the current chapter and publishes it as hh:mm:ss and as whole seconds. Pause and quit
 * add the session time to the totals and save them.
 */
using UnityEngine;

public class G_AppTimeCount : MonoBehaviour
{
	float[] cTime;
	int i;
	string timeText;
	int totalSeconds;

	void Start ()
	{
		cTime = new float[GRead.numberOfChapters];
		GState.ttlTimeInApp = new float[GRead.numberOfChapters];
		GState.ttlStringTimeInApp = new string[GRead.numberOfChapters];

		GState.happyTime = new int[GRead.numberOfChapters];

		DontDestroyOnLoad (gameObject);

		for (i = 0; i < GRead.numberOfChapters; i++)
		{
			GState.ttlTimeInApp [i] = PlayerPrefs.GetFloat ("TotalTime" + (i + 1).ToString ());
			cTime [i] = 0f;

			Debug.Log("-- START GState.ttlTimeInApp["+i+"] = " + GState.ttlTimeInApp[i]);
		}
	}

	//Called Once per Frame 
	void Update ()
	{
		if (GState.bTimeTrackingEnabled == true)
		{
			// chapterNum is 1-based, so chapter 1 uses index 0.
			cTime [(GState.chapterNum - 1)] += Time.deltaTime;

			totalSeconds = (int)(GState.ttlTimeInApp [(GState.chapterNum - 1)] + cTime [(GState.chapterNum - 1)]);
			// Example: 3725 seconds gives 01:02:05. The int cast drops fractions of a second.
			timeText = string.Format ("{0:00}:{1:00}:{2:00}", totalSeconds / 3600, (totalSeconds / 60) % 60, totalSeconds % 60);
			GState.ttlStringTimeInApp [(GState.chapterNum - 1)] = timeText;

			GState.happyTime [(GState.chapterNum - 1)] = totalSeconds;
		}
	}

	//Called when App Is Paused
	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus == true)
		{
			for (i = 0; i < GRead.numberOfChapters; i++)
			{
				GState.ttlTimeInApp [i] += cTime [i];

				PlayerPrefs.SetFloat ("TotalTime" + (i + 1).ToString (), GState.ttlTimeInApp [i]);

				Debug.Log("-- PAUSE GState.ttlTimeInApp["+i+"] = " + GState.ttlTimeInApp[i]);

				// Zeroing after adding to the total keeps a later pause or quit from counting the
				// same time twice.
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
			GState.ttlTimeInApp [i] += cTime [i];

			PlayerPrefs.SetFloat ("TotalTime" + (i + 1).ToString (), GState.ttlTimeInApp [i]);

			Debug.Log("-- QUIT GState.ttlTimeInApp["+i+"] = " + GState.ttlTimeInApp[i]);

			cTime [i] = 0f;
		}

		PlayerPrefs.Save ();
	}
}
