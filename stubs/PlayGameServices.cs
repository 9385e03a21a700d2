// Stand-in for the Play Games plug-in: a sign-in stand-in with no Google service behind it. Not
// signed in until authenticate(); achievements and scores take effect only when signed in and are
// kept so they can be shown; the show calls print what they would show.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	static bool signedIn;
	public static readonly List<string> unlockedAchievements = new List<string>();
	public static readonly Dictionary<string, long> submittedScores = new Dictionary<string, long>();

	public static bool isSignedIn() { return signedIn; }
	public static void authenticate() { signedIn = true; Debug.Log("PlayGameServices: signed in"); }

	public static void unlockAchievement(string achievementId, bool showsPopup)
	{
		if (signedIn && !unlockedAchievements.Contains(achievementId)) unlockedAchievements.Add(achievementId);
	}

	public static void submitScore(string leaderboardId, long score, string scoreTag)
	{
		if (signedIn) submittedScores[leaderboardId] = score;
	}

	public static void showAchievements() { Debug.Log("PlayGameServices achievements: " + string.Join(", ", unlockedAchievements)); }

	public static void showLeaderboards()
	{
		foreach (KeyValuePair<string, long> s in submittedScores) Debug.Log("PlayGameServices leaderboard " + s.Key + ": " + s.Value);
	}

	public static void showShareDialog(string prefillText, string urlToShare) { Debug.Log("PlayGameServices share: " + prefillText + " " + urlToShare); }

	// The host's: signed out, nothing kept.
	public static void Reset()
	{
		signedIn = false;
		unlockedAchievements.Clear();
		submittedScores.Clear();
	}
}
