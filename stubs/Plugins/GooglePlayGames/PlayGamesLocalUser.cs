// Stand-in for Google Play Games: the local user, the host's player once signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		readonly PlayGamesPlatform platform;

		internal PlayGamesLocalUser(PlayGamesPlatform platform)
		{
			this.platform = platform;
		}

		public bool authenticated { get { return platform.authenticated; } }
		public string id { get { return platform.GetUserId(); } }
		public string userName { get { return authenticated ? platform.player.userName : ""; } }
		public string Email { get { return authenticated ? platform.player.email : ""; } }

		public void Authenticate(Action<bool> callback)
		{
			platform.Authenticate(callback);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	// The account the host signs in.
	public class PlayerAccount
	{
		public string id, userName, email;
	}
}
