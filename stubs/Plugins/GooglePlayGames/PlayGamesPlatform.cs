// Stand-in for Google Play Games: a platform with the player the host signs in; leaderboards shown and sign-outs recorded, scores kept.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		internal PlayerAccount player;
		internal bool authenticated;
		readonly PlayGamesLocalUser user;
		public List<string> leaderboardShown = new List<string>();
		public bool signedOut;
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public Dictionary<string, double> achievements = new Dictionary<string, double>();

		PlayGamesPlatform()
		{
			user = new PlayGamesLocalUser(this);
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public static void HostSignIn(string id, string userName, string email)
		{
			Instance.player = new PlayerAccount { id = id, userName = userName, email = email };
			Instance.authenticated = true;
		}

		public static void HostReset()
		{
			PlayGamesPlatform p = Instance;
			p.player = null;
			p.authenticated = false;
			p.signedOut = false;
			p.leaderboardShown.Clear();
			p.scores.Clear();
			p.achievements.Clear();
		}

		public ILocalUser localUser { get { return user; } }

		internal void Authenticate(Action<bool> callback)
		{
			// No sign-in screen appears: success depends only on whether HostSignIn set a player,
			// and the callback runs on a later step.
			authenticated = player != null;
			bool ok = authenticated;
			Host.Later(() => callback(ok));
		}

		public string GetUserId()
		{
			return authenticated ? player.id : "0";
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			leaderboardShown.Add(leaderboardId ?? "");
		}

		public void SignOut()
		{
			authenticated = false;
			signedOut = true;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = authenticated;
			long best;
			if (ok && (!scores.TryGetValue(board, out best) || score > best))
				scores[board] = score;
			Host.Later(() => callback(ok));
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = authenticated;
			if (ok)
				achievements[achievementID] = progress;
			Host.Later(() => callback(ok));
		}
	}
}
