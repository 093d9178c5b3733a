// Stand-in for UnityEngine.Social: a local platform (Unity's default away from Game Center and Google Play).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		static ILocalUser _localUser;
		static Dictionary<string, long> _scores = new Dictionary<string, long>();
		static Dictionary<string, double> _progress = new Dictionary<string, double>();

		public static ILocalUser localUser
		{
			get
			{
				if (_localUser == null)
					_localUser = new LocalUser();
				return _localUser;
			}
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			_scores[board] = score;
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			_progress[achievementID] = progress;
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			if (_scores.Count == 0)
				Debug.Log("Social: leaderboards: no scores");
			foreach (KeyValuePair<string, long> pair in _scores)
				Debug.Log("Social: leaderboard " + pair.Key + ": " + pair.Value);
		}

		public static void ShowAchievementsUI()
		{
			if (_progress.Count == 0)
				Debug.Log("Social: achievements: none");
			foreach (KeyValuePair<string, double> pair in _progress)
				Debug.Log("Social: achievement " + pair.Key + ": " + pair.Value.ToString(CultureInfo.InvariantCulture) + "%");
		}
	}
}
