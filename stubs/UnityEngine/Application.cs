// Stand-in for Unity's engine: the application, time and the console log.
namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, Android }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

		public static string version = "", persistentDataPath = "", streamingAssetsPath = "";
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Always Android here, whereas Unity reports the platform actually running, such as
		/// WindowsEditor inside the editor.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Host.Load(name);
		}

		public static void OpenURL(string url) { Host.OpenedURLs.Add(url); }
		public static void Quit() { Host.Quit(); }

		internal static void Raise(string condition, string stackTrace, LogType type)
		{
			if (logMessageReceived != null)
				logMessageReceived(condition, stackTrace, type);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message, "", LogType.Log); }
		public static void LogWarning(object message) { Write(message, "", LogType.Warning); }
		public static void LogError(object message) { Write(message, "", LogType.Error); }

		internal static void Write(object message, string stackTrace, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Host.Log.Add(text);
			Application.Raise(text, stackTrace, type);
		}
	}
}
