// Stand-in for Unity's engine: AndroidJavaClass/AndroidJavaObject as a device answering the calls the scripts make; Handheld, SystemInfo.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		internal AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args) { Answer(methodName, args); }

		public T Call<T>(string methodName, params object[] args) { return (T)Answer(methodName, args); }

		internal object Answer(string member, object[] args)
		{
			switch (className + "." + member) {
				case "com.unity3d.player.UnityPlayer.currentActivity":
					return new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
				case "com.unity3d.player.UnityPlayerActivity.getContentResolver":
					return new AndroidJavaObject("android.content.ContentResolver");
				case "android.provider.Settings$Secure.getString":
					return (string)args[1] == "android_id" ? Host.AndroidId : null;
				case "com.unity3d.player.UnityPlayerActivity.shareText":
					Host.SharedTexts.Add((string)args[1]);
					return null;
			}
			throw new Exception("java.lang.NoSuchMethodError: " + className + "." + member);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) { return (T)Answer(fieldName, null); }

		public T CallStatic<T>(string methodName, params object[] args) { return (T)Answer(methodName, args); }
	}

	public static class Handheld
	{
		/// <summary>
		/// Vibrate does nothing here, whereas Unity vibrates the phone.
		/// </summary>
		public static void Vibrate() { }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed string here; Unity reports the device's own model.
		/// </summary>
		public static string deviceModel { get { return "Stand-in Android phone"; } }
	}
}
