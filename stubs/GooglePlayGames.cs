// Stand-in for Google Play Games (sign-in and leaderboards): shows a leaderboard as a line with the score that Social holds for it.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

		public void ShowLeaderboardUI(string leaderboardId)
		{
			long score;
			Social.scores.TryGetValue(leaderboardId, out score);
			Debug.Log("Leaderboard " + leaderboardId + ": best score " + score);
		}
	}
}
