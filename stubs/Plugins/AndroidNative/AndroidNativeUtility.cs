// Stand-in for Stan's Android Native: the preloader, dialogs and messages, shown as records the host reads and answers.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidNativeUtility
{
	public static bool preloaderShown;

	public static void ShowPreloader(string title, string message)
	{
		preloaderShown = true;
	}

	public static void HidePreloader()
	{
		preloaderShown = false;
	}

	// Resets the whole Android Native stand-in.
	public static void HostReset()
	{
		preloaderShown = false;
		AndroidDialog.hostAnswer = AndroidDialogResult.YES;
		AndroidDialog.shown.Clear();
		AndroidMessage.shown.Clear();
		SA_Singleton<AndroidNotificationManager>.HostReset();
		SA_Singleton<AndroidAdMobController>.HostReset();
		GoogleMobileAd.HostReset();
	}
}

public enum AndroidDialogResult
{
	YES,
	NO
}

public class AndroidDialog
{
	public static AndroidDialogResult hostAnswer = AndroidDialogResult.YES;
	public static List<string> shown = new List<string>();

	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		AndroidDialog d = new AndroidDialog();
		shown.Add(title);
		// No dialog appears: the answer is fixed from hostAnswer when the dialog is created and
		// delivered on a later step, where the plugin waits for a tap.
		AndroidDialogResult answer = hostAnswer;
		Host.Later(() => { if (d.ActionComplete != null) d.ActionComplete(answer); });
		return d;
	}
}

public class AndroidMessage
{
	// "title: message" of each message shown
	public static List<string> shown = new List<string>();

	public static AndroidMessage Create(string title, string message)
	{
		shown.Add(title + ": " + message);
		return new AndroidMessage();
	}
}

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T found;

	public static T instance
	{
		get
		{
			if (found == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				found = go.AddComponent<T>();
			}
			return found;
		}
	}

	internal static void HostReset()
	{
		found = null;
	}
}
