// Stand-in for VoxelBusters Native Plugins (game services: sign-in, leaderboards, achievements), not its code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public enum eLeaderboardTimeScope { ALL_TIME }
	public enum eLeaderboardPageDirection { PREVIOUS, NEXT }

	public class User
	{
		public delegate void LoadUsersCompletion(User[] users, string error);
		public string Identifier { get; protected set; }
		public string Name { get; protected set; }

		public User(string id) { Identifier = Name = id; }
		public override string ToString() { return Name; }
	}

	public class LocalUser : User
	{
		public static string playerID = Environment.GetEnvironmentVariable("NP_PLAYER_ID") ?? "local-player";
		public delegate void AuthenticationCompletion(bool success, string error);
		public delegate void SignOutCompletion(bool success, string error);
		public delegate void LoadFriendsCompletion(User[] friends, string error);
		public bool IsAuthenticated { get; private set; }

		public LocalUser() : base(null) { }

		public void Authenticate(AuthenticationCompletion cb)
		{
			// Sign-in always succeeds at once, with no platform prompt, under the NP_PLAYER_ID
			// value or "local-player"; the real plugin signs in through the platform's game
			// service.
			Identifier = Name = playerID;
			IsAuthenticated = true;
			Debug.Log("GameServices: signed in as " + playerID);
			cb?.Invoke(true, null);
		}

		public void SignOut(SignOutCompletion cb)
		{
			IsAuthenticated = false;
			cb?.Invoke(true, null);
		}

		public void LoadFriends(LoadFriendsCompletion cb)
		{
			// Always an empty friend list, where the real plugin asks the platform.
			cb?.Invoke(new User[0], null);
		}
	}

	public class Score
	{
		public delegate void ReportScoreCompletion(bool success, string error);
		public User User;
		public long Value;

		public override string ToString() { return User + " " + Value; }
	}

	public class Leaderboard
	{
		public delegate void LoadScoreCompletion(Score[] scores, Score localUserScore, string error);
		public string GlobalIdentifier;
		public int MaxResults;

		public void LoadTopScores(LoadScoreCompletion cb) { Load(false, cb); }
		public void LoadPlayerCenteredScores(LoadScoreCompletion cb) { Load(false, cb); }
		public void LoadMoreScores(eLeaderboardPageDirection dir, LoadScoreCompletion cb) { Load(true, cb); }

		// Only the local user plays here: one page holding the local score, nothing before or after it.
		void Load(bool more, LoadScoreCompletion cb)
		{
			Score s = NPBinding.GameServices.GetScore(GlobalIdentifier);
			cb?.Invoke(more || null == s ? new Score[0] : new[] { s }, s, null);
		}
	}

	public class Achievement
	{
		public delegate void ReportProgressCompletion(bool success, string error);
		public delegate void LoadAchievementsCompletion(Achievement[] achievements, string error);
		public string GlobalIdentifier;
		public double PercentageCompleted;
	}

	public class AchievementDescription
	{
		public delegate void LoadAchievementDescriptionsCompletion(AchievementDescription[] descriptions, string error);
		public string Identifier;
	}

	public class GameServices : MonoBehaviour
	{
		public delegate void GameServiceViewClosed(string error);
		LocalUser m_LocalUser = new LocalUser();
		/// <summary>
		/// Scores and achievement progress are held only in this object's memory, not on a platform
		/// server.
		/// </summary>
		Dictionary<string, long> m_Scores = new Dictionary<string, long>();
		Dictionary<string, double> m_Progress = new Dictionary<string, double>();

		public LocalUser LocalUser { get { return m_LocalUser; } }

		/// <summary>
		/// Always true here, whatever the platform.
		/// </summary>
		public bool IsAvailable() { return true; }

		string AuthError() { return m_LocalUser.IsAuthenticated ? null : "The local user is not authenticated."; }

		public Score GetScore(string id)
		{
			long v;
			return m_Scores.TryGetValue(id, out v) ? new Score { User = m_LocalUser, Value = v } : null;
		}

		public void LoadUsers(string[] ids, User.LoadUsersCompletion cb)
		{
			cb?.Invoke(ids.Select(id => id == m_LocalUser.Identifier ? m_LocalUser : new User(id)).ToArray(), null);
		}

		public Leaderboard CreateLeaderboardWithGlobalID(string id) { return new Leaderboard { GlobalIdentifier = id }; }

		public void ReportScoreWithGlobalID(string id, long score, Score.ReportScoreCompletion cb)
		{
			string error = AuthError();
			if (null == error && (!m_Scores.ContainsKey(id) || m_Scores[id] < score)) m_Scores[id] = score;
			cb?.Invoke(null == error, error);
		}

		public Achievement CreateAchievementWithGlobalID(string id)
		{
			double p;
			m_Progress.TryGetValue(id, out p);
			return new Achievement { GlobalIdentifier = id, PercentageCompleted = p };
		}

		public void LoadAchievements(Achievement.LoadAchievementsCompletion cb)
		{
			cb?.Invoke(m_Progress.Keys.Select(CreateAchievementWithGlobalID).ToArray(), AuthError());
		}

		public void LoadAchievementDescriptions(AchievementDescription.LoadAchievementDescriptionsCompletion cb)
		{
			cb?.Invoke(NPSettings.GameServicesSettings.AchievementIDCollection.Select(c => new AchievementDescription { Identifier = c.GlobalID }).ToArray(), AuthError());
		}

		// The stand-in's achievements complete in one step.
		public int GetNoOfStepsForCompletingAchievement(string id) { return 1; }

		public void ReportProgressWithGlobalID(string id, double progress, Achievement.ReportProgressCompletion cb)
		{
			string error = AuthError();
			if (null == error) m_Progress[id] = Math.Min(100, Math.Max(progress, CreateAchievementWithGlobalID(id).PercentageCompleted));
			cb?.Invoke(null == error, error);
		}

		public void ShowAchievementsUI(GameServiceViewClosed cb)
		{
			string error = AuthError();
			// Only logs the progress: no native view opens, and the callback runs at once.
			if (null == error) Debug.Log("GameServices: achievements UI: " + (0 == m_Progress.Count ? "no progress" : string.Join(", ", m_Progress.Select(kv => kv.Key + " " + kv.Value + "%"))));
			cb?.Invoke(error);
		}

		public void ShowLeaderboardUIWithGlobalID(string id, eLeaderboardTimeScope scope, GameServiceViewClosed cb)
		{
			string error = AuthError();
			if (null == error) Debug.Log(string.Format("GameServices: leaderboard UI {0} ({1}): {2}", id, scope, (object)GetScore(id) ?? "no scores"));
			cb?.Invoke(error);
		}
	}
}
