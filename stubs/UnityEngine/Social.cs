// Stand-in for Unity's engine: Social, the UnityEngine.SocialPlatforms interfaces a platform (Google Play Games) plugs in with, and Analytics.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}

	// The platform when none is active: nobody signed in, every call fails.
	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }
		public string userName { get { return ""; } }
		public string id { get { return "0"; } }
		public bool authenticated { get { return false; } }
		/// <summary>
		/// Authentication always fails here. Unity's Local platform signs in a placeholder user and
		/// reports success.
		/// </summary>
		public void Authenticate(Action<bool> callback) { Fail(callback); }
		public void ReportScore(long score, string board, Action<bool> callback) { Fail(callback); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Fail(callback); }
		static void Fail(Action<bool> callback) { Host.Later(() => callback(false)); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		public static ISocialPlatform Active
		{
			get { return active ?? (active = new Local()); }
			set { active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

		internal static void HostReset() { active = null; }
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static List<(string name, IDictionary<string, object> data)> events = new List<(string name, IDictionary<string, object> data)>();

		/// <summary>
		/// Events are only kept in the events list and nothing is sent. Unity's method returns an
		/// AnalyticsResult.
		/// </summary>
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) { events.Add((customEventName, eventData)); }

		internal static void HostReset() { events.Clear(); }
	}
}
